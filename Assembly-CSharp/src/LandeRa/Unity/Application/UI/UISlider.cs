/*
 * Application slider that adds nothing to the framework's slider base.
 */
using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	public class UISlider : UISliderBase
	{
	}
}
