/*
 * A text widget: Text goes to the TextMesh on the same GameObject.
 */
#region Namespace References
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A label showing its Text on the TextMesh beside it.
    /// </summary>
    //=========================================================================//
    public class UILabelBase : UIBaseObj, ILabel
    {
        /// <summary>
        /// The TextMesh is looked up on each access, so a label without one throws instead of
        /// returning null.
        /// </summary>
        public string Text
        {
            get { return GetComponent<TextMesh>().text; }
            set { GetComponent<TextMesh>().text = value; }
        }
        /// <summary>
        /// Reads only this object's renderer, but sets every child renderer and collider.
        /// </summary>
        public bool Visible
        {
            get { return IsRendered; }
            set { SetRendered(value); }
        }
    }
}
