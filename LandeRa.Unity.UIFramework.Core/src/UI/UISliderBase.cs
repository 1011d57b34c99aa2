#region Namespace References
using System;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A slider: pressing or dragging along it sets Value between MinValue and MaxValue, by the
    /// pointer's place along the slider's longer side (left or bottom end = MinValue).
    /// </summary>
    //=========================================================================//
    public class UISliderBase : UIBaseObj, IDraggable
    {
        public float MinValue = 0;
        public float MaxValue = 1;
        /// <summary>
        /// Runs each time Value changes.
        /// </summary>
        public Action OnValueUpdate;

        public float Value { get; private set; }

        public void StartDrag(Vector2 position)
        {
            SetValueAt(position);
        }
        public void Drag(Vector2 position)
        {
            SetValueAt(position);
        }
        public void EndDrag(Vector2 position)
        {
            SetValueAt(position);
        }

        private void SetValueAt(Vector2 pos)
        {
            Bounds bounds = renderer.bounds;
            float along = bounds.size.x >= bounds.size.y
                ? (pos.x - bounds.min.x) / bounds.size.x
                : (pos.y - bounds.min.y) / bounds.size.y;
            float value = MinValue + (MaxValue - MinValue) * Mathf.Clamp01(along);
            if (value == Value) return;

            Value = value;
            if (OnValueUpdate != null) OnValueUpdate();
        }
    }
}
