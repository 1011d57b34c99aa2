// Stand-in for the Vuforia AR SDK's MaskOutAbstractBehaviour: holds the material that masks an
// object out of the camera image.
using UnityEngine;

/// <summary>
/// Base of the mask-out behaviour; maskMaterial is set on the object (the inspector's part).
/// </summary>
public abstract class MaskOutAbstractBehaviour : MonoBehaviour
{
    public Material maskMaterial;
}
