#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// The root of the UI, holding the camera that renders it.
    /// </summary>
    public interface IRoot
    {
        Camera Camera { get; }
    }
}
