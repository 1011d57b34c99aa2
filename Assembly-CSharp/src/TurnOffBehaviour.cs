/*
 * When the runtime is enabled, Awake destroys this object's mesh renderer and mesh filter, so the
 * object is not drawn at run time.
 */
using UnityEngine;

public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // Disables the mesh renderer and filter
            MeshRenderer renderer = GetComponent<MeshRenderer>();
            GameObject.Destroy(renderer);

            MeshFilter filter = GetComponent<MeshFilter>();
            GameObject.Destroy(filter);
        }
    }
}
