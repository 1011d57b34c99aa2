namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// Marks a text element, which RegisterView scales evenly instead of swapping its axes.
    /// </summary>
    public interface ILabel
    {
    }
}
