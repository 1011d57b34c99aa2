namespace LandeRa.Unity.UIFramework.Enum
{
    /// <summary>
    /// How RegisterView stretches an element within its view.
    /// </summary>
    public enum LayoutOptions
    {
        NONE,
        STRETCH_HORIZONTALLY,
        STRETCH_VERTICALLY,
        STRETCH_MERGED,
        CENTER_STRECH_MERGED
    }
}
