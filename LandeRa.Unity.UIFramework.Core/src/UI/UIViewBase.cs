#region Namespace References
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A screen: registers with the director at start and gets the navigation's calls.
    /// </summary>
    //=========================================================================//
    public class UIViewBase : UIBaseObj, IView
    {
        /// <summary>
        /// Unique per view; the view with 0 is shown first.
        /// </summary>
        public int Ordinal;

        #region Properties
        int IView.Ordinal { get { return Ordinal; } }
        public Transform Transform { get { return transform; } }
        public object Model { get; set; }
        public bool ShouldShowNavigation { get; set; } = true;
        /// <summary>
        /// The name of the view's GameObject, by which the navigation finds it.
        /// </summary>
        public string ViewTransformName { get { return gameObject.name; } }
        /// <summary>
        /// Whether the view's behaviour runs its Update.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        #endregion

        //=========================================================================//
        /// <summary>
        /// Start registers the view, which lays it out.
        /// </summary>
        //=========================================================================//
        public override void Start()
        {
            base.Start();
            DirectorBase.RegisterController(this);
        }

        #region Navigation Hooks
        // Overridden by the screens; the base view has nothing to do.
        public virtual void OnViewLoading()
        {
        }
        public virtual void OnViewDidLoad()
        {
        }
        public virtual void OnViewBlur()
        {
        }
        #endregion
    }
}
