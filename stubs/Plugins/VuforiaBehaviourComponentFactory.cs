// Stand-in for the Vuforia AR SDK's VuforiaBehaviourComponentFactory, the factory that creates the
// project's concrete behaviours. The project only installs it.

/// <summary>
/// The factory ComponentFactoryStarterBehaviour installs.
/// </summary>
public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory
{
}
