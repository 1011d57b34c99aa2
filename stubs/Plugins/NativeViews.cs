// Stand-in for the phone's own views that the framework's Native bridge hands over to: the in-app
// web view, the share sheet and the full-screen movie player. Each prints what the phone would show.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The phone's native views.
/// </summary>
public static class NativeViews
{
    /// <summary>
    /// The in-app web view: one page history from the opened URL on.
    /// </summary>
    public static class WebView
    {
        private static readonly List<string> _pages = new List<string>();
        private static string _fittedPage;

        public static bool IsOpen { get; private set; }
        public static int Top { get; private set; }

        /// <summary>
        /// The page shown, null while closed.
        /// </summary>
        public static string Url
        {
            get { return _pages.Count > 0 ? _pages[_pages.Count - 1] : null; }
        }
        public static bool CanGoBack
        {
            get { return _pages.Count > 1; }
        }

        public static void Open(string url, int top, int bottom, int left, int right)
        {
            _pages.Clear();
            _pages.Add(url);
            _fittedPage = null;
            Top = top;
            IsOpen = true;
            Debug.Log(string.Format("Web view shows {0} (margins top {1}, bottom {2}, left {3}, right {4})", url, top, bottom, left, right));
        }
        /// <summary>
        /// The user follows a link on the page (the host's part).
        /// </summary>
        public static void FollowLink(string url)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The web view is not open.");
            }
            _pages.Add(url);
            Debug.Log("Web view shows " + url);
        }
        public static void GoBack()
        {
            if (CanGoBack)
            {
                _pages.RemoveAt(_pages.Count - 1);
                Debug.Log("Web view goes back to " + Url);
            }
        }
        public static void Close()
        {
            if (IsOpen)
            {
                Debug.Log("Web view closes " + Url);
                _pages.Clear();
                IsOpen = false;
            }
        }
        /// <summary>
        /// Fits the view to the page shown, once per page.
        /// </summary>
        public static void ResizeToContent()
        {
            if (IsOpen && _fittedPage != Url)
            {
                _fittedPage = Url;
                Debug.Log("Web view fits its content: " + Url);
            }
        }
    }

    /// <summary>
    /// The share sheet, holding what was last shared.
    /// </summary>
    public static class ShareSheet
    {
        public static string Title { get; private set; }
        public static string File { get; private set; }

        public static void Share(string title, string file, string body, string subject)
        {
            if (!System.IO.File.Exists(file))
            {
                throw new FileNotFoundException("Nothing to share.", file);
            }
            Title = title;
            File = file;
            Debug.Log(string.Format("Share sheet \"{0}\": {1} ({2})", title, file, body));
        }
    }

    /// <summary>
    /// The full-screen movie player.
    /// </summary>
    public static class MoviePlayer
    {
        public static void Play(string file)
        {
            string path = new Uri(file).LocalPath;
            if (!System.IO.File.Exists(path))
            {
                Debug.LogError("Movie player: no movie at " + file);
                return;
            }
            Debug.Log("Movie player plays " + file + " (" + new FileInfo(path).Length + " bytes)");
        }
    }
}
