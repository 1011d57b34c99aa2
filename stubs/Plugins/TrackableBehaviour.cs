// Stand-in for the Vuforia AR SDK's TrackableBehaviour: a target the tracker follows. The host plays
// the tracker through OnTrackerUpdate, which hands each status change to the registered handlers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trackable with its name, tracking status and event handlers.
/// </summary>
public abstract class TrackableBehaviour : MonoBehaviour
{
    /// <summary>
    /// Tracking status of a trackable.
    /// </summary>
    public enum Status
    {
        UNKNOWN,
        NOT_FOUND,
        DETECTED,
        TRACKED,
        EXTENDED_TRACKED
    }

    #region Private Vars
    private readonly List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();
    private Status mStatus = Status.UNKNOWN;
    #endregion

    #region Properties
    public string TrackableName { get; set; }
    #endregion

    #region Public Methods
    public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        if (!mHandlers.Contains(handler))
        {
            mHandlers.Add(handler);
        }
    }
    /// <summary>
    /// The tracker's report of this trackable's status; a change reaches every registered handler.
    /// </summary>
    public void OnTrackerUpdate(Status newStatus)
    {
        if (newStatus == mStatus)
        {
            return;
        }
        Status previousStatus = mStatus;
        mStatus = newStatus;
        foreach (ITrackableEventHandler handler in mHandlers.ToArray())
        {
            handler.OnTrackableStateChanged(previousStatus, newStatus);
        }
    }
    #endregion
}
