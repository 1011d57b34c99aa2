namespace LandeRa.Unity.UIFramework.UI
{
    /// <summary>
    /// Base of UITextBox, which adds nothing; it has no members.
    /// </summary>
    public class UITextBoxBase : UILabelBase
    {
    }
}
