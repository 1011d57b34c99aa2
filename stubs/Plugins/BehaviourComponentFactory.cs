// Stand-in for the Vuforia AR SDK's BehaviourComponentFactory: holds the factory the AR behaviours
// are created through.

/// <summary>
/// The component factory in use; ComponentFactoryStarterBehaviour sets it.
/// </summary>
public class BehaviourComponentFactory
{
    public static BehaviourComponentFactory Instance { get; set; }
}
