#region Namespace References
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Code;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Core.NativeAPI;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;
using UI = LandeRa.Unity.Application.UI;
#endregion

namespace BelveRo.Tests
{
    //=========================================================================//
    /// <summary>
    /// The whole app scene on the engine stand-in, every object named as the controllers look it
    /// up; widgets sit a little nearer the camera than their view, so a tap at a widget's screen
    /// point hits it.
    /// </summary>
    //=========================================================================//
    public sealed class AppScene : IDisposable
    {
        #region Constants
        /// <summary>
        /// Views turn local x to world up, local y towards the camera and local z to world left:
        /// the crossed axes that DirectorBase.RegisterView sizes them for.
        /// </summary>
        private static readonly Quaternion VIEW_ROTATION = Quaternion.LookRotation(Vector3.left, Vector3.back);
        /// <summary>
        /// Where the UI sits, seen by an orthographic camera of size 1: ToolboxDragController's x
        /// bounds are measured around it, and the world origin, where ProductFill parks the
        /// toolbox, is off screen.
        /// </summary>
        private static readonly Vector3 ROOT_POSITION = new Vector3(-4.12f, 0, 0);
        private const float THICKNESS = 0.2f;
        private const BindingFlags STATIC = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        #endregion

        #region Fields
        // Where each built object sits in its view's local space.
        private readonly Dictionary<Transform, Frame> _frames = new Dictionary<Transform, Frame>();
        private int _ordinal = 1;
        /// <summary>
        /// Width of the views' plane mesh; RegisterView's scale makes it fill the camera's view.
        /// </summary>
        private float _planeSize;
        private Mesh _plane;

        private sealed class Frame
        {
            public Vector3 Position;
            public Vector3 Scale;
        }
        #endregion

        #region Properties
        public string DataPath { get; private set; }
        public Transform Root { get; private set; }
        public Camera UICamera { get; private set; }
        public BelveRoDirector Director { get; private set; }
        public BelveRoNavigation Navigation { get; private set; }
        public GoogleAnalyticsV3 Analytics { get; private set; }

        public string Current
        {
            get
            {
                return DirectorBase.Navigation == null || DirectorBase.Navigation.CurrentView == null
                    ? null
                    : DirectorBase.Navigation.CurrentView.ViewTransformName;
            }
        }
        #endregion

        #region Start and end
        /// <summary>
        /// Empties the engine and the app's static state and builds the scene (no frame run).
        /// </summary>
        public static AppScene Build()
        {
            var scene = new AppScene();
            scene.BuildScene();
            return scene;
        }
        /// <summary>
        /// Builds the scene and runs frames until the splash is the current view.
        /// </summary>
        public static AppScene Boot()
        {
            AppScene scene = Build();
            if (!Host.RunUntil(() => scene.Current == "viewSplash", 10))
            {
                throw new InvalidOperationException("The splash was not shown; current view: " + scene.Current);
            }
            return scene;
        }

