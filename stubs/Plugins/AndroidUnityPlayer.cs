// Stand-in for the Vuforia AR SDK's AndroidUnityPlayer, the bridge object to the Android player
// activity. The project only creates it, so it has no members.

/// <summary>
/// The Android player bridge that QCARBehaviour creates.
/// </summary>
public class AndroidUnityPlayer
{
}
