/*
 * Drives a screen where the user previews flooring textures over a previously taken photo, using a
 * 3D flooring object drawn by a separate camera. Start looks up scene objects and wires every
 * button, slider and screenshot handler once; OnViewLoading, OnViewDidLoad and OnViewBlur then run
 * on each visit to show, populate and reset the screen. Choosing a product type fills the texture
 * scroller from the view model and applies the first texture. The perspective slider, the rotate
 * tool and pinch gestures change the flooring object's transform or tiling, depending on which
 * toolbox mode is active. Save and share capture a screen region through a coroutine and hand the
 * pixels to native code.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.Core.NativeAPI;
using LandeRa.Unity.UIFramework.Core.Base;
using BelveRo.Enums;
using LandeRa.Unity.UIFramework.Core.Interfaces;
using LandeRa.Unity.UIFramework.UI.Interfaces;

namespace Assets.Code
{
    /// <summary>
    /// Also receives rotate-tool values, toolbox drag positions and pinch gestures through the
    /// implemented interfaces; pinch input only has an effect while the zoom mode is active.
    /// </summary>
    public class ProductFillController : UIViewBase, Assets.Code.Interfaces.IRotateToolContainer, Assets.Code.Interfaces.IToolboxDraggable, LandeRa.Unity.UIFramework.UI.Interfaces.IPinchGesture
    {
        #region Keychain Constants
        private const string DIALOG_PRODUCT_FILL = "DialogProductFill";
        private const string DIALOG_SAVED_SCREENSHOT = "DialogSavedScreenshot";
        private const string DIALOG_SHARED_SCREENSHOT = "DialogSharedScreenshot";

        /// <summary>
        /// Names of the mesh children built in LoadMeshesFromViewModel; OnViewBlur matches on its
        /// first five characters, "Mesh-", to find and destroy them.
        /// </summary>
        private const string MESH_NAME_FORMATTER = "Mesh-{0}";
        #endregion

        #region View Constants
        private const string TAKEN_PICTURE_BUFFER = "TakenPictureBuffer";

        private const string BUTTON_TB_PERSPECTIVE = "btnToolbox-Perspective";
        private const string BUTTON_TB_ROTATE = "btnToolbox-Rotate";
        private const string BUTTON_TB_SAVE = "btnToolbox-Save";
        private const string BUTTON_TB_SHARE = "btnToolbox-Share";
        private const string BUTTON_TB_ZOOM = "btnToolbox-Zoom";
        private const string BUTTON_TB_HEADER = "btnToolbox-Header";
        private const string BUTTON_PT_CARPET = "btnTypeCarpet";
        private const string BUTTON_PT_HARDWOOD = "btnTypeHardwood";
        private const string BUTTON_PT_LAMINATE = "btnTypeLaminate";
        private const string BUTTON_PT_TILE = "btnTypeTile";
        private const string BUTTON_PT_VINYL = "btnTypeVinyl";

        private const string GROUP_ROTATION_TOOL = "RotationTool";
        private const string GROUP_TOOL_BAR_ELEMENTS = "Group-Elements";

        private const string TRANSFORM_TOOLBOX_DRAG_AREA = "Toolbox-DragArea";
        private const string TRANSFORM_FLOORING_OBJECT = "FlooringObject";
        private const string TRANSFORM_FLOORING_ROTATION_OBJECT = "FlooringPerspectiveObject";
        private const string TRANSFORM_MAP_PRODUCT_TEXTURE = "ProductTexture";
        private const string TRANSFORM_PRODUCT_TYPE_BG = "ProductTypesBG";
        private const string TRANSFORM_MAP_TEXT = "Text";
        private const string TRANSFORM_PERSPECTIVE_TOOL_SLIDER = "PerspectiveToolSlider";
        private const string TRANSFORM_3D_CAMERA = "Camera";
        private const string TRANSFORM_PERSPECTIVE_TOOL = "PerspectiveTool";
        private const string TRANSFORM_BLACK_BACKER = "BlackBacker";
        private const string TRANSFORM_CHOOSEDIALOG_BACKGROUND = "ChooseDialogBackground";
        private const string TRANSFORM_CHOOSEDIALOG_MESSAGE = "ChooseDialogMessage";
        private const string TRANSFORM_CHOOSEDIALOG_ARROW = "ChooseDialogArrow";
        private const string TRANSFORM_CHOOSEDIALOG_LINE = "ChooseDialogLine";
        #endregion
        #region Scroll Constants
        private const string SCROLL_PRODUCT_TEXTURES = "ProductTextures";

        #endregion
        #region Screenshot Constants
        private const string SCREENSHOT_SAVE_FILE_FORMAT = "BelveRo-{0}";
        private const string SCREENSHOT_SAVE_FILE_DATEFORMAT = "MM-dd-yyyy-hh-mm-ss";
        private const string NEWLINE = "\n";
        /// <summary>
        /// Product names from the view model use this character in place of line breaks; it is
        /// replaced with NEWLINE before display.
        /// </summary>
        private const string NEWLINE_DELIMITOR = "$";

        private const string SCREENSHOT_SHARE_CHOOSER_TITLE = "Share your design!";
        private const string SCREENSHOT_SHARE_BODY = "Get the BelveRo Flooring App Now:  http://www.belvero.example/app";
        #endregion

        /// <summary>
        /// World-space Y that the toolbox drag area is raised to when the toolbox is expanded while
        /// it sits lower, e.g. a Y of 0.5 becomes 1.00283.
        /// </summary>
        private const float TOOLBOX_MIN_EXPANDED_HEIGHT = 1.00283f;

        private BelveRo.ViewModels.ProductFillViewModel _viewModel;

        private UIToggleButtonBase _btnPerspective;
        private UIToggleButtonBase _btnRotate;
        private UIToggleButtonBase _btnZoom;
        private BelveRoToggleButton _btnTypeCarpet;
        private BelveRoToggleButton _btnTypeHardwood;
        private BelveRoToggleButton _btnTypeLaminate;
        private BelveRoToggleButton _btnTypeTile;
        private BelveRoToggleButton _btnTypeVinyl;

        private UIScrollerBase _productTextures;
        private UISliderBase _perspectiveToolSlider;

        private UIGroupBase _elementsGroup;
        private UIGroupBase _perspectiveTool;
        private UIGroupBase _rotationTool;

        /// <summary>
        /// Current toolbox mode. The pinch handlers act only in Zoom, and TakeScreenShot reads it
        /// to decide which tool to show again.
        /// </summary>
        private ActionType _currentAction;

        private Transform _takenPictureImage;
        private Transform _flooringObject;
        private Transform _flooringPerspectiveObject;

        private Transform _toolboxDragArea;
        private Transform _blackBacker;

        private List<Transform> _chooseDialogObjects;

        /// <summary>
        /// Texture tiling captured when a pinch begins; every Pinch update scales from this base,
        /// not from the previous update.
        /// </summary>
        private Vector2 _initialTileSize;
        private Camera _3dCamera;
        /// <summary>
        /// NONE means no product type is loaded. UpdateFlooringTextures uses it to skip repeat
        /// clicks, and OnViewLoading uses it to decide whether the choose hint may show.
        /// </summary>
        private FlooringType _lastLoadedFlooringType;
        private float _initPinchDistance;

        /// <summary>
        /// Last slider and rotation values, kept so each update turns the objects only by the
        /// difference from the previous value.
        /// </summary>
        private float _previousPerspectiveValue;
        private float _previousRotationValue;

        /// <summary>
        /// Upper limit on the X tiling a pinch may set; values at or above it are rejected.
        /// </summary>
        private const float MAX_PINCH_SCALE = 400f;

        private int _topMargin;
        private int _bottomMargin;

        private const int SCREENSHOT_HEIGHT_OFFSET = 50; // in pixels

        /// <summary>
        /// Capture area computed once in Start by SetupScreenShotBoundaries; it does not change if
        /// the screen size changes later.
        /// </summary>
        private Rect _screenshotRect;

        /// <summary>
        /// Local position that the toolbox moves to once a product type has been chosen, or on back
        /// navigation with a type already selected.
        /// </summary>
        private readonly Vector3 DEFAULT_TOOLBAR_POSITION = new Vector3(1.469857f, 1.438913f, 1.697126f);

        private Vector3 _toolboxDragAreaPosition; // Used in UpdateDraggablePosition

        private Texture _defaultFlooringObjectTexture;
        private bool _isBackNavigation;
        /// <summary>
        /// False until the first OnViewLoading after Start or after a blur, so the choose hint can
        /// show only on a later load with no blur in between.
        /// </summary>
        private bool _showChooseDialog;

        #region Properties
        public bool IsExpanded
        {
            // Returns false before Start has fetched the group, so callers can ask at any time.
            get
            {
                if (_elementsGroup == null)
                    return false;

                return _elementsGroup.Visible;
            }
        }
        #endregion

        public void UpdateDraggablePosition(Vector3 position)
        {
            this._toolboxDragAreaPosition = position;
        }

        #region UIViewBase
        /// <summary>
        /// Runs once. It caches the scene objects and attaches all event handlers, so none of these
        /// lookups are repeated on later visits to the view.
        /// </summary>
        public override void Start()
        {
            base.Start();
            _showChooseDialog = false;
            _viewModel = new BelveRo.ViewModels.ProductFillViewModel();
            _flooringObject = GameObject.Find(TRANSFORM_FLOORING_OBJECT).transform;
            _blackBacker = GameObject.Find(TRANSFORM_BLACK_BACKER).transform;
            // The backer stays hidden until OnViewLoading shows it; OnViewBlur hides it again.
            _blackBacker.renderer.enabled = false;

            // The perspective slider tilts this parent while UpdateRotation spins the child, so
            // the two rotations stay on separate axes and do not mix.
            _flooringPerspectiveObject = _flooringObject.parent;
            // Kept so OnViewBlur can put back the original texture after product textures have
            // replaced it.
            _defaultFlooringObjectTexture = _flooringObject.renderer.material.mainTexture;
            _3dCamera = GameObject.Find(TRANSFORM_3D_CAMERA).GetComponent<Camera>();

            _chooseDialogObjects = new List<Transform>();
            _chooseDialogObjects.Add(transform.Find(TRANSFORM_CHOOSEDIALOG_BACKGROUND));
            _chooseDialogObjects.Add(transform.Find(TRANSFORM_CHOOSEDIALOG_MESSAGE));
            _chooseDialogObjects.Add(transform.Find(TRANSFORM_CHOOSEDIALOG_ARROW));
            _chooseDialogObjects.Add(transform.Find(TRANSFORM_CHOOSEDIALOG_LINE));

            _rotationTool = Group[GROUP_ROTATION_TOOL];
            _perspectiveTool = Group[TRANSFORM_PERSPECTIVE_TOOL];

            _takenPictureImage = transform.Find(TAKEN_PICTURE_BUFFER);
            _toolboxDragArea = transform.Find(TRANSFORM_TOOLBOX_DRAG_AREA);

            // Local class pointers
            _btnPerspective = ToggleButton[BUTTON_TB_PERSPECTIVE];
            _btnRotate = ToggleButton[BUTTON_TB_ROTATE];
            _btnZoom = ToggleButton[BUTTON_TB_ZOOM];
            _elementsGroup = Group[GROUP_TOOL_BAR_ELEMENTS];

            _btnTypeCarpet = ToggleButton[BUTTON_PT_CARPET] as BelveRoToggleButton;
            _btnTypeHardwood = ToggleButton[BUTTON_PT_HARDWOOD] as BelveRoToggleButton;
            _btnTypeLaminate = ToggleButton[BUTTON_PT_LAMINATE] as BelveRoToggleButton;
            _btnTypeTile = ToggleButton[BUTTON_PT_TILE] as BelveRoToggleButton;
            _btnTypeVinyl = ToggleButton[BUTTON_PT_VINYL] as BelveRoToggleButton;

            _perspectiveToolSlider = Slider[TRANSFORM_PERSPECTIVE_TOOL_SLIDER];
            // Tilts by the change since the last update around X. For example, going from 0 to 10
            // gives a delta of -10, rotating the parent -10 degrees; moving back to 0 rotates +10,
            // restoring the tilt.
            _perspectiveToolSlider.OnValueUpdate += () =>
                {
                    float delta = _previousPerspectiveValue - _perspectiveToolSlider.Value;

                    _flooringPerspectiveObject.transform.Rotate(new Vector3(delta, 0, 0));

                    _previousPerspectiveValue = _perspectiveToolSlider.Value;
                };

            _productTextures = Scroller[SCROLL_PRODUCT_TEXTURES];

            // Hook up the product type buttons
            _btnTypeCarpet.OnClick += () => { UpdateFlooringTextures(FlooringType.Carpet); };
            _btnTypeHardwood.OnClick += () => { UpdateFlooringTextures(FlooringType.Hardwood); };
            _btnTypeLaminate.OnClick += () => { UpdateFlooringTextures(FlooringType.Laminate); };
            _btnTypeTile.OnClick += () => { UpdateFlooringTextures(FlooringType.Tile); };
            _btnTypeVinyl.OnClick += () => { UpdateFlooringTextures(FlooringType.Vinyl); };

            // Hook up Screenshot Buttons
            Button[BUTTON_TB_SHARE].OnClick += () =>
                {
                    // Capture runs as a coroutine because TakeScreenShot has to wait for the end
                    // of the frame before it can read pixels.
                    StartCoroutine(
                        TakeScreenShot(
                            texBuffer =>
                                {
                                    // Save screenshot to phone & share screenshot
                                    Native native = new Native();
                                    BelveRoDirector.ShouldExitApplication = false; // When we're sharing, it launches a new view.  We don't want this behavior.
                                    // The file name is the formatted current local time, so two
                                    // saves within the same second share a name.
                                    native.SaveScreenshot( texBuffer, 
                                        string.Format(SCREENSHOT_SAVE_FILE_FORMAT, DateTime.Now.ToString(SCREENSHOT_SAVE_FILE_DATEFORMAT)));
                                    // Shares the file that SaveScreenshot just wrote, so the save
                                    // must come first.
                                    native.ShareFile(
                                        SCREENSHOT_SHARE_CHOOSER_TITLE,
                                        native.GetLastSavedScreenshotPath(),
                                        SCREENSHOT_SHARE_BODY, // This is ignored on the iPhone
                                        string.Empty); // This is ignored on the iPhone

                                    BelveRoDirector.Navigation.GoToView(DIALOG_SHARED_SCREENSHOT, true, BelveRoDirector.Navigation.CurrentView.Model, false);
                                }));
                };
            Button[BUTTON_TB_SAVE].OnClick += () =>
            {
                StartCoroutine(
                    TakeScreenShot(
                        texBuffer =>
                        {
                            // Save screenshot to phone
                            Native native = new Native();
                            native.SaveScreenshot(texBuffer,
                                string.Format(SCREENSHOT_SAVE_FILE_FORMAT, DateTime.Now.ToString(SCREENSHOT_SAVE_FILE_DATEFORMAT)));

                            BelveRoDirector.Navigation.GoToView(DIALOG_SAVED_SCREENSHOT, true, BelveRoDirector.Navigation.CurrentView.Model, false);
                        }));
            };
            
            // The three mode buttons act as a radio group: switching one on turns the other two
            // off, and switching it off leaves no mode. Tool visibility is then recomputed from
            // the toggle states.
            _btnPerspective.OnClick += () =>
                {
                    if (_btnPerspective.Toggled)
                    {
                        _btnRotate.Toggled = false;
                        _btnZoom.Toggled = false;
                        _currentAction = ActionType.Perspective;
                    }
                    else
                    {
                        _currentAction = ActionType.None;
                    }

                    _rotationTool.Visible = _btnRotate.Toggled;
                    _perspectiveTool.Visible = _btnPerspective.Toggled;
                };

            _btnRotate.OnClick += () =>
                {
                    if (_btnRotate.Toggled)
                    {
                        _btnPerspective.Toggled = false;
                        _btnZoom.Toggled = false;
                        _currentAction = ActionType.Rotate;
                    }
                    else
                    {
                        _currentAction = ActionType.None;
                    }

                    _rotationTool.Visible = _btnRotate.Toggled;
                    _perspectiveTool.Visible = _btnPerspective.Toggled;
                };

            _btnZoom.OnClick += () =>
            {
                if (_btnZoom.Toggled)
                {
                    _btnRotate.Toggled = false;
                    _btnPerspective.Toggled = false;
                    _currentAction = ActionType.Zoom;
                }
                else
                {
                    _currentAction = ActionType.None;
                }

                _rotationTool.Visible = _btnRotate.Toggled;
                _perspectiveTool.Visible = _btnPerspective.Toggled;
            };

            // Assigned with = rather than +=, which replaces any handler already on this button.
            // Expanding raises the toolbox to the minimum height when it sits lower; collapsing
            // leaves it where it is.
            ToggleButton[BUTTON_TB_HEADER].OnClick = () =>
                {
                    _elementsGroup.Visible = !_elementsGroup.Visible;

                    if (_elementsGroup.Visible)
                    {
                        if (_toolboxDragArea.transform.position.y < TOOLBOX_MIN_EXPANDED_HEIGHT)
                        {
                            _toolboxDragArea.transform.position = new Vector3(_toolboxDragArea.transform.position.x, TOOLBOX_MIN_EXPANDED_HEIGHT, _toolboxDragArea.transform.position.z);
                        }
                    }
                };

            SetupScreenShotBoundaries();
        }

        /// <summary>
        /// Runs on each visit. It takes the model before calling the base method, then shows the
        /// photo backer and 3D camera and puts the toolbox and hint overlay in their starting
        /// state.
        /// </summary>
        public override void OnViewLoading()
        {
            _viewModel = Model as BelveRo.ViewModels.ProductFillViewModel;
            _isBackNavigation = _viewModel.IsBackNavigation;

            base.OnViewLoading();

            // Create the click event for the contextual tutorial
            BelveRoDirector.Navigation.InfoAreaClickAction += () =>
                {
                    _chooseDialogObjects.ForEach(x => x.renderer.enabled = false);
                    BelveRoDirector.Navigation.GoToView(DIALOG_PRODUCT_FILL, true, null, false);
                };

            _blackBacker.renderer.enabled = true;
			// Shows the photo from the view model and resets its scale to one.
			_takenPictureImage.renderer.material.mainTexture = _viewModel.TextureBuffer;
            _takenPictureImage.localScale = Vector3.one;
            _3dCamera.enabled = true;
            // Depth 1 draws the 3D camera after depth-0 cameras, so the flooring renders over the
            // photo; OnViewBlur sets depth back to 0.
            _3dCamera.depth = 1;

            _currentAction = ActionType.None;
            _rotationTool.Visible = false;
            _perspectiveTool.Visible = _btnPerspective.Toggled;
            
            _flooringObject.renderer.enabled = true;

            // If we've already picked out some waypoints and then hit back, we'll want to leave the toolbox in the center for more consistent editing experience.
            if (_isBackNavigation && (_btnTypeCarpet.Toggled ||
                _btnTypeHardwood.Toggled ||
                _btnTypeLaminate.Toggled ||
                _btnTypeTile.Toggled ||
                _btnTypeVinyl.Toggled))
            {
                // Moving the toolbox to the origin is how UpdateFlooringTextures later recognises
                // it has not been placed yet.
                _toolboxDragArea.localPosition = DEFAULT_TOOLBAR_POSITION;
            }
            else
            {
                _toolboxDragArea.position = Vector3.zero;
            }

            // The hint shows only if hints are enabled, no product type is loaded, and an earlier
            // OnViewLoading set the flag without a blur in between.
            if (_showChooseDialog && _viewModel.ShouldShowHints && _lastLoadedFlooringType == FlooringType.NONE)
            {
                _chooseDialogObjects.ForEach(x => x.renderer.enabled = true);
            }
            else
            {
                _chooseDialogObjects.ForEach(x => x.renderer.enabled = false);
            }
            _showChooseDialog = true;
        }

        /// <summary>
        /// Repeats the toolbox placement from OnViewLoading and then clears the back-navigation
        /// flag, so only the first load after back navigation keeps the toolbox centred.
        /// </summary>
        public override void OnViewDidLoad()
        {
            base.OnViewDidLoad();

            // Just in case it's empty.  We gotta have at least a view model at this point!
            if (_viewModel == null)
            {
                return;
            }

            if (_viewModel.ShouldShowHints)
            {
                // The help dialog opens automatically whenever the view model asks for hints.
                BelveRoDirector.Navigation.GoToView(DIALOG_PRODUCT_FILL, true, null, false);
            }

            if (_isBackNavigation && (
                _btnTypeCarpet.Toggled ||
                _btnTypeHardwood.Toggled ||
                _btnTypeLaminate.Toggled ||
                _btnTypeTile.Toggled ||
                _btnTypeVinyl.Toggled))
            {
                _toolboxDragArea.localPosition = DEFAULT_TOOLBAR_POSITION;
            }
            else
            {
                _toolboxDragArea.position = Vector3.zero;
            }
            _isBackNavigation = false;

            // Load out any meshes
            LoadMeshesFromViewModel();
        }

        /// <summary>
        /// Undoes everything a visit changed: hides the 3D scene, removes mesh children, restores
        /// the default texture, and clears the scroller, toggles and loaded type so the next visit
        /// starts empty.
        /// </summary>
        public override void OnViewBlur()
        {
            base.OnViewBlur();

            _blackBacker.renderer.enabled = false;
            _showChooseDialog = true;
            BelveRoDirector.Navigation.InfoAreaClickAction = null;

            _3dCamera.enabled = false;
            _3dCamera.depth = 0;
            _flooringObject.renderer.enabled = false;

            // Remove meshes
            foreach (Transform trans in transform)
            {
                // Destroy takes effect at the end of the frame, so removing children while
                // enumerating the transform does not change this loop.
                if (trans.name.Contains(MESH_NAME_FORMATTER.Substring(0, 5)))
                {
                    Destroy(trans.gameObject);
                }
            }

            _flooringObject.renderer.material.mainTexture = _defaultFlooringObjectTexture;

            _rotationTool.Visible = false;

            _productTextures.Clear();

            _btnTypeCarpet.Toggled = false;
            _btnTypeHardwood.Toggled = false;
            _btnTypeLaminate.Toggled = false;
            _btnTypeTile.Toggled = false;
            _btnTypeVinyl.Toggled = false;

            _btnRotate.Toggled = false;
            _btnZoom.Toggled = false;
            _btnPerspective.Toggled = false;

            _lastLoadedFlooringType = FlooringType.NONE;
            // Set true a few lines above and false here, so after a blur the next OnViewLoading
            // never shows the hint.
            _showChooseDialog = false;
            _chooseDialogObjects.ForEach(x => x.renderer.enabled = false);
        }
        #endregion

        /// <summary>
        /// Hides the tools and moves the toolbox to the origin, waits for rendering to finish,
        /// copies _screenshotRect into a new texture, restores the toolbox and the tool for the
        /// current mode, then passes the texture to onComplete.
        /// </summary>
        private IEnumerator TakeScreenShot(Action<Texture2D> onComplete)
        {
            // We want to keep the rotation tool visible whenever possible
            Vector3 toolBoxTmpPosition = _toolboxDragArea.position;
            _rotationTool.Visible = false;
            _perspectiveTool.Visible = false;
            _toolboxDragArea.position = Vector3.zero;

            // ReadPixels reads the frame buffer, which holds the finished frame only at the end of
            // the frame; reading earlier could capture a partly drawn frame.
            yield return new WaitForEndOfFrame();

            // The buffer is the size of the rect passed to ReadPixels, rounded up to whole pixels.
            Texture2D textureBuffer = new Texture2D(
                Mathf.CeilToInt(_screenshotRect.width),
                Mathf.CeilToInt(_screenshotRect.height));

            textureBuffer.ReadPixels(_screenshotRect, 0, 0);
            textureBuffer.Apply();

            // Put it back in it's place
            _toolboxDragArea.position = toolBoxTmpPosition;

            // Zoom has no on-screen tool, so in that mode nothing is shown again.
            if (_currentAction == ActionType.Perspective)
            {
                _perspectiveTool.Visible = true;
            }
            else if (_currentAction == ActionType.Rotate)
            {
                _rotationTool.Visible = true;
            }

            if (onComplete != null)
            {
                onComplete(textureBuffer);
            }
        }

        /// <summary>
        /// Works out the screen rows between the bottom of the product-type bar and the top of the
        /// texture scroller, so the capture skips the UI above and below.
        /// </summary>
        private void SetupScreenShotBoundaries()
        {
            Transform productType = transform.Find(TRANSFORM_PRODUCT_TYPE_BG);
            Transform productScroll = transform.Find(SCROLL_PRODUCT_TEXTURES);

            var rootObj = FindInterfaceObject<IRoot>(transform, true);

            // The round trip through the UI camera turns the position into a world point at the
            // camera's depth, and half the renderer's world height is then subtracted to reach the
            // bottom edge.
            Vector3 prodTypeBottomEdge = rootObj.Camera.WorldToScreenPoint(productType.transform.position);
            prodTypeBottomEdge = rootObj.Camera.ScreenToWorldPoint(prodTypeBottomEdge);
            prodTypeBottomEdge.y -= productType.renderer.bounds.size.y / 2;

            // Converts a screen Y measured from the bottom into a distance from the top. With a
            // height of 1000 and the edge at y 900, the top margin is 100.
            _topMargin = Mathf.CeilToInt(Screen.height - Mathf.CeilToInt(rootObj.Camera.WorldToScreenPoint(prodTypeBottomEdge).y));
            
            Vector3 prodScrollTopEdge = rootObj.Camera.WorldToScreenPoint(productScroll.position);
            prodScrollTopEdge = rootObj.Camera.ScreenToWorldPoint(prodScrollTopEdge);
            prodScrollTopEdge.y += productScroll.renderer.bounds.size.y / 2;

            // If the scroller's top edge is at screen y 200, this gives 800; with a top margin of
            // 100 the rect becomes (0, 100, width, 700).
            _bottomMargin = Mathf.CeilToInt(Screen.height - Mathf.CeilToInt(rootObj.Camera.WorldToScreenPoint(prodScrollTopEdge).y));

            _screenshotRect = new Rect(0, _topMargin, Screen.width, _bottomMargin - _topMargin);
        }

        /// <summary>
        /// Ignores a repeated click on the type already loaded. Otherwise it hides the hint, places
        /// the toolbox if it is still at the origin, refills the scroller with this type's textures
        /// and applies the first one to the floor.
        /// </summary>
        private void UpdateFlooringTextures(FlooringType flooringType)
        {
            if (_lastLoadedFlooringType == flooringType)
            {
                return;
            }

            _chooseDialogObjects.ForEach(x => x.renderer.enabled = false);

            if (_toolboxDragArea.position == Vector3.zero)
            {
                _toolboxDragArea.localPosition = DEFAULT_TOOLBAR_POSITION;
            }

            _lastLoadedFlooringType = flooringType;

            // Entries map a display name (Key) to the image passed to LoadImage (Value).
            var textures = _viewModel.GetProductForType((int)flooringType);

            // Clear the textures to make sure out of date textures can't be used.
            _productTextures.Clear();
            // Captured by every scroller callback and shared between them, so whichever callback
            // runs first toggles its item on and clears the flag for the rest.
            bool isFirst = true;

            foreach (var texture in textures)
            {
                // Copied into a per-iteration local so each item's click handler loads its own
                // image.
                string tex = texture.Value;
                string texName = texture.Key;

                _productTextures.Add(
                    (GameObject obj) =>
                    {
                        var toggle = obj.transform.GetComponent<BelveRoToggleButton>();
                        toggle.OnClick += () =>
                            {
                                // Clicking an item applies its image to the floor; unloading
                                // unused assets then frees textures that are no longer referenced,
                                // such as the previous floor texture.
                                _flooringObject.renderer.material.mainTexture = UIBaseObj.LoadImage(tex);
                                Resources.UnloadUnusedAssets();
                            };

                        if (isFirst)
                        {
                            toggle.Toggled = true;
                            isFirst = false;
                        }

                        Transform productTexture = obj.transform.Find(TRANSFORM_MAP_PRODUCT_TEXTURE).transform;
                        productTexture.renderer.material.mainTexture = UIBaseObj.LoadImage(texture.Value);
                        obj.transform.Find(TRANSFORM_MAP_TEXT).GetComponent<TextMesh>().text = texName.Replace(NEWLINE_DELIMITOR, NEWLINE);
                    });
            }

            // Releases textures from the previous type that the Clear above left unreferenced.
            Resources.UnloadUnusedAssets();

            try
            {
                // First throws when the type has no products; the empty catch then leaves the
                // floor's current texture unchanged.
                _flooringObject.renderer.material.mainTexture = UIBaseObj.LoadImage(textures.First().Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each container gets a child named Mesh-0, Mesh-1 and so on, with a
        /// WaypointContainerController; the mask material flag is set on the model before it is
        /// handed over.
        /// </summary>
        private void LoadMeshesFromViewModel()
        {
            // Lets just use a basic counter
            int meshNum = 0;
            foreach (var wayCont in _viewModel.MeshContainers)
            {
                GameObject obj = new GameObject(string.Format(MESH_NAME_FORMATTER, meshNum));
                obj.transform.parent = transform;

                WaypointContainerController wayContInst = obj.AddComponent<WaypointContainerController>();
                wayCont.UseMaskMaterial = true;
                wayContInst.SetViewModel(wayCont);

                meshNum++;
            }
        }

        #region IPinchGesture Implementation
        /// <summary>
        /// Records the starting finger distance and tiling; later Pinch calls scale relative to
        /// these values.
        /// </summary>
        public void BeginPinch(Vector2 position1, Vector2 position2)
        {
            if (_currentAction != ActionType.Zoom)
            {
                return;
            }

            _initPinchDistance = Vector2.Distance(position1, position2);
            _initialTileSize = _flooringObject.renderer.material.mainTextureScale;
        }

        /// <summary>
        /// Tiling is the start value divided by the stretch ratio. Starting at 100 pixels with
        /// tiling (4,4), fingers at 200 give ratio 2 and tiling (2,2), so the texture looks twice
        /// as large; pinching in raises the tiling.
        /// </summary>
        public void Pinch(Vector2 position1, Vector2 position2)
        {
            if (_currentAction != ActionType.Zoom)
            {
                return;
            }

            float newDistance = Vector2.Distance(position1, position2);

            float ratio = newDistance / _initPinchDistance;

            // A zero starting distance makes the ratio infinite, and such updates are skipped.
            if (!float.IsInfinity(ratio))
            {
                Vector2 candidateSize = _initialTileSize / ratio;
                // Only X is checked. Starting from (4,4), a ratio of 0.01 gives 400, which is
                // rejected, leaving the last accepted tiling.
                if (candidateSize.x < MAX_PINCH_SCALE)
                {
                    _flooringObject.renderer.material.mainTextureScale = _initialTileSize / ratio;
                }
            }
        }

        public void EndPinch()
        {

        }
        #endregion

        #region IRotateToolContainer
        /// <summary>
        /// Turns the flooring child around Y by the change since the last value. For example, going
        /// from 30 to 45 rotates by -15; repeating the same value returns early.
        /// </summary>
        public void UpdateRotation(float rotation)
        {
            if (rotation == _previousRotationValue)
                return;

            float delta = _previousRotationValue - rotation;

            // It is on this object, not the parent
            _flooringObject.transform.Rotate(new Vector3(0, delta, 0));

            _previousRotationValue = rotation;
        }
        #endregion

        /// <summary>
        /// Toolbox modes. Only one can be active, and it selects which gesture handler responds and
        /// which tool is shown again after a screenshot.
        /// </summary>
        private enum ActionType
        {
            None,
            Zoom,
            Rotate,
            Perspective

        }
    }
}
