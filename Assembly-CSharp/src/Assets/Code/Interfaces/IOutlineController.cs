/*
 * Declares two calls: recording an object's original position with a container, and inserting a
 * waypoint at a 2D position.
 */
using UnityEngine;

namespace Assets.Code.Interfaces
{
	public interface IOutlineController
    {
		void UpdateMovementHistory (Transform obj, Vector3 originalPosition, WaypointContainerController container);

        void InsertWaypoint(Waypoint waypoint, Vector2 position);
    }
}
