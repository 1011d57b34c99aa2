// Stand-in for the AR samples' InputController, which reads the frame's input before the app
// manager runs. It counts its updates so the order can be seen.

/// <summary>
/// Reads the input once a frame.
/// </summary>
public static class InputController
{
    /// <summary>
    /// Number of input updates so far.
    /// </summary>
    public static int UpdateCount { get; private set; }

    public static void UpdateInput()
    {
        UpdateCount++;
    }
}
