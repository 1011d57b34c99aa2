using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	// Using the very basic UIProgressBarBase, we
	// create a simple progress bar to indicate
	// the percentage of progress.
	public class UIProgressBar : UIProgressBarBase
	{
	}
}
