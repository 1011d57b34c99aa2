#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// Takes presses; positions are the pointer's world x/y at the object's depth.
    /// </summary>
    public interface IClickable
    {
        void ClickBegin(Vector2 pos);
        void ClickEnd(Vector2 pos);
        /// <summary>
        /// Released over the object it was pressed on.
        /// </summary>
        void Click(Vector2 pos);
    }
}
