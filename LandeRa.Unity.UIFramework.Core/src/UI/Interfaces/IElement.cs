#region Namespace References
using LandeRa.Unity.UIFramework.Enum;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// The options RegisterView applies to an element of a view.
    /// </summary>
    public interface IElement
    {
        LayoutOptions LayoutOptions { get; }
        bool FixRotationAndScale { get; }
    }
}
