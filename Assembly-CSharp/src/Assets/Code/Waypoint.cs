/*
 * A draggable waypoint that draws a line from itself to a given end point. A child box collider is
 * stretched along that line so the line itself can be hit. Start gives the child's
 * LineColliderController the parent IWaypointContainer and this waypoint. Dragging moves the
 * waypoint inside the container's working area and asks the container to redraw the connecting
 * lines. On release, a start waypoint that barely moved forwards a click to the outline
 * controller. Otherwise the container records the move. Either way, the container then checks
 * whether the area is complete.
 */
using Assets.Code.Interfaces;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using UnityEngine;

namespace Assets.Code
{
    public class Waypoint : UIPaneBase, IDraggable
    {
        #region constants
        private const float LINE_RENDERER_Z_OFFSET = .02f;
        private const string TRANSFORM_LINE_COLLIDER = "LineCollider";
        #endregion
        #region fields
        private LineRenderer _lineRenderer;
        private Vector3 _originalPosition;
        private BoxCollider _lineCollider;
        private Transform _lineColliderTransform;
        public bool IsStart;
        public IWaypointContainer ParentController;
        public int Ordinal; // highest number per occupant will end the area.
        #endregion
        #region methods
        public override void Start()
        {
            base.Start();
            _lineRenderer = GetComponent<LineRenderer>();
            GetLineCollider();
            
            var lineColliderController = _lineColliderTransform.GetComponent<LineColliderController>();
            lineColliderController.WaypointController = this.ParentController;
            lineColliderController.ParentWaypoint = this;
        }
        public void SetLineEndPoint(Vector3 pos)
        {
            UpdateLineRenderer(pos);
        }

        private void GetLineCollider()
        {
            // Expects a child named LineCollider that carries a BoxCollider. UpdateLineRenderer
            // repeats this lookup if it has not run yet.
            _lineColliderTransform = transform.Find(TRANSFORM_LINE_COLLIDER);
            _lineCollider = _lineColliderTransform.GetComponent<BoxCollider>();
        }
        private void UpdateLineRenderer(Vector3 pos)
        {
            if(_lineRenderer == null){
                _lineRenderer = GetComponent<LineRenderer>();
            }

            // Both ends of the line are pushed back along z by LINE_RENDERER_Z_OFFSET.
            _lineRenderer.SetPosition(0, new Vector3(transform.position.x, transform.position.y, transform.position.z + LINE_RENDERER_Z_OFFSET));
            _lineRenderer.SetPosition(1, new Vector3(pos.x, pos.y, pos.z + LINE_RENDERER_Z_OFFSET));

           // update collider

            if(_lineCollider == null)
            {
                GetLineCollider();
            }

            // The collider's transform is turned to face the end point, so its local z runs along
            // the line. Center and size are scaled by 50. A length of 0.2 gives a box 10 long on
            // z, centered at 5, with zero width.
            _lineCollider.transform.LookAt(pos);

            var length = Vector3.Distance(transform.position, pos);
            _lineCollider.center = new Vector3(0, 0, (length * 50) / 2);
            _lineCollider.size = new Vector3(0, 10, length * 50);
        }

        public void StartDrag(Vector2 position)
        {
            // Saved for EndDrag, which measures the move from here and hands this position to the
            // movement history.
            this._originalPosition = this.transform.position;
        }

        public void Drag(Vector2 position)
        {
            // The waypoint moves only when x lies strictly between the working-area rectangle's
            // width and height fields, and y strictly between its y and x fields. The connecting
            // lines are refreshed either way.
            Vector3 newPosition = new Vector3(position.x, position.y, transform.position.z);

            // check boundaries
            if (newPosition.x > ParentController.WorkingAreaBoundaries.width && newPosition.x < ParentController.WorkingAreaBoundaries.height
                && newPosition.y < ParentController.WorkingAreaBoundaries.x && newPosition.y > ParentController.WorkingAreaBoundaries.y)
            {
                transform.position = newPosition;
            }

            if (ParentController != null)
            {
                ParentController.UpdateWayPointConnectingLines();
            }
        }

        public void EndDrag(Vector2 position)
        {
            // A start waypoint whose only child is its line collider, and which moved less than
            // 0.1 world units, counts as a click on the outline controller. Any other release
            // records the move from the position saved in StartDrag.
            if (ParentController != null)
            {
                // dont count small movements as valid drag...treated as a click!
                if (this.IsStart && Vector3.Distance(_originalPosition, transform.position) < .1F && transform.childCount == 1)
                {
                    (ParentController.OutlineController as IClickable).Click(position);
                }
                else //end drag
                {
                    ParentController.UpdateMovementHistory(transform, _originalPosition);
                }
                ParentController.CheckAreaCompletion();
            }
        }
        #endregion
    }
}
