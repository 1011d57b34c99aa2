// Stand-in for the Vuforia AR SDK's ITrackableEventHandler: what a trackable calls when its
// tracking status changes.

/// <summary>
/// Receives a trackable's status changes once registered with it.
/// </summary>
public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}
