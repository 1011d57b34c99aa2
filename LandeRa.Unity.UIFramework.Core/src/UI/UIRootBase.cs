#region Namespace References
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// The root of the UI; its camera is the one among its children.
    /// </summary>
    //=========================================================================//
    public class UIRootBase : BaseObj, IRoot
    {
        public Camera Camera
        {
            get { return GetComponentInChildren<Camera>(); }
        }
    }
}
