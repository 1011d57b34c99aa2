/*
 * Forwards Unity lifecycle calls to the app manager, polling input each frame before updating it.
 */
using UnityEngine;

public class SceneViewManager : MonoBehaviour
{
    public AppManager mAppManager;

    void Start()
    {
        mAppManager.InitManager();
    }

    void Update()
    {
        InputController.UpdateInput();
        mAppManager.UpdateManager();
    }

    void OnGUI()
    {
        mAppManager.Draw();
    }
}
