// Stand-in for the Vuforia AR SDK's CameraDevice: the phone camera that AR drives. It keeps the
// focus mode it was last given.
using UnityEngine;

/// <summary>
/// The device camera.
/// </summary>
public class CameraDevice
{
    /// <summary>
    /// Focus modes of the camera.
    /// </summary>
    public enum FocusMode
    {
        FOCUS_MODE_NORMAL,
        FOCUS_MODE_CONTINUOUSAUTO
    }

    private static readonly CameraDevice sInstance = new CameraDevice();

    public static CameraDevice Instance
    {
        get { return sInstance; }
    }
    /// <summary>
    /// The mode last set.
    /// </summary>
    public FocusMode CurrentFocusMode { get; private set; }

    public void SetFocusMode(FocusMode mode)
    {
        CurrentFocusMode = mode;
        Debug.Log("Camera focus mode: " + mode);
    }
}
