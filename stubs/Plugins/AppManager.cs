// Stand-in for the AR samples' AppManager, the scaffolding that SceneViewManager drives. It records
// each call, with the input update it followed, so the order can be seen.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sample app's manager: set up once, updated each frame, drawn in OnGUI.
/// </summary>
public class AppManager : MonoBehaviour
{
    /// <summary>
    /// The calls made, in order.
    /// </summary>
    public readonly List<string> Calls = new List<string>();

    public void InitManager()
    {
        Calls.Add("InitManager");
    }
    public void UpdateManager()
    {
        Calls.Add("UpdateManager after input " + InputController.UpdateCount);
    }
    public void Draw()
    {
        Calls.Add("Draw");
    }
}
