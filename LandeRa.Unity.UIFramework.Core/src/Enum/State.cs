namespace LandeRa.Unity.UIFramework.Enum
{
    /// <summary>
    /// State of a widget; a Disabled button ignores clicks.
    /// </summary>
    public enum State
    {
        Enabled,
        Disabled,
        Selected
    }
}
