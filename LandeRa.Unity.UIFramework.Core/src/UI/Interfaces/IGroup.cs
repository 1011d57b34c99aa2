#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// A group of elements; RegisterView leaves its background's scale as it is.
    /// </summary>
    public interface IGroup
    {
        Transform BackgroundTransform { get; }
    }
}
