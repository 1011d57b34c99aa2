/*
 * Builds a small UI hierarchy and runs it frame by frame. A root object is created inactive and
 * filled with a camera, director, navigation bar, and four views with their buttons, labels and
 * panes; activating it then wakes everything together. Main calls Host.RunFrame on each frame,
 * printing new download messages and screen changes, until the current view changes away from the
 * first screen shown. It returns 0 in that case and 1 if the frame limit runs out.
 */
#region Namespace References
using System;
using System.IO;
using System.Threading;
using Assets.Code;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;
using UI = LandeRa.Unity.Application.UI;
#endregion

namespace Example
{
    /// <summary>
    /// Does the engine's part of starting the app: builds the objects the start needs (UI root and
    /// camera, director, navigation bar, splash, welcome and camera views), then runs frames until
    /// the splash has moved on, printing each screen and the download message.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 3600 frames; with a 33 ms sleep per frame, that is at least about two minutes.
        /// </summary>
        private const int MAX_FRAMES = 30 * 120;

        public static int Main()
        {
            // Set first, before any component exists, so code that reads it during start-up gets
            // the data folder beside the program.
            Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "data");

            // Built inactive and woken at once, as a scene loads; the UI is seen by an orthographic
            // camera of size 1, away from the world origin.
            var root = new GameObject("UIRoot");
            root.SetActive(false);
            Camera uiCamera = Empty("UICamera", root.transform).AddComponent<Camera>();
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = 1;
            root.AddComponent<UI.UIRoot>();
            // DatabaseFile is assigned while the root is still inactive, so it is in place before
            // the director wakes.
            Empty("Director", root.transform).AddComponent<BelveRoDirector>().DatabaseFile = "BelveRo.db";

            // Ordinals 0 to 3 are unique across the four views; the splash gets 0, so it is shown
            // first.
            BelveRoNavigation navigation = View<BelveRoNavigation>("Navigation", root.transform, 1);
            navigation.googleAnalytics = new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
            Transform back = Button("btnBack", navigation.transform);
            Child("BackgroundImage", back, false);
            Button("btnAndroidMenu", navigation.transform);
            Button("btnInfoArea", navigation.transform);
            Label("Text", Button("Message", navigation.transform));
            Child("Icon", navigation.transform, false).AddComponent<UI.UIPane>();
            Label("Title", navigation.transform);

            // The splash's DownloadMessage label is kept so the frame loop can poll its Text.
            UILabelBase download = Label("DownloadMessage", View<SplashController>("viewSplash", root.transform, 0).transform);
            Button("btnLetsGetStart", View<WelcomeController>("ViewWelcome", root.transform, 2).transform);
            Transform camera = View<CameraController>("ViewCamera", root.transform, 3).transform;
            Child("TakenPictureBuffer", Button("btnTakePicture", camera), false);
            Button("btnRedo", camera);
            Button("btnContinue", camera);
            Label("Message", camera);
            Child("BottomBar", camera, false).AddComponent<UI.UIPane>();
            root.transform.position = new Vector3(-4.12f, 0, 0);
            // Activating the root wakes the whole tree only after every child, ordinal and
            // position is in place.
            root.SetActive(true);

            string screen = null;
            string message = string.Empty;
            for (int frame = 0; frame < MAX_FRAMES; frame++)
            {
                Host.RunFrame();
                // The message is recorded every frame, so unchanged text is printed once; empty
                // text is never printed.
                if (download.Text != message && !string.IsNullOrEmpty(download.Text))
                {
                    Console.WriteLine(download.Text);
                }
                message = download.Text;
                // Null while the navigation has no current view.
                string current = DirectorBase.Navigation.CurrentView == null ? null : DirectorBase.Navigation.CurrentView.ViewTransformName;
                if (current != screen)
                {
                    Console.WriteLine("Screen: " + current);
                    // The first change, from null, records the splash; any later change means it
                    // moved on.
                    if (screen != null)
                    {
                        return 0;
                    }
                    screen = current;
                }
                Thread.Sleep(33);
            }
            Console.WriteLine("The splash did not move on.");
            return 1;
        }

        /// <summary>
        /// A view with its controller, renderer and Background child.
        /// </summary>
        private static T View<T>(string name, Transform root, int ordinal) where T : UIViewBase
        {
            // A local z of -1 matches the navigation's hidden depth, so each view starts hidden
            // until it is loaded.
            GameObject view = Child(name, root, false);
            view.transform.localPosition = new Vector3(0, 0, -1);
            Child("Background", view.transform, false);
            T controller = view.AddComponent<T>();
            // The ordinal must be set before activation, because the view registers with the
            // director in Start.
            controller.Ordinal = ordinal;
            return controller;
        }

        private static GameObject Empty(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            return go;
        }

        /// <summary>
        /// A child with a renderer (and a collider when clickable), a little nearer the camera.
        /// </summary>
        private static GameObject Child(string name, Transform parent, bool clickable)
        {
            GameObject go = Empty(name, parent);
            go.transform.localPosition = new Vector3(0, 0.1f, 0);
            go.AddComponent<MeshRenderer>();
            if (clickable)
            {
                // Only buttons get a collider.
                go.AddComponent<BoxCollider>();
            }
            return go;
        }

        private static Transform Button(string name, Transform parent)
        {
            GameObject go = Child(name, parent, true);
            go.AddComponent<UI.UIButton>();
            return go.transform;
        }

        private static UILabelBase Label(string name, Transform parent)
        {
            GameObject go = Child(name, parent, false);
            go.AddComponent<TextMesh>();
            // The label component is returned so callers can read its Text, as Main does.
            return go.AddComponent<UI.UILabel>();
        }
    }
}
