/*
 * Loads the bundled SQLite database and lays out registered UI views against the camera. Awake
 * makes this object the static instance, points the SQLite layer at the configured file and hands
 * itself to the texture atlas base. Only the first Start of any instance runs setup: it resets the
 * root camera rotation, adds an InputManager, finds a navigation controller and creates the media
 * folders. It then either copies the database from streaming assets, when the version strings
 * differ, or marks it loaded, and in both success paths calls InitApplication. Views registered
 * through RegisterController are detached from their children, scaled and placed from the camera's
 * visible extents, then rebuilt with corrected scales, rotations and layout options.
 */
#region Namespace References
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.DAL;
using LandeRa.Unity.UIFramework.Core.InputManagement;
using LandeRa.Unity.UIFramework.Core.Interfaces;
using LandeRa.Unity.UIFramework.Enum;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Base
{
    //=========================================================================//
    /// <summary>
	/// This class handles all of the GUI registration and data loading.
	/// </summary>
	//=========================================================================//
    public class DirectorBase : UIBaseObj, IDirector
    {
        #region Constants
        /// <summary>
        /// A streaming assets path containing a URL scheme cannot be read with File.Copy, so
        /// CopyDatabase switches to a WWW request when it sees this marker.
        /// </summary>
        private const string MOBILE_PATH = "://";
        private const string IMAGE_THUMBNAIL_DIRECTORY = "Gallery/Thumbnails/";
        private const string IMAGE_GALLERY_DIRECTORY = "Gallery/";
        private const string VIDEO_DIRECTORY = "Video/";
        private const string MUSIC_DIRECTORY = "Music/";
        /// <summary>
        /// Passed to StartCoroutine by name, so it must match the CopyDatabase method name exactly.
        /// </summary>
        private const string COROUTINE_COPY_DATA_BASE = "CopyDatabase";
        private const string UIFRAMEWORK_TEXTURE_ATLAS_PATH = "/Textures/Resources/";
        private const string UIFRAMEWORK_TEXTURE_ATLAS_UV_FILE = "/UIFrameworkUVFile.txt";
        private const string COPY_UV_FILE_COROUTINE = "CopyUVFile";
        /// <summary>
        /// Layout constants used by RegisterView to turn the camera's visible world extents into a
        /// view's scale and position.
        /// </summary>
        private const float VIEW_Y_POS_WITHOUT_NAVIGATION = 0;
        private const float VIEW_SCALE = 3.9329233F;
        private const float VIEW_Y_SCALE = 0.1259284F;
        private const float VIEW_X_SCALE_WITH_NAVIGATION_OFFSET = 0.0445616F;
        private const float VIEW_X_SCALE_WITH_OUT_NAVIGATION_OFFSET = 0.0085616F;
        private const float VIEW_SCALE_DIVISOR = 8.19886F;
        private const float NAVIGATION_Y_POS = 0.9154195F;
        private const float NAVIGATION_X_SCALE = 0.04647256F;
        private const float NAVIGATION_DISTANCE_FROM_CAMERA = 0.75F;
        #endregion

        #region Private & Protected Fields
        /// <summary>
        /// Static, so a second director or a later Start call skips the whole setup in Start.
        /// </summary>
        private static bool _hasInit = false;
        /// <summary>
        /// Ensures only the first ordinal-0 view to register is navigated to and sets the panel
        /// width.
        /// </summary>
        private static bool _hasShownFirstView = false;
        /// <summary>
        /// Shared by all instances and filled by FindNavigationController; it stays null if no
        /// INavigation object is found.
        /// </summary>
        protected static INavigation _navigationController;
        
        public string DatabaseFile;
        /// <summary>
        /// Set in Awake, so the last director to wake wins; RegisterController throws a
        /// NullReferenceException if called before any Awake.
        /// </summary>
        private static DirectorBase _instance;
        /// <summary>
        /// Scratch vectors, recomputed from the camera on every RegisterView call.
        /// </summary>
        private static Vector3 _v3ViewPort;
        private static Vector3 _v3BottomLeft;
        private static Vector3 _v3TopRight;
        /// <summary>
        /// Zero until the first ordinal-0 view registers.
        /// </summary>
        private static float _panelWidth;
        public static readonly float CAMERA_DISTANCE_FROM_PANEL = 5.0F;
        public static readonly float VIEW_Y_POS_WITH_NAVIGATION = -0.093F;
        #endregion

        #region Properties
        /// <summary>
        /// Becomes true only after the version check passes or the copy succeeds; a failed copy
        /// leaves it false.
        /// </summary>
        public static bool IsDatabaseLoaded { get; private set; }
        
        public static string ImageThumbnailDirectory
        {
            // The constant ends in a slash, so the combined path also ends in one.
            get{return Path.Combine(Application.persistentDataPath, IMAGE_THUMBNAIL_DIRECTORY);}
        }
        public static string ImageDirectory
        {
            get{return Path.Combine(Application.persistentDataPath, IMAGE_GALLERY_DIRECTORY);}
        }
        public static string VideoDirectory
        {
            get{return Path.Combine(Application.persistentDataPath, VIDEO_DIRECTORY);}
        }
        public static string MusicDirectory
        {
            get { return Path.Combine(Application.persistentDataPath, MUSIC_DIRECTORY); }
        }
        public static float PanelWidth{get { return _panelWidth; }}
        public static INavigation Navigation
        {
            get{return _navigationController;}
        }

        // These should be set in the inheritors Awake method
        public static string ApplicationVersion { get; protected set; }
        public static string DatabaseVersion { get; protected set; }
        #endregion

        //=========================================================================//
        /// <summary>
        /// Awake
        /// </summary>
        //=========================================================================//
        public override void Awake()
        {
            // The base Awake runs before the instance and database file are set.
            base.Awake();
            _instance = this;
            
            // DatabaseFile comes from the inspector and must be set here before Start reads
            // SqliteDA.DATA_SOURCE.
            SqliteDA.SetDatabaseFile(DatabaseFile);
            // Register this instance to the atlas base
            TextureAtlasBase.Director = this;
        }
        //=========================================================================//
        /// <summary>
        /// Start
        /// </summary>
        //=========================================================================//
        public override void Start()
        {
            base.Start();

            // do not init a second time this prevents camera being added twice to the toolkit viewer
			if(_hasInit) return;
			// Set before any setup work, so later Start calls return even if this one fails part
			// way.
			_hasInit = true;

            // Requires an IRoot to be found from this transform; a null result throws on the
            // Camera access.
            IRoot root = FindInterfaceObject<IRoot>(transform, true);
            root.Camera.transform.rotation = Quaternion.Euler(0, 0, 0);

            // Auto add input manager if it is missing;
            if (transform.GetComponent<InputManager>() == null) gameObject.AddComponent<InputManager>();
            // Stores the first INavigation found in the static field for RegisterView to use
            // later.
            FindNavigationController();
            
            // Directory.CreateDirectory also creates missing parent folders, so the thumbnail
            // folder does not depend on the gallery folder existing first.
            if (!Directory.Exists(ImageDirectory)) Directory.CreateDirectory(ImageDirectory);
            if (!Directory.Exists(ImageThumbnailDirectory)) Directory.CreateDirectory(ImageThumbnailDirectory);
            if (!Directory.Exists(VideoDirectory)) Directory.CreateDirectory(VideoDirectory);
            if (!Directory.Exists(MusicDirectory)) Directory.CreateDirectory(MusicDirectory);
            // For example ApplicationVersion "2" with DatabaseVersion "1" deletes the old file and
            // copies a fresh one; equal strings, including both left unset as null, keep the
            // existing file.
            if (DatabaseVersion != ApplicationVersion)
            {
                // Check and delete previous versions before updating
                if (File.Exists(SqliteDA.DATA_SOURCE)) File.Delete(SqliteDA.DATA_SOURCE);

                StartCoroutine(COROUTINE_COPY_DATA_BASE);
            }
            else
            {
                // Set before InitApplication so overrides can rely on the database being ready.
                IsDatabaseLoaded = true;
                InitApplication();
            }            
        }
        //=========================================================================//
        /// <summary>
        /// Find Navigation Controller
        /// </summary>
        //=========================================================================//
        private static void FindNavigationController()
        {
            // Returns active objects only; the first INavigation found wins, and the order is not
            // defined.
            foreach (MonoBehaviour item in FindObjectsOfType(typeof(MonoBehaviour)))
            {
                if (item as INavigation != null)
                {
                    _navigationController = item as INavigation;
                    break;
                }
            }
        }
        //=========================================================================//
        /// <summary>
        /// This method is called when the necessary amount of time has passed for everything to be ready to be init.
        /// </summary>
        //=========================================================================//
        protected virtual void InitApplication()
        {
        }
        //=========================================================================//
        /// <summary>
        /// Copies the database into the documents folder.
        /// </summary>
        //=========================================================================//
        private IEnumerator CopyDatabase()
        {
            // The copy source is always the bundled file in streaming assets; the destination is
            // SqliteDA.DATA_SOURCE.
            string databaseFile = Path.Combine(Application.streamingAssetsPath, SqliteDA.DATABASE_FILE);

            if (databaseFile.Contains(MOBILE_PATH))
            {
                WWW request = new WWW(databaseFile);
                // Suspends the coroutine until the download finishes.
                yield return request;
                // On a failed request the error is logged and InitApplication is never called, as
                // on a failed copy below.
                if (!string.IsNullOrEmpty(request.error))
                {
                    LogError(request.error);
                    yield break;
                }
                // WriteAllBytes replaces any existing file at the destination.
                File.WriteAllBytes(SqliteDA.DATA_SOURCE, request.bytes);
                IsDatabaseLoaded = true;
                InitApplication();
            }
            else
            {
                try
                {
                    // A missing source or existing destination throws; the catch logs it,
                    // IsDatabaseLoaded stays false and InitApplication never runs.
                    File.Copy(databaseFile, SqliteDA.DATA_SOURCE);
                    IsDatabaseLoaded = true;
                    InitApplication();
                }
                catch (Exception e)
                {
                    LogError(e.Message);
                }
            }
        }
        //=========================================================================//
        /// <summary>
        /// Static version allows controllers to register without GameObject.FindWithTag.
        /// </summary>
        //=========================================================================//
        public static void RegisterController(IView panel)
        {
            // Forwards to the virtual instance method so derived directors can change the layout.
            _instance.RegisterView(panel);
        }
        //=========================================================================//
        /// <summary>
        ///  Start to load the uvFile, can be overridden in your dervived class
        /// </summary>
        //=========================================================================//
        public virtual List<ITextureUVMapItem> LoadUVFile(List<ITextureUVMapItem> list)
        {
            // The default supplies no UV map items; derived classes override this.
            return null;
        }
        
        
        //=========================================================================//
        /// <summary>
        /// Registers the controller and resizes.
        /// </summary>
        //=========================================================================//
        protected virtual void RegisterView(IView view)
        {            
            // Retries the search lazily; without a navigation controller the view is left
            // completely untouched.
            if (_navigationController == null) FindNavigationController();
            if (_navigationController == null) return;
            // Views with no UIBaseObj or no background transform are also skipped silently.
            UIBaseObj controllerScript = view.Transform.GetComponent<UIBaseObj>();
            if (controllerScript == null) return;
            GameObject background = controllerScript.BackgroundTransform != null ? controllerScript.BackgroundTransform.gameObject : null;
            if(background == null) return;

            List<Transform> children = new List<Transform>();
            List<Vector3> childPos = new List<Vector3>();

            // Need to removing this as it can add it as a child
            background.transform.parent = null;

            // Looks for any navigation controller script to see if the view has a navigation bar.
            INavigation navigation = null;
            // A view that itself carries an INavigation component is treated as the navigation bar
            // and laid out differently.
            foreach (MonoBehaviour item in view.Transform.gameObject.GetComponents<MonoBehaviour>())
            {
                INavigation navi = item as INavigation;
                if (navi != null)
                {
                    navigation = navi;
                    break;
                }
            }

            // The count is taken first and GetChild(0) used each time because detaching removes
            // the first child; with 3 children the loop detaches index 0 three times.
            int viewChildCount = view.Transform.childCount;  
            for (int i = 0; i < viewChildCount; i++)
            {
                Transform t = view.Transform.GetChild(0);
                children.Add(t);
                childPos.Add(t.localPosition);
                // Local positions are saved above so each child can be restored relative to the
                // rescaled view.
                t.parent = null;
            }
            
            Vector3 localScale = Vector3.zero;
            Vector3 newPosition = Vector3.zero;

            IRoot root = FindInterfaceObject<IRoot>(transform, true);
            // Viewport corners (0,0) and (1,1) at the panel distance give the world-space
            // bottom-left and top-right of the visible area at that depth.
            _v3ViewPort = new Vector3(0, 0, CAMERA_DISTANCE_FROM_PANEL);
            _v3BottomLeft = root.Camera.ViewportToWorldPoint(_v3ViewPort);
            _v3ViewPort.Set(1, 1, CAMERA_DISTANCE_FROM_PANEL);
            _v3TopRight = root.Camera.ViewportToWorldPoint(_v3ViewPort);

            if (navigation == null)
            {
                // X scale comes from the visible height divided by VIEW_SCALE minus an offset that
                // depends on whether navigation is shown; Z comes from the visible width; Y is
                // fixed.
                localScale = new Vector3(Mathf.Abs((_v3TopRight.y - _v3BottomLeft.y) / VIEW_SCALE) - (view.ShouldShowNavigation ? VIEW_X_SCALE_WITH_NAVIGATION_OFFSET : VIEW_X_SCALE_WITH_OUT_NAVIGATION_OFFSET), VIEW_Y_SCALE, Mathf.Abs(_v3TopRight.x - _v3BottomLeft.x) / VIEW_SCALE);
                // Only the ordinal-0 view is placed at the panel distance; every other view is
                // given z -1.
                newPosition = new Vector3(0, view.ShouldShowNavigation ? VIEW_Y_POS_WITH_NAVIGATION : VIEW_Y_POS_WITHOUT_NAVIGATION, view.Ordinal == 0 ? CAMERA_DISTANCE_FROM_PANEL : -1);
            }
            else
            {
                // The navigation bar gets a fixed position and X scale; only its Z scale follows
                // the visible width.
                newPosition = new Vector3(0, NAVIGATION_Y_POS, NAVIGATION_DISTANCE_FROM_CAMERA);
                localScale = new Vector3(NAVIGATION_X_SCALE, VIEW_Y_SCALE, Mathf.Abs(_v3TopRight.x - _v3BottomLeft.x) / VIEW_SCALE);
            }

            // The old Z scale is kept so ratio can rescale colliders and labels; going from 1 to
            // 2.5 gives a ratio of 2.5.
            float scaleZ = view.Transform.localScale.z;
            view.Transform.localPosition = newPosition;
            background.transform.localScale = localScale;
            view.Transform.localScale = localScale;
            // The background is reattached only after the view is scaled, then lifted slightly
            // above the view plane.
            background.transform.parent = view.Transform;
            background.transform.localPosition = new Vector3(0, .01F, 0);
            float ratio = view.Transform.localScale.z / scaleZ;

            for (int i = 0; i < children.Count; i++)
            {
                Transform subChild = children[i];
                // Labels keep their background scale and are only rescaled uniformly by ratio.
                bool isLabel = FindInterfaceObject<ILabel>(subChild, false) != null;
                // Restoring the saved local position keeps the child at its original offset inside
                // the new view scale.
                subChild.parent = view.Transform;
                subChild.localPosition = childPos[i];


                List<Transform> subSubChilds = new List<Transform>();
                List<Transform> subChildParents = new List<Transform>();
                List<Vector3> subSubChildPos = new List<Vector3>();
                // The result includes subChild itself, which is skipped; every other descendant is
                // detached with its parent recorded so scaling subChild does not distort them.
                foreach (Transform subSubChild in subChild.GetComponentsInChildren<Transform>())
                {
                    if (subSubChild == subChild)
                    {
                        continue;
                    }
                    subSubChilds.Add(subSubChild);
                    subChildParents.Add(subSubChild.parent);
                    subSubChildPos.Add(subSubChild.localPosition);
                    subSubChild.parent = null;
                }
                
                //update colliders
                if(subChild.collider != null)
                {
                    BoxCollider collider = subChild.collider as BoxCollider;
                    // Only the collider depth is stretched by the view's Z ratio.
                    if (collider != null) collider.size = new Vector3(collider.size.x, collider.size.y, collider.size.z * ratio);
                }

                if (!isLabel)
                {
                    // Do various tasks here based on the options the controller object has.
                    IElement element = FindInterfaceObject<IElement>(subChild, false);

                    if (element != null)
                    {
                        // Layout options are applied before the X/Z swap below.
                        UpdateWithElementOptions(subChild, element.LayoutOptions);

                        if (element.FixRotationAndScale)
                        {
                            // Swap the X and Z scale unless the element is a dialog, then reset the rotation
                            if(FindInterfaceObject<IDialog>(subChild, false) == null)
                            {
                                // X and Z are swapped for every element that is not a dialog;
                                // dialogs keep their scale but still get the rotation reset.
                                subChild.localScale = new Vector3(subChild.localScale.z, subChild.localScale.y, subChild.localScale.x);
                            }
                            if (subChild.localRotation.eulerAngles != Vector3.zero) subChild.localRotation = Quaternion.Euler(Vector3.zero);
                        }
                    }
                }
                else // Else its a label only resize the scale of the label not the background.
                {
					// For example ratio 2.5 turns a label scale of (1,1,1) into (2.5,2.5,2.5).
					subChild.localScale = new Vector3(subChild.localScale.x * ratio, subChild.localScale.y * ratio, subChild.localScale.z * ratio);
                }
                
                for (int j = 0; j < subSubChilds.Count; j++)
                {
                    // Parent and position all of the transforms back where they were in the heirarchy
                    Transform subSubChild = subSubChilds[j];
                    bool subSubChildIsLabel = FindInterfaceObject<ILabel>(subSubChild, false) != null;
                    IElement subElement = FindInterfaceObject<IElement>(subSubChild, false);
                    // Each descendant returns to its own recorded parent, not to subChild.
                    subSubChild.parent = subChildParents[j];
                    subSubChild.localPosition = subSubChildPos[j];

                    // Only do the flipping for items that are not labels
                    if (subElement != null)
                    {
                        if (subElement.FixRotationAndScale)
                        {
                            if (!subSubChildIsLabel)
                            {
                                // Fixes any background in the chain of elements.
                                if (subSubChild.name == TRANSFORM_BACKGROUND) subSubChild.localScale = new Vector3(subSubChild.localScale.x * ratio, subSubChild.localScale.y, subSubChild.localScale.z);

                                // Non-group elements always get a rotation reset; groups only when
                                // they are rotated.
                                bool requiresRotationReset = FindInterfaceObject<IGroup>(subSubChild, false) == null || subSubChild.localRotation.eulerAngles != Vector3.zero;
                                IGroup groupParent = FindInterfaceObject<IGroup>(subSubChild, true);
                                bool appliesScaleReset = FindInterfaceObject<IDialog>(subSubChild, false) == null;
                                // A group's own background transform keeps its scale rather than
                                // having X and Z swapped.
                                if (groupParent != null) appliesScaleReset = appliesScaleReset && groupParent.BackgroundTransform != subSubChild;
                                if (appliesScaleReset)
                                {
                                    subSubChild.localScale = new Vector3(subSubChild.localScale.z, subSubChild.localScale.y, subSubChild.localScale.x);
                                }

                                if (requiresRotationReset) subSubChild.localRotation = Quaternion.Euler(Vector3.zero);
                            }
                            else // Else the element is a label.
                            {
								subSubChild.localScale = new Vector3(subSubChild.localScale.x*ratio, subSubChild.localScale.y * ratio, subSubChild.localScale.z * ratio);
                            }
                        }
                        // Do the layout options for each subsubsubchild as well
                        UpdateWithElementOptions(subSubChild, subElement.LayoutOptions);
                    }
                }
            }

            // Need to deal with panel dimensions.
            if (!_hasShownFirstView && view.Ordinal == 0)
            {
                _hasShownFirstView = true;
                // Twice the X size of the controller's renderer bounds; that object must have a
                // renderer.
                _panelWidth = controllerScript.transform.renderer.bounds.size.x * 2;
                _navigationController.GoToView(view, true, null, false);
				view.OnViewLoading();
            }
        }
        //=========================================================================//
        /// <summary>
        /// Updates the sub child's scale base on their element options.
        /// </summary>
        //=========================================================================//
        private void UpdateWithElementOptions(Transform subChild, LayoutOptions elementOptions)
        {
            // A null transform leaves everything unchanged.
            if (subChild == null) return;
            // Each stretch option sets that local scale axis to 1, X for horizontal and Z for
            // vertical; the merged options set both.
            switch (elementOptions)
            {
                case LayoutOptions.STRETCH_HORIZONTALLY:
                    subChild.localScale = new Vector3(1, subChild.localScale.y, subChild.localScale.z);
                    break;
                case LayoutOptions.STRETCH_VERTICALLY:
                    subChild.localScale = new Vector3(subChild.localScale.x, subChild.localScale.y, 1);
                    break;
                case LayoutOptions.STRETCH_MERGED:
                    subChild.localScale = new Vector3(1, subChild.localScale.y, 1);
                    break;
                case LayoutOptions.CENTER_STRECH_MERGED:
                    // Besides stretching, this option also zeros the X and Z position, centring
                    // the element in its parent.
                    subChild.localPosition = new Vector3(0, subChild.localPosition.y, 0);
                    subChild.localScale = new Vector3(1, subChild.localScale.y, 1);
                    break;
                // Any other option value leaves the transform as it is.
                default: break;
            }
        }
    }
}
