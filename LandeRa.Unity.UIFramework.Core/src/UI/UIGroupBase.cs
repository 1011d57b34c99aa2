/*
 * Lets a group of elements be shown or hidden as one through Visible.
 */
#region Namespace References
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A group of elements, shown or hidden together.
    /// </summary>
    //=========================================================================//
    public class UIGroupBase : UIBaseObj, IGroup
    {
        /// <summary>
        /// Getting reads only this object's own renderer, but setting reaches all children, so a
        /// group without a renderer reads false even after being shown.
        /// </summary>
        public bool Visible
        {
            get { return IsRendered; }
            set { SetRendered(value); }
        }
    }
}
