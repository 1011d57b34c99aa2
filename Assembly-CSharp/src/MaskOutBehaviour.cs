/*
 * When the runtime is enabled, every material slot on this object's renderer is replaced with the
 * mask material. The renderer keeps its number of slots.
 */
using UnityEngine;

public class MaskOutBehaviour : MaskOutAbstractBehaviour
{
    void Start()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            int numMaterials = GetComponent<Renderer>().materials.Length;
            // A single slot is set directly; for several slots, an array of the same length is
            // filled and assigned in one step.
            if (numMaterials == 1)
            {
                GetComponent<Renderer>().sharedMaterial = maskMaterial;
            }
            else
            {
                Material[] newMaterials = new Material[numMaterials];
                for (int i = 0; i < numMaterials; i++)
                {
                    newMaterials[i] = maskMaterial;
                }
                GetComponent<Renderer>().sharedMaterials = newMaterials;
            }
        }
    }
}
