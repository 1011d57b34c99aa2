#region Namespace References
using System;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Enum;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A button: a click runs OnClick unless the button is Disabled.
    /// </summary>
    //=========================================================================//
    public class UIButtonBase : UIBaseObj, IClickable
    {
        /// <summary>
        /// Runs on each click; a field, so that handlers can be set, added or combined.
        /// </summary>
        public Action OnClick;

        public State State { get; set; }

        /// <summary>
        /// Shows or hides the renderers and colliders of the button and its children.
        /// </summary>
        public bool Visible
        {
            get { return IsRendered; }
            set { SetRendered(value); }
        }

        //=========================================================================//
        /// <summary>
        /// Runs OnClick, unless the button is Disabled.
        /// </summary>
        //=========================================================================//
        public virtual void Click(Vector2 pos)
        {
            if (State == State.Disabled) return;
            if (OnClick != null) OnClick();
        }
        // A button acts on the click alone.
        public void ClickBegin(Vector2 pos)
        {
        }
        public void ClickEnd(Vector2 pos)
        {
        }
    }
}
