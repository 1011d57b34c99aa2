// Stand-ins for the Vuforia AR SDK's ...AbstractBehaviour bases that the project's behaviours
// derive from. The project calls nothing on them, so they only give each behaviour its place:
// the target kinds are trackables, the rest plain behaviours.
using UnityEngine;

/// <summary>Renders the camera image behind the scene.</summary>
public abstract class BGRenderingAbstractBehaviour : MonoBehaviour
{
}

/// <summary>Recognises targets from a cloud database.</summary>
public abstract class CloudRecoAbstractBehaviour : MonoBehaviour
{
}

/// <summary>A cylinder target.</summary>
public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour
{
}

/// <summary>An image target.</summary>
public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour
{
}

/// <summary>Keeps the AR objects alive across scene loads.</summary>
public abstract class KeepAliveAbstractBehaviour : MonoBehaviour
{
}

/// <summary>A frame marker.</summary>
public abstract class MarkerAbstractBehaviour : TrackableBehaviour
{
}

/// <summary>A multi target.</summary>
public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour
{
}

/// <summary>A smart terrain prop.</summary>
public abstract class PropAbstractBehaviour : TrackableBehaviour
{
}

/// <summary>Puts the camera image on its own layer.</summary>
public abstract class SetBGCameraLayerAbstractBehaviour : MonoBehaviour
{
}

/// <summary>Smart terrain tracking.</summary>
public abstract class SmartTerrainAbstractBehaviour : MonoBehaviour
{
}

/// <summary>A smart terrain surface.</summary>
public abstract class SurfaceAbstractBehaviour : TrackableBehaviour
{
}

/// <summary>Text recognition.</summary>
public abstract class TextRecoAbstractBehaviour : MonoBehaviour
{
}

/// <summary>Hides an object's editor-only mesh while AR runs.</summary>
public abstract class TurnOffAbstractBehaviour : MonoBehaviour
{
}

/// <summary>Builds targets from the camera image at run time.</summary>
public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour
{
}

/// <summary>A virtual button on a target.</summary>
public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
{
}

/// <summary>Plays the camera through a web cam in the editor.</summary>
public abstract class WebCamAbstractBehaviour : MonoBehaviour
{
}
