/*
 * Application text box that adds nothing to the framework's text box base.
 */
using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	public class UITextBox : UITextBoxBase
	{

	}
}
