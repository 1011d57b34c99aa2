// Stand-in for the Vuforia AR SDK's QCARRuntimeUtilities: tells whether AR is running.
using UnityEngine;

/// <summary>
/// Run-time queries about the AR camera.
/// </summary>
public static class QCARRuntimeUtilities
{
    /// <summary>
    /// True while an enabled QCARAbstractBehaviour is in the scene.
    /// </summary>
    public static bool IsQCAREnabled()
    {
        foreach (QCARAbstractBehaviour qcar in Object.FindObjectsOfType(typeof(QCARAbstractBehaviour)))
        {
            if (qcar.enabled)
            {
                return true;
            }
        }
        return false;
    }
}
