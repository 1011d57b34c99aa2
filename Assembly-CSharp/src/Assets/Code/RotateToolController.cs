/*
 * A draggable handle that stays on a circle around the scene object named Center and turns pointer
 * drags into a rotation angle for the enclosing IRotateToolContainer. Start finds the container,
 * the center and the IRoot camera. It also records the handle's screen-space distance from the
 * center as the circle's radius. Each Drag places the handle at that radius in the pointer's
 * direction, redraws the line from handle to center, and passes the angle in degrees to the
 * container.
 */
using Assets.Code.Interfaces;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using UnityEngine;

namespace Assets.Code
{
    public class RotateToolController : UIPaneBase, IDraggable
    {
        #region constants
        private const float LINE_RENDERER_Z_OFFSET = .02f;
        private const string TRANSFORM_CENTER = "Center";
        #endregion
        #region fields
        LineRenderer _lineRenderer;
        private IRotateToolContainer _container;
        private Transform _center;
        float _initialDistance;
        private IRoot _root;
        #endregion
        #region methods
        public override void Start()
        {
            base.Start();

            _container = FindInterfaceObject<IRotateToolContainer>(this.transform, true);
            _center = GameObject.Find(RotateToolController.TRANSFORM_CENTER).transform;
            _root = FindInterfaceObject<IRoot>(this.transform, true);

            // The radius is in screen pixels and is measured only here, in Start.
            _initialDistance = Vector3.Distance(_root.Camera.WorldToScreenPoint(this.transform.position), _root.Camera.WorldToScreenPoint(_center.position));
            _lineRenderer = GetComponent<LineRenderer>();
            UpdateLineRenderer();
        }

        public override void OnShow()
        {
            base.OnShow();

            if (_lineRenderer != null)
            {
                _lineRenderer.enabled = true;
            }

            UpdateLineRenderer();
        }
        public override void OnHide()
        {
            base.OnHide();
            if (_lineRenderer != null)
            {
                _lineRenderer.enabled = false;
            }
        }

        private void UpdateLineRenderer()
        {
            // The center is only known after Start, so a call from OnShow before then does
            // nothing.
            if(_center == null){
                return;
            }
            
            _lineRenderer.SetPosition(0, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z));
            _lineRenderer.SetPosition(1, new Vector3(_center.position.x, _center.position.y, _center.position.z));
        }

        public void StartDrag(Vector2 position)
        {
        }

        public void Drag(Vector2 position)
        {
            Vector3 pointerWorld = new Vector3(position.x, position.y, transform.position.z);
            Vector3 centerScreen = _root.Camera.WorldToScreenPoint(_center.position);
            Vector3 pointerScreen = _root.Camera.WorldToScreenPoint(pointerWorld);
            // Subtracting π from atan2 of (center − pointer) gives the direction from the center
            // to the pointer. For a pointer a distance d to the right of the center, atan2(0, −d)
            // − π = 0, so the handle lands at (center.x + radius, center.y).
            float angle = Mathf.Atan2(centerScreen.y - pointerScreen.y, centerScreen.x - pointerScreen.x) - Mathf.PI;
            float x = _initialDistance * Mathf.Cos(angle) + centerScreen.x;
            float y = _initialDistance * Mathf.Sin(angle) + centerScreen.y;

            var newPosition = new Vector3(x, y, pointerScreen.z);
            // Converting back uses the screen depth of a point at the handle's own z.
            transform.position = this._root.Camera.ScreenToWorldPoint(newPosition);

            // clockwise to degrees
            angle = angle * Mathf.Rad2Deg + 270;
            // The container receives degrees offset by 270. A pointer straight right of the center
            // (0 rad) arrives as 270.
            UpdateLineRenderer();
            _container.UpdateRotation(angle);
        }

        public void EndDrag(Vector2 position)
        {

        }
        #endregion
    }
}
