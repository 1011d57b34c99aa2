#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Base
{
    //=========================================================================//
    /// <summary>
    /// Root of the framework's behaviours: interface lookups in the hierarchy and error logging.
    /// </summary>
    //=========================================================================//
    public class BaseObj : MonoBehaviour
    {
        //=========================================================================//
        /// <summary>
        /// The first component on t implementing T, or, when searchParents is set, on the nearest
        /// ancestor that has one; null when there is none.
        /// </summary>
        //=========================================================================//
        public static T FindInterfaceObject<T>(Transform t, bool searchParents = true) where T : class
        {
            while (t != null)
            {
                foreach (MonoBehaviour item in t.GetComponents<MonoBehaviour>())
                {
                    T found = item as T;
                    if (found != null) return found;
                }
                if (!searchParents) break;
                t = t.parent;
            }
            return null;
        }
        //=========================================================================//
        /// <summary>
        /// Logs an error to the console.
        /// </summary>
        //=========================================================================//
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
