#region Namespace References
using LandeRa.Unity.UIFramework.Core.Base;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    /// <summary>
    /// Base of UIMask, which adds nothing; it has no members.
    /// </summary>
    public class UIMaskBase : UIBaseObj
    {
    }
}
