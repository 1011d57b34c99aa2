#region Namespace References
using System.IO;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
#endregion

namespace LandeRa.Unity.UIFramework.Core.NativeAPI
{
    //=========================================================================//
    /// <summary>
    /// Bridge to the phone: saves screenshots into the gallery and hands sharing, the in-app web
    /// view and the movie player over to the phone's own views.
    /// </summary>
    //=========================================================================//
    public class Native
    {
        #region Constants
        private const string SCREENSHOT_EXTENSION = ".png";
        #endregion

        #region Private Fields
        private static string _lastSavedScreenshotPath;
        private bool _inAppWebViewCanGoBack;
        #endregion

        #region Screenshots
        /// <summary>
        /// Writes the texture as a PNG named name + ".png" into the image directory.
        /// </summary>
        public void SaveScreenshot(Texture2D texture, string name)
        {
            string path = Path.Combine(DirectorBase.ImageDirectory, name + SCREENSHOT_EXTENSION);
            File.WriteAllBytes(path, texture.EncodeToPNG());
            _lastSavedScreenshotPath = path;
        }
        public string GetLastSavedScreenshotPath()
        {
            return _lastSavedScreenshotPath;
        }
        public void ShareFile(string title, string file, string body, string subject)
        {
            NativeViews.ShareSheet.Share(title, file, body, subject);
        }
        #endregion

        #region In-App Web View
        public void OpenInAppWebView(string url, int top, int bottom, int left, int right)
        {
            NativeViews.WebView.Open(url, top, bottom, left, right);
        }
        /// <summary>
        /// Asks the web view whether it can go back; InAppWebViewCanGoBackValue reads the answer.
        /// </summary>
        public void InAppWebViewCanGoBack()
        {
            _inAppWebViewCanGoBack = NativeViews.WebView.CanGoBack;
        }
        public bool InAppWebViewCanGoBackValue()
        {
            return _inAppWebViewCanGoBack;
        }
        public void InAppWebViewGoBack()
        {
            NativeViews.WebView.GoBack();
        }
        public void CloseInAppWebView()
        {
            NativeViews.WebView.Close();
        }
        public void InAppWebViewResizeToPageContent()
        {
            NativeViews.WebView.ResizeToContent();
        }
        #endregion

        #region Video
        public void LoadVideo(string path)
        {
            NativeViews.MoviePlayer.Play(path);
        }
        #endregion
    }
}
