/*
 * A pane that responds to a click by moving the shared navigation to one fixed view, whatever the
 * click position.
 */
using UnityEngine;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
namespace LandeRa.Unity.Application.UI
{
	public class UIClickablePane : UIPaneBase, IClickable
	{
        public void Click(Vector2 pos)
        {
            DirectorBase.Navigation.GoToView("viewPrivateCollectionsPackageView");
        }
		/// <summary>
		/// Press start and press end are accepted but do nothing, so only a full click navigates.
		/// </summary>
		public void ClickBegin (Vector2 pos)
		{
		}
		public void ClickEnd (Vector2 pos)
		{
		}
	}
}
