#region Namespace References
using UnityEngine;
using LandeRa.Unity.UIFramework.Enum;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A button that is toggled on or off by its clicks, before OnClick runs.
    /// </summary>
    //=========================================================================//
    public class UIToggleButtonBase : UIButtonBase
    {
        public bool Toggled { get; set; }

        //=========================================================================//
        /// <summary>
        /// Sets Toggled for a click: the base flips it.
        /// </summary>
        //=========================================================================//
        public virtual void SetToggledOnClick()
        {
            Toggled = !Toggled;
        }
        public override void Click(Vector2 pos)
        {
            if (State != State.Disabled) SetToggledOnClick();
            base.Click(pos);
        }
    }
}
