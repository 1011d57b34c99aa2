namespace LandeRa.Unity.UIFramework.Core.ViewModels
{
    //=========================================================================//
    /// <summary>
    /// Base of the view models that navigation hands to views.
    /// </summary>
    //=========================================================================//
    public class ViewModelBase
    {
        /// <summary>
        /// Set by the navigation: true when the view gets this model again by stepping back.
        /// </summary>
        public bool IsBackNavigation { get; set; }
    }
}
