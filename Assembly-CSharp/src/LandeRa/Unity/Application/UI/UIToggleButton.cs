/*
 * Application toggle button that adds nothing to the framework's toggle base.
 */
using UnityEngine;
using LandeRa.Unity.UIFramework.UI;


namespace LandeRa.Unity.Application.UI
{
	public class UIToggleButton : UIToggleButtonBase
	{
	}
}
