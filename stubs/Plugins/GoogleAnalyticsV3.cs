// Stand-in for Google Analytics' GoogleAnalyticsV3 component: prints each screen it is told of and
// keeps the list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logs screen views.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour
{
    /// <summary>
    /// The screens logged, in order.
    /// </summary>
    public readonly List<string> LoggedScreens = new List<string>();

    public void LogScreen(string title)
    {
        LoggedScreens.Add(title);
        Debug.Log("Analytics screen: " + title);
    }
}
