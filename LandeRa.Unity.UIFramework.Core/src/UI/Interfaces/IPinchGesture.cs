#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// A view that takes two-finger pinches; positions are the touches' screen positions.
    /// </summary>
    public interface IPinchGesture
    {
        void BeginPinch(Vector2 position1, Vector2 position2);
        void Pinch(Vector2 position1, Vector2 position2);
        void EndPinch();
    }
}
