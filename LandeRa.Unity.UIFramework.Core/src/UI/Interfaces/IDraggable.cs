#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// Takes drags; positions are the pointer's world x/y at the object's depth.
    /// </summary>
    public interface IDraggable
    {
        void StartDrag(Vector2 position);
        void Drag(Vector2 position);
        void EndDrag(Vector2 position);
    }
}
