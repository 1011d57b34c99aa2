/*
 * Application UI root that adds nothing to the framework's root base.
 */
using LandeRa.Unity.UIFramework.Core.Interfaces;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;



namespace LandeRa.Unity.Application.UI
{
	public class UIRoot : UIRootBase
	{
	}
}
