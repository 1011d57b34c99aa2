/*
 * Lets the toolbox group be dragged within a fixed rectangle in world units. Drag clamps x to
 * [X_MIN, X_MAX] and y to [yMin, Y_MAX], and the lower y bound is higher while the toolbox is
 * expanded. EndDrag passes the final position to the IToolboxDraggable found in Start.
 */
using Assets.Code.Interfaces;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using UnityEngine;

namespace Assets.Code
{
    public class ToolboxDragController : UIGroupBase, IDraggable
    {
        private IToolboxDraggable _groupDrag;


        // bounds
        private const float X_MIN = -5.706F;
        private const float X_MAX = -2.54F;
        private const float Y_MAX = 1.1F;
        private const float Y_MIN = -.235F;
        private const float Y_MIN_EXPANDED = 1.00283F;

        public override void Start()
        {
            base.Start();
            _groupDrag = FindInterfaceObject<IToolboxDraggable>(this.transform, true);
        }

        public void StartDrag(Vector2 position)
        {
        }

        public void Drag(Vector2 position)
        {
            Vector3 pos = new Vector3(position.x, position.y, transform.position.z);

            // For example, a drag to (-6, 0) while expanded is clamped to (-5.706, 1.00283). While
            // collapsed it becomes (-5.706, -0.235).
            float yMin = _groupDrag.IsExpanded ? Y_MIN_EXPANDED : Y_MIN;

            pos.x = pos.x > X_MAX ? X_MAX : pos.x < X_MIN ? X_MIN : pos.x;
            pos.y = pos.y > Y_MAX ? Y_MAX : pos.y < yMin ? yMin : pos.y;

            transform.position = pos;
        }

        public void EndDrag(Vector2 position)
        {
            _groupDrag.UpdateDraggablePosition(this.transform.position);
        }
    }
}
