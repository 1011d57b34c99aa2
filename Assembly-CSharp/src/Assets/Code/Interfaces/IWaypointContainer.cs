/*
 * Declares what a waypoint container exposes: a settable outline controller, a view model, a
 * working-area rectangle, read-only completion flags, and calls to add, insert and reposition
 * waypoints.
 */
using UnityEngine;
using BelveRo.ViewModels;

namespace Assets.Code.Interfaces
{
	public interface IWaypointContainer
	{
		void UpdateWayPointConnectingLines ();

		IOutlineController OutlineController {
			get;
			set;
		}

		/// <summary>
		/// Takes no container argument, unlike the IOutlineController call of the same name, which
		/// also takes a WaypointContainerController.
		/// </summary>
		void UpdateMovementHistory(Transform obj, Vector3 originalPosition);

		bool HasCompletedMesh {
			get;
		}

		bool CanContinue {
			get;
		}

		WaypointContainerViewModel ViewModel {
			get;
		}

		Rect WorkingAreaBoundaries {
			get;
		}

		void CheckAreaCompletion ();

		void AddWaypoint (Waypoint waypoint);

		void SetViewModel(WaypointContainerViewModel viewModel);

		/// <summary>
		/// Has the same parameters as IOutlineController.InsertWaypoint.
		/// </summary>
		void LineColliderInsertWaypoint(Waypoint waypoint, Vector2 position);

		void InsertNewWaypoint(Waypoint previousWaypoint, Waypoint waypoint);
	}
}