        public void Dispose()
        {
            Host.Reset();
            ResetStatics();
            try
            {
                Directory.Delete(DataPath, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Clears what the first commit keeps in statics between runs of the app.
        /// </summary>
        private static void ResetStatics()
        {
            SetStatic(typeof(DirectorBase), "_hasInit", false);
            SetStatic(typeof(DirectorBase), "_hasShownFirstView", false);
            SetStatic(typeof(DirectorBase), "_instance", null);
            SetStatic(typeof(DirectorBase), "_navigationController", null);
            SetStatic(typeof(DirectorBase), "IsDatabaseLoaded", false);
            SetStatic(typeof(CameraController), "_qcarBehaviour", null);
            SetStatic(typeof(AudioManager), "_audioSources", null);
            SetStatic(typeof(Native), "_lastSavedScreenshotPath", null);
            NativeViews.WebView.Close();
        }

        private static void SetStatic(Type type, string name, object value)
        {
            FieldInfo field = type.GetField(name, STATIC);
            if (field != null)
            {
                field.SetValue(null, value);
            }
            else
            {
                type.GetProperty(name, STATIC).SetValue(null, value);
            }
        }
        #endregion

        #region Helpers for tests
        public void Frames(int count)
        {
            Host.RunFrames(count);
        }

        /// <summary>
        /// Opens a view or dialog through the navigation, then runs two frames.
        /// </summary>
        public void GoTo(string viewName, object model = null)
        {
            Navigation.GoToView(viewName, true, model);
            Frames(2);
        }

        /// <summary>
        /// The object of that name: in the current view first, then in the navigation bar, then
        /// anywhere in the scene (inactive ones included).
        /// </summary>
        public Transform Find(string name)
        {
            var places = new List<Transform>();
            if (DirectorBase.Navigation != null && DirectorBase.Navigation.CurrentView != null)
            {
                places.Add(DirectorBase.Navigation.CurrentView.Transform);
            }
            places.Add(Navigation.transform);
            places.Add(Root);
            foreach (Transform place in places)
            {
                foreach (Transform t in place.GetComponentsInChildren<Transform>(true))
                {
                    if (t.name == name)
                    {
                        return t;
                    }
                }
            }
            GameObject found = GameObject.Find(name);
            return found == null ? null : found.transform;
        }

        public T Get<T>(string name) where T : Component
        {
            Transform t = Find(name);
            return t == null ? null : t.GetComponent<T>();
        }

        public Vector2 ScreenPoint(Vector3 world)
        {
            Vector3 p = UICamera.WorldToScreenPoint(world);
            return new Vector2(p.x, p.y);
        }

        public Vector2 ScreenPoint(Transform t)
        {
            return ScreenPoint(t.position);
        }

        public void TapObject(string name)
        {
            Transform t = Find(name);
            if (t == null)
            {
                throw new ArgumentException("No object named " + name);
            }
            TapObject(t);
        }

        public void TapObject(Transform t)
        {
            Host.Tap(ScreenPoint(t));
        }
        #endregion

        #region Scene
        private void BuildScene()
        {
            Host.Reset();
            ResetStatics();
            DataPath = Path.Combine(Path.GetTempPath(), "BelveRoTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Application.persistentDataPath = DataPath;
            _planeSize = Const("VIEW_SCALE");
            _plane = new Mesh();
            _plane.bounds = new Bounds(Vector3.zero, new Vector3(_planeSize, 0, _planeSize));

            // Built inactive and woken at the end, so every Awake finds the whole scene in place.
            var root = new GameObject("UIRoot");
            root.SetActive(false);
            Root = root.transform;
            Root.position = ROOT_POSITION;
            UICamera = Make("UICamera", Root, false).AddComponent<Camera>();
            UICamera.orthographic = true;
            UICamera.orthographicSize = 1;
            root.AddComponent<UI.UIRoot>();

            Director = Make("Director", Root, false).AddComponent<BelveRoDirector>();
            Director.DatabaseFile = "BelveRo.db";

            Analytics = new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
            var arCamera = new GameObject("ARCamera");
            arCamera.tag = "MainCamera";
            arCamera.AddComponent<QCARBehaviour>();

            BuildNavigation();
            BuildStartViews();
            BuildOutline();
            BuildProductFill();
            BuildSettingsAndMenu();
            BuildDialogs();
            Controller<WebViewController>(View("ViewWeb"));
            Controller<MoviePlayerController>(View("ViewMovie"));
            BuildWaypointPrefab();

            root.SetActive(true);
        }

        // Widgets are placed by fractions of their view: x from -0.5 (left) to 0.5 (right), y from
        // -0.5 (bottom) to 0.5 (top), w and h of its width and height; layer is the depth towards
        // the camera in the view's local units.
        private void BuildNavigation()
        {
            Transform nav = View("Navigation", false, true);
            GameObject back = Button<UI.UIButton>(nav, "btnBack", -0.42f, 0, 0.12f, 0.8f, 1);
            Widget(back.transform, "BackgroundImage", -0.42f, 0, 0.12f, 0.8f, 1.2f, false);
            Button<UI.UIButton>(nav, "btnAndroidMenu", -0.28f, 0, 0.12f, 0.8f, 1);
            Button<UI.UIButton>(nav, "btnInfoArea", 0.43f, 0, 0.12f, 0.8f, 1);
            GameObject message = Button<UI.UIButton>(nav, "Message", 0.14f, 0, 0.28f, 0.8f, 1);
            Label(message.transform, "Text", 0.14f, 0, 1.2f);
            Widget(nav, "Icon", 0.32f, 0, 0.06f, 0.8f, 1, false).AddComponent<UI.UIPane>();
            Label(nav, "Title", -0.08f, 0, 1);
            Navigation = Controller<BelveRoNavigation>(nav);
            Navigation.googleAnalytics = Analytics;
        }

        private void BuildStartViews()
        {
            Transform splash = View("viewSplash");
            Label(splash, "DownloadMessage", 0, -0.35f, 1);
            Controller<SplashController>(splash, true);

            Transform welcome = View("ViewWelcome");
            Button<UI.UIButton>(welcome, "btnLetsGetStart", 0, -0.3f, 0.6f, 0.08f, 1);
            Controller<WelcomeController>(welcome);

            // The picture button and its buffer are view-sized planes, as the controller sets
            // the button's scale to one once the picture is taken.
            Transform camera = View("ViewCamera");
            GameObject take = Widget(camera, "btnTakePicture", 0, 0.05f, 0.96f, 0.8f, 0.5f, true, true);
            take.AddComponent<UI.UIButton>();
            Widget(take.transform, "TakenPictureBuffer", 0, 0.05f, 0.96f, 0.8f, 0.5f, false, true);
            Label(camera, "Message", 0, 0.42f, 1.6f);
            Widget(camera, "BottomBar", 0, -0.44f, 1, 0.12f, 1.2f, false).AddComponent<UI.UIPane>();
            Button<UI.UIButton>(camera, "btnRedo", -0.25f, -0.44f, 0.3f, 0.08f, 1.6f);
            Button<UI.UIButton>(camera, "btnContinue", 0.25f, -0.44f, 0.3f, 0.08f, 1.6f);
            Controller<CameraController>(camera);
        }

        private void BuildOutline()
        {
            Transform outline = View("ViewOutline", true);
            Widget(outline, "TakenPictureBuffer", 0, 0, 1, 1, 0.1f, false, true);
            Widget(outline, "BottomBar", 0, -0.44f, 1, 0.12f, 0.8f, false).AddComponent<UI.UIPane>();
            Button<UI.UIToggleButton>(outline, "btnAddNewArea", -0.4f, -0.44f, 0.15f, 0.08f, 1.2f);
            Button<UI.UIToggleButton>(outline, "btnAddNewPoint", -0.2f, -0.44f, 0.15f, 0.08f, 1.2f);
            Button<UI.UIButton>(outline, "btnUndo", 0, -0.44f, 0.15f, 0.08f, 1.2f);
            Button<UI.UIButton>(outline, "btnClearAll", 0.2f, -0.44f, 0.15f, 0.08f, 1.2f);
            Button<UI.UIButton>(outline, "btnDone", 0.4f, -0.44f, 0.15f, 0.08f, 1.2f);
            Controller<OutlineController>(outline);
        }

        private void BuildProductFill()
        {
            Transform fill = View("ViewProductFill");
            Widget(fill, "BlackBacker", 0, 0, 1, 1, 0.05f, false, true);
            Widget(fill, "TakenPictureBuffer", 0, 0, 1, 1, 0.1f, false, true);
            Widget(fill, "ProductTypesBG", 0, 0.44f, 1, 0.1f, 0.5f, false);
            Transform types = Holder(fill, "ProductTypes");
            string[] typeNames = { "btnTypeCarpet", "btnTypeHardwood", "btnTypeLaminate", "btnTypeTile", "btnTypeVinyl" };
            for (int i = 0; i < typeNames.Length; i++)
            {
                Button<BelveRoToggleButton>(types, typeNames[i], -0.4f + 0.2f * i, 0.44f, 0.18f, 0.08f, 1);
            }

            GameObject scroller = Widget(fill, "ProductTextures", 0, -0.42f, 1, 0.14f, 0.5f, true);
            GameObject item = Button<BelveRoToggleButton>(scroller.transform, "ItemTemplate", -0.4f, -0.42f, 0.18f, 0.12f, 1);
            Widget(item.transform, "ProductTexture", -0.4f, -0.41f, 0.16f, 0.08f, 1.2f, false);
            Widget(item.transform, "Text", -0.4f, -0.47f, 0.16f, 0.02f, 1.2f, false).AddComponent<TextMesh>();
            item.SetActive(false);
            scroller.AddComponent<UI.UIScroller>();

            string[] dialogParts = { "ChooseDialogBackground", "ChooseDialogMessage", "ChooseDialogArrow", "ChooseDialogLine" };
            for (int i = 0; i < dialogParts.Length; i++)
            {
                Widget(fill, dialogParts[i], 0, 0.3f - 0.03f * i, 0.6f, 0.05f, 1.5f, false);
            }

            GameObject rotation = Widget(fill, "RotationTool", 0, 0, 0.6f, 0.35f, 0.8f, false);
            Widget(rotation.transform, "Center", 0, 0, 0.02f, 0.01f, 1, false);
            GameObject handle = Widget(rotation.transform, "RotateHandle", 0, 0.05f, 0.06f, 0.035f, 1.2f, true);
            handle.AddComponent<LineRenderer>();
            handle.AddComponent<RotateToolController>();
            rotation.AddComponent<UI.UIGroup>();

            GameObject perspective = Widget(fill, "PerspectiveTool", 0.4f, 0, 0.1f, 0.14f, 0.8f, false);
            Button<UI.UISlider>(perspective.transform, "PerspectiveToolSlider", 0.4f, 0, 0.06f, 0.1f, 1.2f);
            perspective.AddComponent<UI.UIGroup>();

            BuildToolbox(fill);
            Controller<ProductFillController>(fill);

            // The 3D floor the products are laid on, seen by its own camera away from the UI.
            var floorCamera = new GameObject("Camera").AddComponent<Camera>();
            floorCamera.transform.position = new Vector3(100, 0, 0);
            floorCamera.enabled = false;
            var perspectiveObject = new GameObject("FlooringPerspectiveObject");
            perspectiveObject.transform.position = new Vector3(100, -1, 5);
            perspectiveObject.AddComponent<MeshRenderer>();
            GameObject floor = Make("FlooringObject", perspectiveObject.transform);
            floor.transform.localScale = new Vector3(4, 1, 4);
        }

        /// <summary>
        /// The toolbox where the first product type puts it (the controller's default toolbar
        /// position); its middle is left free of buttons so a press there drags it.
        /// </summary>
        private void BuildToolbox(Transform fill)
        {
            var local = new Vector3(1.469857f, 1.438913f, 1.697126f);
            float x = -local.z / _planeSize, y = local.x / _planeSize;
            GameObject toolbox = Widget(fill, "Toolbox-DragArea", x, y, 0.16f, 0.03f, local.y, true);
            Button<UI.UIToggleButton>(toolbox.transform, "btnToolbox-Header", x - 0.045f, y, 0.06f, 0.02f, local.y + 0.3f);
            GameObject elements = Widget(toolbox.transform, "Group-Elements", x, y - 0.03f, 0.16f, 0.03f, local.y + 0.3f, false);
            string[] tools = { "btnToolbox-Perspective", "btnToolbox-Rotate", "btnToolbox-Zoom", "btnToolbox-Save", "btnToolbox-Share" };
            for (int i = 0; i < tools.Length; i++)
            {
                GameObject tool = Widget(elements.transform, tools[i], x - 0.064f + 0.032f * i, y - 0.03f, 0.028f, 0.02f, local.y + 0.6f, true);
                if (i < 3)
                {
                    tool.AddComponent<UI.UIToggleButton>();
                }
                else
                {
                    tool.AddComponent<UI.UIButton>();
                }
            }
            elements.AddComponent<UI.UIGroup>();
            toolbox.AddComponent<ToolboxDragController>();
        }

        private void BuildSettingsAndMenu()
        {
            Transform settings = View("viewSettings");
            string[] toggles = { "btnHelpfulHints", "btnMainMenu", "btnWelcomeScreen" };
            for (int i = 0; i < toggles.Length; i++)
            {
                Button<UI.UIToggleButton>(settings, toggles[i], 0, 0.2f - 0.2f * i, 0.6f, 0.08f, 1);
            }
            Controller<SettingsController>(settings);

            // The menu panel rests on the dialog's left edge and, opened with animation, slides in
            // from the left until it is back there; the entries sit two levels below ScrollArea,
            // clear of the dialog's middle, which closes the menu.
            Transform menu = View("DialogMainMenu", true);
            Widget(menu, "TranslationGroup", -0.2f, 0, 0.6f, 1, 0.5f, false);
            Transform area = Holder(Holder(menu, "Scroller"), "ScrollArea");
            string[] entries = { "btnIHS", "btnAbout", "btnBlog", "btnHelp", "btnLocator", "btnSettings", "btnCamera", "btnTutorial" };
            for (int i = 0; i < entries.Length; i++)
            {
                Button<UI.UIToggleButton>(Holder(area, "Entry-" + i), entries[i], -0.25f, 0.35f - 0.1f * i, 0.4f, 0.08f, 1);
            }
            Controller<MainMenuDialogController>(menu).StartOffset = new Vector3(0, 0, 0.6f * _planeSize);
        }

        private void BuildDialogs()
        {
            Label(Dialog<DialogAboutController>("DialogAbout", "btnOk", "btnReportAProblem"), "txtVersion", 0, 0.1f, 1);
            Dialog<DialogOutlineController>("DialogOutline", "btnStart");
            Dialog<DialogProductFillController>("DialogProductFill", "btnStart");
            Dialog<DialogSavedScreenshotController>("DialogSavedScreenshot", "btnExit", "btnInHome", "btnFindStore");
            Dialog<UI.UIDialog>("DialogSharedScreenshot");

            // Its panel rises from below the screen when opened with animation.
            Transform exit = Dialog<ExitDialogController>("DialogExit", "btnOk", "btnCancel");
            Widget(exit, "TranslationGroup", 0, -0.3f, 0.8f, 0.2f, 0.5f, false);
            var exitDialog = exit.GetComponent<ExitDialogController>();
            exitDialog.StartOffset = new Vector3(-0.6f * _planeSize, 0, 0);
            exitDialog.TranslateSpeed = 0.3f;
        }

        /// <summary>
        /// A dialog with its controller and a row of buttons in its lower part.
        /// </summary>
        private Transform Dialog<T>(string name, params string[] buttons) where T : UIViewBase
        {
            Transform dialog = View(name);
            for (int i = 0; i < buttons.Length; i++)
            {
                Button<UI.UIButton>(dialog, buttons[i], 0.32f * i - 0.16f * (buttons.Length - 1), -0.3f, 0.28f, 0.07f, 1);
            }
            Controller<T>(dialog);
            return dialog;
        }

        /// <summary>
        /// The Waypoint prefab, scaled for the outline view: a 0.1 unit cube once under it, with its
        /// line collider at the 1/50 scale Waypoint sizes the collider for.
        /// </summary>
        private void BuildWaypointPrefab()
        {
            Vector3 layout = LayoutScale(false);
            GameObject prefab = Make("Waypoint", null, true, true);
            prefab.transform.localScale = new Vector3(0.1f / layout.x, 0.1f / layout.y, 0.1f / layout.z);
            prefab.AddComponent<LineRenderer>();
            GameObject line = Make("LineCollider", prefab.transform, false, true);
            line.transform.localScale = Vector3.one * 0.2f;
            // Handed in before its behaviours are added, so that, as a prefab, it never wakes.
            Resources.Register("Waypoint", prefab);
            prefab.AddComponent<Waypoint>();
            line.AddComponent<LineColliderController>();
        }
        #endregion

        #region Building blocks
        /// <summary>
        /// The scale RegisterView gives a view (or the navigation bar), set beforehand so that
        /// laying out again at registration leaves the children where they were built.
        /// </summary>
        private Vector3 LayoutScale(bool navigation)
        {
            float distance = DirectorBase.CAMERA_DISTANCE_FROM_PANEL;
            Vector3 bottomLeft = UICamera.ViewportToWorldPoint(new Vector3(0, 0, distance));
            Vector3 topRight = UICamera.ViewportToWorldPoint(new Vector3(1, 1, distance));
            float x = navigation
                ? Const("NAVIGATION_X_SCALE")
                : Mathf.Abs((topRight.y - bottomLeft.y) / _planeSize) - Const("VIEW_X_SCALE_WITH_NAVIGATION_OFFSET");
            return new Vector3(x, Const("VIEW_Y_SCALE"), Mathf.Abs(topRight.x - bottomLeft.x) / _planeSize);
        }

        private static float Const(string name)
        {
            return (float)typeof(DirectorBase).GetField(name, STATIC).GetValue(null);
        }

        /// <summary>
        /// A view, dialog or the navigation bar: a plane (with a collider when clickable) and its
        /// Background child.
        /// </summary>
        private Transform View(string name, bool clickable = false, bool navigation = false)
        {
            Transform view = Make(name, Root, true, clickable).transform;
            view.localRotation = VIEW_ROTATION;
            view.localPosition = new Vector3(0, 0, -1);
            view.localScale = LayoutScale(navigation);
            MakePlane(view.gameObject);
            _frames[view] = new Frame { Position = Vector3.zero, Scale = Vector3.one };
            MakePlane(Make("Background", view)).transform.localPosition = new Vector3(0, 0.01f, 0);
            return view;
        }

        /// <summary>
        /// Gives the object the views' plane mesh and fits its collider, if any, to it.
        /// </summary>
        private GameObject MakePlane(GameObject go)
        {
            go.AddComponent<MeshFilter>().mesh = _plane;
            BoxCollider collider = go.GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.size = new Vector3(_planeSize, 1, _planeSize);
            }
            return go;
        }

        // Adds the view's controller with the next Ordinal (0 for the first view shown).
        private T Controller<T>(Transform view, bool first = false) where T : UIViewBase
        {
            T controller = view.gameObject.AddComponent<T>();
            controller.Ordinal = first ? 0 : _ordinal++;
            return controller;
        }

        /// <summary>
        /// An object at its parent's origin, with a renderer and, when clickable, a collider.
        /// </summary>
        private static GameObject Make(string name, Transform parent, bool render = true, bool clickable = false)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            if (render)
            {
                go.AddComponent<MeshRenderer>();
            }
            if (clickable)
            {
                go.AddComponent<BoxCollider>();
            }
            return go;
        }

        // An empty object lying on its parent, whose children are placed in the parent's frame.
        private Transform Holder(Transform parent, string name)
        {
            Transform t = Make(name, parent, false).transform;
            _frames[t] = _frames[parent];
            return t;
        }

        /// <summary>
        /// A child placed by fractions of its view (see BuildNavigation), a box or a plane.
        /// </summary>
        private GameObject Widget(Transform parent, string name, float x, float y, float w, float h, float layer, bool clickable, bool plane = false)
        {
            GameObject go = Make(name, parent, true, clickable);
            Frame f = _frames[parent];
            float size = plane ? 1 : _planeSize;
            var position = new Vector3(y * _planeSize, layer, -x * _planeSize);
            var scale = new Vector3(h * size, THICKNESS, w * size);
            go.transform.localPosition = Div(position - f.Position, f.Scale);
            go.transform.localScale = Div(scale, f.Scale);
            _frames[go.transform] = new Frame { Position = position, Scale = scale };
            return plane ? MakePlane(go) : go;
        }

        private GameObject Button<T>(Transform parent, string name, float x, float y, float w, float h, float layer) where T : Component
        {
            GameObject go = Widget(parent, name, x, y, w, h, layer, true);
            go.AddComponent<T>();
            return go;
        }

        private void Label(Transform parent, string name, float x, float y, float layer)
        {
            GameObject go = Widget(parent, name, x, y, 0.3f, 0.03f, layer, false);
            go.AddComponent<TextMesh>();
            go.AddComponent<UI.UILabel>();
        }

        private static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
        #endregion
    }
}
