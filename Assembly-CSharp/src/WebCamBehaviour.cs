/*
 * Attachable subclass of the abstract base that needs a Camera on its object.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class WebCamBehaviour : WebCamAbstractBehaviour
{
}
