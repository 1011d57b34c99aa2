/*
 * Lets the user outline areas on a captured picture by placing waypoints, each area being a
 * WaypointContainerController on a child object named "NewArea-n". Each click goes through Click
 * to AddNewObject, which in area mode creates a container and then places the first point in point
 * mode. Area creation, added or inserted points and waypoint moves (reported through
 * UpdateMovementHistory) are pushed onto one undo stack that UndoLastHistoryItem pops. Done is
 * enabled while any area reports CanContinue, and it passes the areas with completed meshes to the
 * product fill view. OnViewLoading uses the picture and button fields that Start assigns, so Start
 * has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Interfaces;
using BelveRo.Enums;
using BelveRo.ViewModels;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Interfaces;
using LandeRa.Unity.UIFramework.Enum;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;

namespace Assets.Code
{
    public class OutlineController : UIViewBase, IOutlineController, IClickable
	{
	    private const string DIALOG_OUTLINE = "DialogOutline";
        private const string TAKEN_PICTURE_BUFFER = "TakenPictureBuffer";
	    private const string BUTTON_UNDO = "btnUndo";
	    private const string BUTTON_CLEAR_ALL = "btnClearAll";
	    private const string BUTTON_DONE = "btnDone";
	    private const string BUTTON_ADD_AREA = "btnAddNewArea";
	    private const string BUTTON_ADD_POINT = "btnAddNewPoint";
	    private const string VIEW_PRODUCT_FILL = "ViewProductFill";
	    private const string PREFAB_WAYPOINT = "Waypoint";
	    private const string WAY_POINT_START_BG = "Waypoint-Start-BG";
	    /// <summary>
	    /// The first eight characters, "NewArea-", are the prefix used to find area children when
	    /// deleting or hiding outlines.
	    /// </summary>
	    private const string CURRENT_AREA_FORMATTER = "NewArea-{0}";
	    /// <summary>
	    /// Every new waypoint gets this local y, whatever y its spawn position had.
	    /// </summary>
	    private const float WAY_POINT_Y_POS = 2.0f;
	    private const string TRANSFORM_BOTTOMBAR = "BottomBar";

	    private OutlineViewModel _viewModel;
        private Transform _takenPictureImage;
	    private UIToggleButtonBase _btnAddArea, _btnAddPoint;
	    private UIButtonBase _btnDone;
        /// <summary>
        /// Decides what a click does: AddNewArea creates a container, AddNewPoint adds to
        /// _currentArea, and None does nothing.
        /// </summary>
        private ActionType _currentAction;
        /// <summary>
        /// Only ever incremented, even across Clear All and DeletePreviouslyCreatedOutlines, so
        /// area names stay distinct; the first area is "NewArea-1".
        /// </summary>
        private int _currentAreaIndex;
	    private WaypointContainerController _currentArea;
        private List<WaypointContainerController> _containers;
	    /// <summary>
	    /// Set once by DeletePreviouslyCreatedOutlines and never reset; it is passed on as
	    /// RemovePreviouslyCreatedMeshes.
	    /// </summary>
	    private bool _removedAllOutlines;
	    private Rect _workingAreaBoundaries;

        private Stack<ActionHistoryItem> _historyStack = new Stack<ActionHistoryItem>();

	    private class ActionHistoryItem
	    {
	        public ActionType ActionType { get; set; }
	        public Transform Object { get; set; }
	        public WaypointContainerController Container { get; set; }
	    }

	    private class ActionHistoryItemMovement : ActionHistoryItem
	    {
	        /// <summary>
	        /// The position the waypoint had before the move, restored by undo.
	        /// </summary>
	        public Vector3 OriginalPosition { get; set; }
	    }

	    private enum ActionType
	    {
	        None,
            AddNewArea,
            AddNewPoint,
            UpdatedWaypointPosition
	    }

	    public override void Start()
        {
            base.Start();

            SetupWorkingAreaBoundaries();

            _takenPictureImage = transform.Find(TAKEN_PICTURE_BUFFER);
            _takenPictureImage.localScale = Vector3.one;
            _btnAddArea = ToggleButton[BUTTON_ADD_AREA];
            _btnAddPoint = ToggleButton[BUTTON_ADD_POINT];
           _btnDone = Button[BUTTON_DONE];

            Button[BUTTON_UNDO].OnClick = ()=>{
                UndoLastHistoryItem();
            };

            // Clearing destroys every area and empties the history, so nothing cleared can be
            // undone; the area button is set off first, so the click always puts it back on.
            Button[BUTTON_CLEAR_ALL].OnClick = ()=>{
                foreach (WaypointContainerController container in _containers) 
                    Destroy(container.transform.gameObject);

                _historyStack = new Stack<ActionHistoryItem>();
                _containers = new List<WaypointContainerController>();
                _currentArea = null;

                _currentAction = ActionType.AddNewArea;
                _btnAddArea.Toggled = false;
                _btnAddArea.Click(Vector2.zero);

            };


            _btnDone.OnClick = NavigateToProductFill;

            // The two mode buttons exclude each other: turning one on turns the other off, and
            // turning either off sets the action to None.
            _btnAddArea.OnClick = () => {
                if (!_btnAddArea.Toggled) {
                    _currentAction = ActionType.None;
                } else {
                    _btnAddPoint.Toggled = false;
                    _currentAction = ActionType.AddNewArea;
                }
            }; 

            _btnAddPoint.OnClick = () => {
                if (!_btnAddPoint.Toggled) {
                    _currentAction = ActionType.None;
                } else {
                    _btnAddArea.Toggled = false;
                    _currentAction = ActionType.AddNewPoint;
                }
            };

            _historyStack = new Stack<ActionHistoryItem>();
            _containers = new List<WaypointContainerController>();
        }

        public override void Update()
        {
            base.Update();

            // This is recomputed every frame, so the Disabled state set during undo lasts only
            // until the next Update.
            _btnDone.State = (_containers != null) && _containers.Count(x => x.CanContinue) > 0
                ? State.Enabled
                : State.Disabled;

        }

        public override void OnViewLoading()  
		{
 		    base.OnViewLoading();
		    
            _viewModel = Model as OutlineViewModel;

            if (_viewModel == null) 
				return; 

			BelveRoNavigation nav = BelveRoDirector.Navigation;

            // The handler is added on each load; OnViewBlur sets the action to null, which drops
            // it before the next load adds it again.
            nav.InfoAreaClickAction += () =>  BelveRoDirector.Navigation.GoToView(DIALOG_OUTLINE, 
				true, null, false);

            _takenPictureImage.renderer.material.mainTexture = _viewModel.TextureBuffer;

		    // Each load starts in area mode, so the first click opens a new area.
		    _currentAction = ActionType.AddNewArea;
            _btnAddArea.Toggled = true;
            _btnAddPoint.Toggled = false;

            // DeletePreviouslyCreatedOutlines clears this flag, so later loads keep the outlines.
            if (_viewModel.DeletePreviousOutlines) 
			{
                DeletePreviouslyCreatedOutlines();
            } 
			else 
			{
                ToggleMeshVisibility(true);
            } 
		}

        public override void OnViewDidLoad()
        {
            base.OnViewDidLoad();

            if (_viewModel.ShouldShowHints) {
				BelveRoDirector.Navigation.GoToView (DIALOG_OUTLINE, true, null, false);
            }

            ToggleMeshVisibility(true);
            // Every existing area is drawn without its mask material while this view is shown.
            _containers.ForEach(x => x.ViewModel.UseMaskMaterial = false);
	    }

	    public override void OnViewBlur()
    	{
			base.OnViewBlur();
			BelveRoDirector.Navigation.InfoAreaClickAction = null;
	        // Hiding the area meshes and lines on blur is reversed by ToggleMeshVisibility(true)
	        // on the next load.
	        ToggleMeshVisibility(false);
    	}

        private void SetupWorkingAreaBoundaries()
        {
            Transform bottomBar = transform.Find(TRANSFORM_BOTTOMBAR);

            // Top
            var root = FindInterfaceObject<IRoot>(transform, true);
            var topEdge = root.Camera.WorldToScreenPoint(transform.position);
            topEdge = root.Camera.ScreenToWorldPoint(topEdge);
            // The round trip through screen space returns the centre, and adding half the renderer
            // height gives the top edge: centre y 0 and height 10 give 5.
            topEdge.y = topEdge.y + (renderer.bounds.size.y/2);

            // Bottom
            var bottomEdge = root.Camera.WorldToScreenPoint(bottomBar.position);
            bottomEdge = root.Camera.ScreenToWorldPoint(bottomEdge);
            // The bottom bar's top edge, so clicks over the bar fall outside the working area.
            bottomEdge.y = bottomEdge.y + (bottomBar.renderer.bounds.size.y/2);

            // Left
            var leftEdge = root.Camera.WorldToScreenPoint(transform.position);
            leftEdge = root.Camera.ScreenToWorldPoint(leftEdge);
            leftEdge.x = leftEdge.x - (renderer.bounds.size.x/2);

            // Right
            var rightEdge = root.Camera.WorldToScreenPoint(transform.position);
            rightEdge = root.Camera.ScreenToWorldPoint(rightEdge);
            rightEdge.x = rightEdge.x + (renderer.bounds.size.x/2);

            // The Rect fields are used as plain slots, not as position and size: x is the top edge,
            // y the bottom bar's top edge, width the left edge, height the right edge. The check in
            // AddNewObject reads them the same way.
            _workingAreaBoundaries = new Rect(topEdge.y, bottomEdge.y, leftEdge.x, rightEdge.x);
        }

        private void DeletePreviouslyCreatedOutlines() 
		{
            foreach (Transform trans in transform) 
			{
                // Only children named with the "NewArea-" prefix are destroyed; other children are
                // left in place.
                if (trans.name.Contains(CURRENT_AREA_FORMATTER.Substring(0, 8))) {
                    Destroy(trans.gameObject);
                }
            }

            _containers = new List<WaypointContainerController>();
            _historyStack = new Stack<ActionHistoryItem>();
            _removedAllOutlines = true;
            _viewModel.DeletePreviousOutlines = false;
        }

        private void ToggleMeshVisibility(bool visible) {
            foreach (Transform trans in transform) {
                if (trans.name.Contains(CURRENT_AREA_FORMATTER.Substring(0, 8))) {
                    
                    // GetComponentsInChildren also returns the area's own transform, so its
                    // renderers are switched too.
                    Transform[] transforms = trans.GetComponentsInChildren<Transform>();
                    foreach (Transform child in transforms) {
                        
                        var meshRenderer = child.GetComponent<MeshRenderer>();
                        if (meshRenderer != null) meshRenderer.enabled = visible;

                        var lineRenderer = child.GetComponent<LineRenderer>();
                        if (lineRenderer != null) lineRenderer.enabled = visible;
                    }
                }
            }
        }

        private void NavigateToProductFill() {

            var viewModel = new ProductFillViewModel();
            viewModel.TextureBuffer = _viewModel.TextureBuffer;
            // Only areas with a completed mesh are sent on, while Done becomes enabled as soon as
            // any area has CanContinue.
            viewModel.MeshContainers = _containers.Where(x=>x.HasCompletedMesh).Select(x=>x.ViewModel).ToList();
            viewModel.RemovePreviouslyCreatedMeshes = _removedAllOutlines;

            BelveRoDirector.Navigation.GoToView(VIEW_PRODUCT_FILL, true, viewModel, false);
        }

        private void UndoLastHistoryItem()
        {
            // Undo on an empty history does nothing.
            if (_historyStack.Count == 0) {
                return;
            }

            var lastItem = _historyStack.Pop();
            switch (lastItem.ActionType) {
                case ActionType.AddNewArea:
                    // Removes the area this history entry recorded.
                    _containers.Remove(lastItem.Container);
                    Destroy(lastItem.Container.gameObject);
                    // The area button's own click path runs, so the mode follows the toggle state
                    // that click leaves.
                    _btnAddArea.Click(Vector3.zero);

                    if (_historyStack.Count > 0) {
                        // The newest remaining entry decides the current area, which may be a
                        // point or a move recorded in another area.
                        _currentArea = _historyStack.Peek().Container;
                    }
                    else {
                        _btnDone.State = State.Disabled;
                    }

                    break;
                case ActionType.AddNewPoint:
                    
                    lastItem.Container.RemoveWaypoint(lastItem.Object);
                    break;
                case ActionType.UpdatedWaypointPosition:

                    var tx = lastItem.Object;
                    // This cast holds because only UpdateMovementHistory pushes this action type,
                    // and it always uses the movement subclass.
                    var movement = (ActionHistoryItemMovement)lastItem;

                    tx.transform.position = movement.OriginalPosition;
                    // Connecting lines are redrawn so they follow the restored position.
                    movement.Container.UpdateWayPointConnectingLines();

                    break;
            }
        }

        private void AddNewObject(Vector2 pos, bool recordHistory, bool isInsert) {

            if (_currentAction == ActionType.AddNewArea) {
                _currentAreaIndex++;

                var newArea = new GameObject(string.Format(CURRENT_AREA_FORMATTER, _currentAreaIndex));
                newArea.transform.parent = transform;
                // Point mode is set before the recursive call below, so that call places the first
                // waypoint of the new area.
                _currentAction = ActionType.AddNewPoint;
                _currentArea = newArea.AddComponent<WaypointContainerController>();
                _currentArea.WorkingAreaBoundaries = _workingAreaBoundaries;
                _currentArea.OutlineController = this;
                _btnAddArea.Toggled = false;
                _btnAddPoint.Toggled = true;

                // This entry is pushed before the first point is added, and that point is not
                // recorded on its own, so one undo removes the area together with its first point.
                AddObjectToHistory(_currentArea.transform, ActionType.AddNewArea);
                _containers.Add(_currentArea);

                AddNewObject(pos, false, false);
            }

            else if (_currentAction == ActionType.AddNewPoint) {

                // Clicks are ignored when no area is open or the current area has already closed
                // its mesh.
                if (_currentArea == null || _currentArea.HasCompletedMesh) return;

                // Reading the slots as SetupWorkingAreaBoundaries stores them, with left -5, right
                // 5, bottom -3 and top 4, a click at (6, 0) is rejected because 6 lies right of 5.
                if (pos.x < _currentArea.WorkingAreaBoundaries.width || pos.x > _currentArea.WorkingAreaBoundaries.height || 
                    pos.y > _currentArea.WorkingAreaBoundaries.x || pos.y < _currentArea.WorkingAreaBoundaries.y) {
                    return;
                }

                var gameObj =
                    Instantiate(Resources.Load(PREFAB_WAYPOINT), pos, transform.localRotation) as GameObject;
                // Scale is kept across reparenting and written back, so the waypoint keeps its
                // prefab size.
                var scale = gameObj.transform.localScale;
                gameObj.transform.parent = transform;
                gameObj.transform.localScale = scale;
                gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x, WAY_POINT_Y_POS, gameObj.transform.localPosition.z);

                var newWaypoint = gameObj.transform.GetComponent<Waypoint>();
                _currentArea.AddWaypoint(newWaypoint);

                if (recordHistory) 
				{

                    AddObjectToHistory(newWaypoint.transform, ActionType.AddNewPoint);
                }
            }
        }

        /// <summary>
        /// Without an explicit container the entry is tied to _currentArea, which undo then uses to
        /// remove the point.
        /// </summary>
        private void AddObjectToHistory(Transform obj, ActionType actionType, WaypointContainerController container = null) {
            _historyStack.Push(
                new ActionHistoryItem() {
                    Object = obj,
                    ActionType = actionType,
                    Container = container ?? _currentArea
                });
        }

        public void InsertWaypoint(Waypoint waypoint, Vector2 position) {
            // Insertion works only in point mode; in area or None mode it does nothing.
            if (_currentAction != ActionType.AddNewPoint) return;

            var gameObj =
                Instantiate(Resources.Load(PREFAB_WAYPOINT), position, transform.localRotation) as GameObject;
            var scale = gameObj.transform.localScale;
            gameObj.transform.parent = transform;
            gameObj.transform.localScale = scale;
            gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x, WAY_POINT_Y_POS,
                gameObj.transform.localPosition.z);

            var newWaypoint = gameObj.transform.GetComponent<Waypoint>();
             
            // The new waypoint goes into the clicked waypoint's own container, which is also
            // recorded, so undo removes it from that area even when it is not _currentArea.
            waypoint.ParentController.InsertNewWaypoint(waypoint, newWaypoint);
            AddObjectToHistory(newWaypoint.transform, ActionType.AddNewPoint, waypoint.ParentController as WaypointContainerController);
        }

        /// <summary>
        /// Called from outside with the pre-move position; each call adds one undo entry.
        /// </summary>
        public void UpdateMovementHistory(Transform obj, Vector3 originalPosition, WaypointContainerController container) {
            _historyStack.Push(new ActionHistoryItemMovement() {
                Object = obj,
                ActionType = ActionType.UpdatedWaypointPosition,
                OriginalPosition = originalPosition,
                Container = container
            });
        }

        public void ClickBegin(UnityEngine.Vector2 pos)
        {
        }

        public void ClickEnd(UnityEngine.Vector2 pos)
        {
        }

        public void Click(UnityEngine.Vector2 pos)
        {
            // Every click is recorded in the history; only the first point of a new area is added
            // without its own entry.
            AddNewObject(pos, true, false);
        }
	}
}
