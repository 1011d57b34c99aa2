#region Namespace References
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.Core.InputManagement
{
    //=========================================================================//
    /// <summary>
    /// Turns the pointer into clicks and drags on the object under it, seen through the UI
    /// root's camera, two touches into a pinch on the current view, and the phone's back key
    /// into a step back in the navigation. Positions handed to clicks and drags are the
    /// pointer's world x/y at the depth where the object was hit.
    /// </summary>
    //=========================================================================//
    public class InputManager : MonoBehaviour
    {
        private Camera _camera;
        private GameObject _pressed;
        private IClickable _clickable;
        private IDraggable _draggable;
        private float _pressedDepth;
        private Vector3 _lastPointer;
        private IPinchGesture _pinch;

        public void Update()
        {
            if (_camera == null) _camera = BaseObj.FindInterfaceObject<IRoot>(transform, true).Camera;

            // Android's back key arrives as Escape.
            if (Input.GetKeyDown(KeyCode.Escape)) DirectorBase.Navigation.PreviousView();

            if (Input.touchCount >= 2)
            {
                UpdatePinch(Input.GetTouch(0).position, Input.GetTouch(1).position);
                return;
            }
            if (_pinch != null)
            {
                _pinch.EndPinch();
                _pinch = null;
            }

            Vector3 pointer = Input.mousePosition;
            if (Input.GetMouseButtonDown(0)) Press(pointer);
            else if (_pressed != null && Input.GetMouseButton(0) && pointer != _lastPointer)
            {
                if (_draggable != null) _draggable.Drag(WorldAt(pointer));
            }
            _lastPointer = pointer;
            if (Input.GetMouseButtonUp(0)) Release(pointer);
        }

        #region Private Methods
        private void Press(Vector3 pointer)
        {
            RaycastHit hit;
            if (!Physics.Raycast(_camera.ScreenPointToRay(pointer), out hit)) return;

            _pressed = hit.collider.gameObject;
            // The director zeroes the camera's rotation, so the depth in front of it is along z.
            _pressedDepth = hit.point.z - _camera.transform.position.z;
            _clickable = BaseObj.FindInterfaceObject<IClickable>(hit.transform, false);
            _draggable = BaseObj.FindInterfaceObject<IDraggable>(hit.transform, false);
            Vector2 pos = hit.point;
            if (_clickable != null) _clickable.ClickBegin(pos);
            if (_draggable != null) _draggable.StartDrag(pos);
        }
        private void Release(Vector3 pointer)
        {
            // An object destroyed while pressed gets nothing more.
            if (_pressed == null) return;
            RaycastHit hit;
            bool isOverPressed = Physics.Raycast(_camera.ScreenPointToRay(pointer), out hit) && hit.collider.gameObject == _pressed;
            Vector2 pos = WorldAt(pointer);
            if (_draggable != null) _draggable.EndDrag(pos);
            if (_clickable != null)
            {
                _clickable.ClickEnd(pos);
                if (isOverPressed) _clickable.Click(pos);
            }
            _pressed = null;
            _clickable = null;
            _draggable = null;
        }
        private Vector2 WorldAt(Vector3 pointer)
        {
            return _camera.ScreenToWorldPoint(new Vector3(pointer.x, pointer.y, _pressedDepth));
        }
        private void UpdatePinch(Vector2 position1, Vector2 position2)
        {
            if (_pinch != null)
            {
                _pinch.Pinch(position1, position2);
                return;
            }
            INavigation navigation = DirectorBase.Navigation;
            _pinch = navigation != null ? navigation.CurrentView as IPinchGesture : null;
            if (_pinch != null) _pinch.BeginPinch(position1, position2);
        }
        #endregion
    }
}
