/*
 * Application button that adds nothing to the framework's button base.
 */
using UnityEngine;
using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	public class UIButton : UIButtonBase
	{
	}
}
