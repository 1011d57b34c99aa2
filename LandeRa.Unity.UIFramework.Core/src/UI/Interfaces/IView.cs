#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// A screen that the navigation shows, with the model it was given.
    /// </summary>
    public interface IView
    {
        Transform Transform { get; }
        /// <summary>
        /// Unique per view; the view with 0 is shown first.
        /// </summary>
        int Ordinal { get; }
        bool ShouldShowNavigation { get; }
        string ViewTransformName { get; }
        object Model { get; set; }

        /// <summary>
        /// Called with the model set, before the view is shown.
        /// </summary>
        void OnViewLoading();
        /// <summary>
        /// Called last, once the view is shown and current.
        /// </summary>
        void OnViewDidLoad();
        /// <summary>
        /// Called when the view is left, before it is hidden.
        /// </summary>
        void OnViewBlur();
    }
}
