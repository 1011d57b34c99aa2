namespace LandeRa.Unity.UIFramework.UI
{
    /// <summary>
    /// Base of UICheckBox, which adds nothing; it has no members.
    /// </summary>
    public class UICheckBoxBase : UIToggleButtonBase
    {
    }
}
