/*
 * Drives a two-step photo screen. Step one shows the view model's prompt and hides the
 * captured-image overlay. Pressing the take-picture button plays a shutter sound and starts a
 * coroutine; once the frame has rendered, it copies a screen region into a new texture stored on
 * the CameraViewModel. The coroutine shows that texture on a child quad of the button and switches
 * to step two, where the view model decides whether Redo and Continue are visible. Redo goes back
 * to step one, and Continue passes the texture to the outline view. A static reference to the
 * camera's QCAR behaviour lets other code switch it on or off.
 */
namespace Assets.Code
{
    #region Namespaces
    using System.Collections;
    using BelveRo.ViewModels;
    using UnityEngine;
    using LandeRa.Unity.UIFramework.Core.Base;
    using LandeRa.Unity.UIFramework.UI;
    using LandeRa.Unity.UIFramework.UI.Interfaces;
    #endregion

    public class CameraController : UIViewBase
    {
        #region Private Consts
        private const string DIALOG_MAIN_MENU = "DialogMainMenu";
        private const string VIEW_OUTLINE = "ViewOutline";
        private const string TEXTURE_BUFFER_MESH_OBJ = "TextureBufferMesh";
        private const string BUTTON_REDO = "btnRedo";
        private const string BUTTON_CONTINUE = "btnContinue";
        private const string BUTTON_TAKE_PICTURE = "btnTakePicture";
        private const string LABEL_MESSAGE = "Message";
        private const string COROUTINE_TAKE_SCREENSHOT = "TakeScreenshot";
        private const string TAKEN_PICTURE_BUFFER = "TakenPictureBuffer";
        private const string TRANSFORM_BOTTOM_BAR = "BottomBar";
        private const string TRANSFORM_FLOORING_OBJECT = "FlooringObject";
        private const string AUDIO_CAMERA = "camera";
        #endregion

        #region Private Vars
        private CameraViewModel _viewModel;
        private UIButtonBase _btnRedo;
        private UIButtonBase _btnContinue;
        private UIButtonBase _btnTakePicture;
        private UILabelBase _lblMessage;
        private Transform _takenPictureImage;
        /// <summary>
        /// Static so ToggleQCARBehaviour can be called without an instance; it stays null until
        /// Start runs, and a later Start overwrites it.
        /// </summary>
        private static QCARAbstractBehaviour _qcarBehaviour;
        #endregion

        #region Public Methods
        public static void ToggleQCARBehaviour(bool toggle)
        {
            // Does nothing before Start has stored the behaviour, or when the behaviour is already
            // in the requested state, so repeated calls don't re-apply the focus mode.
            if (_qcarBehaviour != null
                && _qcarBehaviour.enabled != toggle)
            {
                if(toggle)
                {
                    // Continuous autofocus is requested only when switching on, before the
                    // behaviour is enabled.
                    CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
                }
                _qcarBehaviour.enabled = toggle;
            }
        }
        #endregion

