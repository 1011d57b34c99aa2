#region Namespace References
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Enum;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A pane: shown or hidden through OnShow and OnHide.
    /// </summary>
    //=========================================================================//
    public class UIPaneBase : UIBaseObj
    {
        public State State { get; set; }

        public bool Visible
        {
            get { return IsRendered; }
            set
            {
                if (value) OnShow();
                else OnHide();
            }
        }

        //=========================================================================//
        /// <summary>
        /// Shows the renderers and colliders of the pane and its children.
        /// </summary>
        //=========================================================================//
        public virtual void OnShow()
        {
            SetRendered(true);
        }
        //=========================================================================//
        /// <summary>
        /// Hides the renderers and colliders of the pane and its children.
        /// </summary>
        //=========================================================================//
        public virtual void OnHide()
        {
            SetRendered(false);
        }
    }
}
