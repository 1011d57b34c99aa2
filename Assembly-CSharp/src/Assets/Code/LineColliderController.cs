/*
 * Clickable collider for a line between waypoints. A click asks the waypoint container to insert a
 * waypoint, relative to ParentWaypoint, at the clicked screen position; the drag callbacks and the
 * other click callbacks take no action.
 */
namespace Assets.Code
{
    using Assets.Code.Interfaces;
    using UnityEngine;
    using LandeRa.Unity.UIFramework.UI.Interfaces;
    public class LineColliderController : MonoBehaviour, IClickable, IDraggable
    {

        public IWaypointContainer WaypointController { get; set; }
        public Waypoint ParentWaypoint { get; set; }
        #region IClickable Members
        public void ClickBegin(Vector2 pos)
        {

        }

        public void ClickEnd(Vector2 pos)
        {

        }

        public void Click(Vector2 pos)
        {
            // WaypointController and ParentWaypoint must both be set before a click arrives, or
            // this call throws.
            WaypointController.LineColliderInsertWaypoint(ParentWaypoint, pos);
        }
        #endregion
        #region IDraggable Members
        public void StartDrag(Vector2 position)
        {

        }
        public void Drag(Vector2 position)
        {

        }
        public void EndDrag(Vector2 position)
        {

        }
        #endregion
    }
}