        #region Override Methods
        public override void Start()
        {
            base.Start();

            _btnRedo = Button[BUTTON_REDO];
            _btnContinue = Button[BUTTON_CONTINUE];
            _lblMessage = Label[LABEL_MESSAGE];
            _btnTakePicture = Button[BUTTON_TAKE_PICTURE];
            // If the main camera has no QCARAbstractBehaviour, the field is null and
            // ToggleQCARBehaviour does nothing.
            _qcarBehaviour = Camera.mainCamera.GetComponent<QCARAbstractBehaviour>();

            // Child quad under the take-picture button that displays the captured texture; its
            // renderer's enabled flag also marks whether a picture is currently held.
            _takenPictureImage = _btnTakePicture.transform.Find(TAKEN_PICTURE_BUFFER);

            _btnRedo.OnClick = () => { SetupStepOne(); };
            _btnContinue.OnClick = () =>
            {
                // Hands the captured texture to the outline view and asks it to discard earlier
                // outlines, so Continue depends on TakeScreenshot having filled TextureBuffer.
                BelveRoDirector.Navigation.GoToView(VIEW_OUTLINE, true, new OutlineViewModel() { TextureBuffer = _viewModel.TextureBuffer, DeletePreviousOutlines = true }, false);
            };
            _btnTakePicture.OnClick = () =>
            {
                // While a captured picture is shown, further presses are ignored; only Redo,
                // through SetupStepOne, hides it and allows a new shot.
                if (_takenPictureImage.renderer.enabled)
                {
                    return;
                }
                AudioManager.Play(AUDIO_CAMERA);
                // The coroutine is started by name, so this string must match the coroutine
                // method's name exactly.
                StartCoroutine(COROUTINE_TAKE_SCREENSHOT);
            };
        }
        public override void OnViewLoading()
        {
            base.OnViewLoading();

            // Model is cast with as, so a model of another type leaves _viewModel null and the
            // SetupStepOne call below throws.
            _viewModel = Model as CameraViewModel;

            // SetupStepOne also uses the button and label fields set in Start, so it relies on
            // Start having run before the view loads.
            SetupStepOne();
        }
        public override void OnViewDidLoad()
        {
            base.OnViewDidLoad();

            if (_viewModel.GetShowMenuOnStart())
            {
                // Opens the main menu dialog on top and passes the current view's model through.
                BelveRoDirector.Navigation.GoToView(DIALOG_MAIN_MENU, true, BelveRoDirector.Navigation.CurrentView.Model, false);
            }

            // The focus mode is set on every load, whether or not ToggleQCARBehaviour has been
            // called.
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
        #endregion

        #region Private Methods
        private void SetupStepOne()
        {
            // The view model computes Message, NavigationMessage and IsButtonsVisible for the
            // step; the lines below only copy them onto the controls.
            _viewModel.SetupStepOne();

            _lblMessage.Text = _viewModel.Message;
            _lblMessage.Visible = true;
            _btnRedo.Visible = _viewModel.IsButtonsVisible;
            _btnContinue.Visible = _viewModel.IsButtonsVisible;
            BelveRoDirector.Navigation.NavigationInfoMessage = _viewModel.NavigationMessage;

            // Hiding the captured image makes the take-picture button respond again, since its
            // click handler checks this renderer.
            _takenPictureImage.renderer.enabled = false;
        }
        private void SetupStepTwo()
        {
            // Unlike step one, this leaves label visibility and the captured image alone;
            // TakeScreenshot has already shown the image before calling here.
            _viewModel.SetupStepTwo();

            _lblMessage.Text = _viewModel.Message;
            _btnRedo.Visible = _viewModel.IsButtonsVisible;
            BelveRoDirector.Navigation.NavigationInfoMessage = _viewModel.NavigationMessage;
            _btnContinue.Visible = _viewModel.IsButtonsVisible;
        }
        #endregion

        #region Coroutines
        IEnumerator TakeScreenshot()
        {
            // ReadPixels below reads the current render target, so waiting until the end of the
            // frame captures the fully rendered image, UI included.
            yield return new WaitForEndOfFrame();

            // Lets find items to build our screenshot viewport
            var root = FindInterfaceObject<IRoot>(transform, true);
            var viewScreenPos = root.Camera.WorldToScreenPoint(transform.position);
            var navBarScreenPos = root.Camera.WorldToScreenPoint(BelveRoDirector.Navigation.transform.position);

            // The y offset reduces to half the distance from the nav bar to the top of the screen,
            // and the size is about twice the view's screen position. Example: Screen.height 1024,
            // nav bar at y 924 and view at (384, 512) give a rect at (0, 50) that is 768 by
            // 1018.88.
            var screenShotRect = new Rect(0, Screen.height - navBarScreenPos.y - (Screen.height - navBarScreenPos.y)/2, viewScreenPos.x *2, viewScreenPos.y * 1.99f);

            // Now lets create a texture
            _viewModel.TextureBuffer = new Texture2D(Mathf.CeilToInt(screenShotRect.width), 
                                                     Mathf.CeilToInt(screenShotRect.height), 
                                                     TextureFormat.RGB24, 
                                                     false);
            _viewModel.TextureBuffer.ReadPixels(screenShotRect, 0, 0);
            // Apply uploads the read pixels to the GPU so the quad can display them.
            _viewModel.TextureBuffer.Apply();

            _takenPictureImage.renderer.material.mainTexture = _viewModel.TextureBuffer;
            _takenPictureImage.renderer.enabled = true;
            _btnTakePicture.transform.localScale = Vector3.one;
            // Step two is entered only after the texture exists and is shown, so its Continue
            // button has something to pass on.
            SetupStepTwo();
        }
        #endregion
    }
}
