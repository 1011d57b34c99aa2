namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// A view that opens over the view below instead of replacing it.
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Set by the navigation when the dialog is opened with animation.
        /// </summary>
        bool ShouldAnimateDialog { get; set; }
    }
}
