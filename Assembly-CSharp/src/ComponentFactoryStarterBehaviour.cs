using UnityEngine;

public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
    /// <summary>
    /// Awake runs before any Start in the scene, so the factory is in place before other Vuforia
    /// behaviours start creating components.
    /// </summary>
    void Awake()
    {
        // From a Unity perspective - any script component that needs to be created
        // must be created as part of a creation method called during one of
        // Unity's MonoBehaviour's initialization methods. In Unity you can't just
        // create a component using:
        //      new TempGameObject.AddComponent<T>();
        // This appears to work, however, subsequent calls to initialization methods
        // such as Start() or OnLevelLoaded() will NOT be made, which in turn will
        // cause Destroy to also not be called when needed.
        // 
        // This is why the use of the Generic Component Factory is so important
        // and why all Vuforia component creation is done through a Component
        // Factory of some description.
        //
        // When a compoenent is created by Unity all the appropriate methods are
        // called.
        
        BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
    }
}
