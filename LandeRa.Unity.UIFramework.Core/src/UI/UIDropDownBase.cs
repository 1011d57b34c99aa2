#region Namespace References
using LandeRa.Unity.UIFramework.Core.Base;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    /// <summary>
    /// Base of UIDropDown, which adds nothing; it has no members.
    /// </summary>
    public class UIDropDownBase : UIBaseObj
    {
    }
}
