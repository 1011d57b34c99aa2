// Stand-in for the Vuforia AR SDK's QCARAbstractBehaviour: the AR camera behaviour. The stand-in AR
// runs while one of these is on an active object and enabled (see QCARRuntimeUtilities).
using UnityEngine;

/// <summary>
/// Base of the AR camera behaviour; subclasses hand in the Android player object.
/// </summary>
public abstract class QCARAbstractBehaviour : MonoBehaviour
{
    protected AndroidUnityPlayer mAndroidUnityPlayer;
}
