using UnityEngine;

public class TurnOffWordBehaviour : MonoBehaviour
{
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // Disables the mesh renderer
            MeshRenderer renderer = GetComponent<MeshRenderer>();
            GameObject.Destroy(renderer);

            // Disable the mesh from the text child gameobject
            Transform transform = this.transform.FindChild("Text");
            // Besides the renderer, a child named exactly "Text" is destroyed. If that child is
            // missing it is simply skipped.
            if (transform != null)
            {
                GameObject.Destroy(transform.gameObject);
            }
        }
    }
}
