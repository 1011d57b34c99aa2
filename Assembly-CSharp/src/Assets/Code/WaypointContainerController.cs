/*
 * Keeps an ordered list of waypoints that outline an area, draws a line from each waypoint to the
 * next, and closes the outline when the last waypoint lands within a small margin of the first.
 * When the outline is closed, the waypoint positions are triangulated into a filled mesh that is
 * shown under this pane. The view model holds the shared state: the completion and continue flags,
 * and the vertices and triangle points of the last mesh. Start must run before anything that sets
 * those flags, because it creates the view model they write into. After SetViewModel, every
 * editing method returns at once and the mesh comes only from the view model's stored data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Interfaces;
using BelveRo.Enums;
using BelveRo.ViewModels;
using UnityEngine;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.Enum;

namespace Assets.Code
{
    public class WaypointContainerController : UIPaneBase, IWaypointContainer
    {
        /// <summary>
        /// Both axis gaps must be under their margins for the outline to close; for example, gaps
        /// of 0.03 on x and 0.06 on y leave it open.
        /// </summary>
        private const float WAY_POINT_X_SNAP_OFFSET = 0.05f;
        private const float WAY_POINT_Y_SNAP_OFFSET = 0.05f;
        private const float MESH_LOCAL_Z_POSITION = 3.234163f;
        /// <summary>
        /// Name of the game object created to hold the filled mesh.
        /// </summary>
        private const string TRANSFORM_MESH = "GeneratedMesh";

        /// <summary>
        /// List order is the outline order, and index 0 is the start waypoint.
        /// </summary>
        private List<Waypoint> _waypoints = new List<Waypoint>();
        private GameObject _meshObject;
        private MeshFilter _filter;
        private MeshRenderer _renderer;
        private Mesh _mesh = new Mesh();
        private WaypointContainerViewModel _viewModel;
        /// <summary>
        /// Set by SetViewModel and cleared only in Start; while it is true, the outline cannot be
        /// edited.
        /// </summary>
        private bool _hasManuallySetViewModel;

        public IOutlineController OutlineController { get; set; }
        /// <summary>
        /// The getter reads false until a view model exists, but the setter needs one already
        /// assigned.
        /// </summary>
        public bool HasCompletedMesh { 
            get
            {
                return _viewModel == null ? false : _viewModel.HasCompletedMesh;
            } 
            private set
            {
                _viewModel.HasCompletedMesh = value;
            }
        }

        /// <summary>
        /// Computed in UpdateGeneratedMesh from the mesh normals and cleared whenever the outline
        /// reopens.
        /// </summary>
        public bool CanContinue
        {
            get
            {
                return _viewModel == null ? false : _viewModel.CanContinue;
            }
            private set
            {
                _viewModel.CanContinue = value;
            }
        }

        public WaypointContainerViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
        }

        public Rect WorkingAreaBoundaries { get; set; }

        public override void Start()
        {
            base.Start();

            // A fresh view model with the flag cleared means the outline starts empty and
            // editable.
            _viewModel = new WaypointContainerViewModel();
            _hasManuallySetViewModel = false;
        }

        public void LineColliderInsertWaypoint(Waypoint waypoint, Vector2 position)
        {
            // The actual insertion is left to the outline controller.
            OutlineController.InsertWaypoint(waypoint, position);
        }

        /// <summary>
        /// Inserts a new waypoint after the previously clicked line collider.
        /// </summary>
        /// <param name="waypoint">The newly created waypoint.</param>
        public void InsertNewWaypoint(Waypoint previousWaypoint, Waypoint waypoint)
        {
            // If the previous waypoint is not in the list, IndexOf gives -1 and the new one goes
            // in at index 0; if it is at index 2, the new one goes in at index 3.
            var index = _waypoints.IndexOf(previousWaypoint);
            _waypoints.Insert(index + 1, waypoint);

            waypoint.ParentController = this;
            waypoint.transform.parent = this.transform;

            UpdateWayPointConnectingLines();
        }

        /// <summary>
        /// Updates the lines that connect two waypoints together.
        /// </summary>
        public void UpdateWayPointConnectingLines()
        {
            if (_hasManuallySetViewModel)
                return;
            // Each line ends at the next waypoint, so for 0 or 1 waypoints nothing is drawn and
            // the last waypoint's line is not touched.
            for (var i = 0; i < _waypoints.Count - 1; i++)
            {
                _waypoints[i].SetLineEndPoint(_waypoints[i + 1].transform.position);
            }

            // The fill is rebuilt only for a closed outline, so moving a waypoint reshapes it.
            if (HasCompletedMesh)
            {
                UpdateGeneratedMesh();
            }
        }

        /// <summary>
        /// Checks if the first and last waypoint are close enough to be called a completed mesh area.
        /// </summary>
        public void CheckAreaCompletion()
        {
            if (_hasManuallySetViewModel || _waypoints.Count < 2)
                return;
            var lastWaypoint = _waypoints[_waypoints.Count - 1];
            var firstWaypoint = _waypoints[0];
        
            var withinSnappingMargin = (Mathf.Abs(lastWaypoint.transform.position.x - firstWaypoint.transform.position.x) < WAY_POINT_X_SNAP_OFFSET &&
                                      Mathf.Abs(lastWaypoint.transform.position.y - firstWaypoint.transform.position.y) < WAY_POINT_Y_SNAP_OFFSET);

            if (withinSnappingMargin)
            {
                // The last waypoint snaps exactly onto the first and is parented to it so it moves
                // with it; its collider is turned off so it no longer takes hits of its own.
                lastWaypoint.transform.position = firstWaypoint.transform.position;
                lastWaypoint.transform.parent = firstWaypoint.transform;
                lastWaypoint.collider.enabled = false;
                lastWaypoint.State = State.Selected;
                
                UpdateGeneratedMesh();
            }
            else
            {
                // A gap reopens the outline, so the flags are cleared and any existing fill is
                // hidden.
                HasCompletedMesh = false;
                CanContinue = false;

                if (_renderer != null)
                {
                    _renderer.enabled = false;
                }
            }

            // This runs in both branches; when the outline is complete it rebuilds the mesh a
            // second time.
            UpdateWayPointConnectingLines();
        }

        public void SetViewModel(WaypointContainerViewModel viewModel)
        {
            // The view model is assigned before the flag setter writes into it, and the manual
            // flag is set before CheckAreaCompletion so that the check returns right away.
            _viewModel = viewModel;
            _hasManuallySetViewModel = true;
            HasCompletedMesh = true;
            CheckAreaCompletion();
            UpdateGeneratedMesh();
        }

        /// <summary>
        /// Updates the current movement history of a waypoint.
        /// </summary>
        /// <param name="obj">The transform component for the current waypoint.</param>
        /// <param name="originalPosition">The original position of the waypoint.</param>
        public void UpdateMovementHistory(Transform obj, Vector3 originalPosition)
        {
            if (_hasManuallySetViewModel)
                return;
            OutlineController.UpdateMovementHistory(obj, originalPosition, this);
        }

        /// <summary>
        /// Adds a newly created waypoint.
        /// </summary>
        /// <param name="waypoint">The waypoint script attached to the newly created waypoint.</param>
        public void AddWaypoint(Waypoint waypoint)
        {
            if (_hasManuallySetViewModel)
                return;
            _waypoints.Add(waypoint);
            waypoint.ParentController = this;
            
            // The first waypoint added becomes the start and is selected.
            if (_waypoints.Count == 1)
            {
                waypoint.IsStart = true;
                waypoint.State = State.Selected;
            }

            waypoint.transform.parent = this.transform;
            // The ordinal counts every child of this pane, which includes the mesh object once it
            // exists; with no other children, the third waypoint gets 3.
            waypoint.Ordinal = this.transform.childCount;

            UpdateWayPointConnectingLines();
        }

        /// <summary>
        /// Removes a waypoint that was previously created.
        /// </summary>
        /// <param name="obj">The gameobject transform for the waypoint that were scrapping.</param>
        public void RemoveWaypoint(Transform obj)
        {
            if (_hasManuallySetViewModel)
                return;
            var waypoint = obj.GetComponent<Waypoint>();
            if (waypoint == null)
                return;

            // After the removal, the new last waypoint's line is pointed at its own position so it
            // no longer reaches the removed waypoint; then the area is checked again.
            _waypoints.Remove(waypoint);
            if (_waypoints.Count > 0)
            {
                var lastWaypoint = _waypoints[_waypoints.Count - 1].transform;

                _waypoints[_waypoints.Count - 1].SetLineEndPoint(lastWaypoint.transform.position);
            }

            Destroy(waypoint.gameObject);
            CheckAreaCompletion();
        }

        private void UpdateGeneratedMesh()
        {

            var verticies = new List<Vector3>();
            var triangles = new List<Vector2>();

            // A view model set by SetViewModel supplies the points as they are; otherwise the
            // points come from the waypoints.
            if (_hasManuallySetViewModel)
            {
                verticies = _viewModel.Verticies;
                triangles = _viewModel.Triangles;
            }
            else
            {
                foreach (var wp in _waypoints)
                {
                    // The closing waypoint already sits on the start's position, so skipping the
                    // start avoids a duplicate point.
                    if (wp.IsStart)
                        continue;
                    verticies.Add(new Vector3(wp.transform.position.x, wp.transform.position.y, 1));
                    // Both lists are filled in the same order, so the triangulator's indices into
                    // the 2D points also index the vertices.
                    triangles.Add(new Vector2(wp.transform.position.x, wp.transform.position.y));
                }
            }

            var tr = new Triangulator(triangles.ToArray());

            // Cleared first, so fewer vertices than the old triangles used are not refused.
            _mesh.Clear();
            _mesh.vertices = verticies.ToArray();
            _mesh.triangles = tr.Triangulate();
            _mesh.RecalculateNormals();
            _mesh.RecalculateBounds();

            // The points are written back so that the same mesh can later be rebuilt from the view
            // model.
            _viewModel.Verticies = verticies;
            _viewModel.Triangles = triangles;

            // The mesh object and its components are created on the first build and reused after
            // that.
            if (_meshObject == null)
            {
                _meshObject = new GameObject(TRANSFORM_MESH);
                _filter = _meshObject.AddComponent<MeshFilter>();
                _renderer = _meshObject.AddComponent<MeshRenderer>();
            }

            _meshObject.transform.parent = this.transform;
            _filter.mesh = _mesh;
            _meshObject.transform.localPosition = new Vector3(0.0f, 0.0f, MESH_LOCAL_Z_POSITION);
            _renderer.enabled = true;
            _renderer.material = _viewModel.MeshMaterial;
            HasCompletedMesh = true;
            // Continuing is allowed only when no vertex normal points toward +z; the normals
            // follow the winding of the triangles.
            CanContinue = !_mesh.normals.ToList().Any(x => x.z > 0);
        
        }

    }
}
