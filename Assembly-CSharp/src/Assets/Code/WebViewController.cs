/*
 * Opens a native in-app web view when this view loads, keeps it sized to its page every frame, and
 * closes it when the view loses focus. Start works out how far the view's background top edge is
 * from the top of the screen and uses that as the web view's top margin. While the web view is
 * open, the director is told not to exit the application; blur allows exit again.
 */
using BelveRo.DataAccess;
using BelveRo.ViewModels;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.NativeAPI;
using LandeRa.Unity.UIFramework.Core.Interfaces;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using Debug = UnityEngine.Debug;

namespace Assets.Code
{
    public class WebViewController : UIViewBase
    {
        private WebViewViewModelBase _viewModel;
        private int _topMargin;
        private Native _native;

        public override void Start()
        {
            base.Start();
            
            // The background's centre is taken to screen space and back, raised by half the
            // renderer's height to its top edge, and projected again. Screen y counts up from the
            // bottom, so with a screen height of 1920 and an edge at 1700 the margin is 220.
            var root = FindInterfaceObject<IRoot>(BackgroundTransform, true);
            var pos = root.Camera.WorldToScreenPoint(BackgroundTransform.position);
            
            pos = root.Camera.ScreenToWorldPoint(pos);
            pos.y = pos.y + (BackgroundTransform.renderer.bounds.size.y / 2);
            
            var screenPos = root.Camera.WorldToScreenPoint(pos);
            
            _topMargin = (int)(Screen.height - screenPos.y);
        }

        public override void OnApplicationFocus(bool focusStatus)
        {
            base.OnApplicationFocus(focusStatus);
            try
            {
                // Any exception here is swallowed; when this view is current, regaining or losing
                // focus keeps exit disabled.
                if (BelveRoDirector.Navigation.GetCurrentViewName() == ViewTransformName)
                {
                    BelveRoDirector.ShouldExitApplication = false;
                }
            }
            catch
            {
            }
        }

        public override void OnViewDidLoad()
        {
            base.OnViewDidLoad();
            _viewModel = Model as WebViewViewModelBase;
            
            BelveRoDirector.ShouldExitApplication = false;
            _native = new Native();
            // The top margin is passed as the first margin and the others are zero.
            _native.OpenInAppWebView(_viewModel.Url, _topMargin, 0, 0, 0);
        }

        public override void OnViewBlur()
        {
            base.OnViewBlur();
            // Leaving this view closes the web view, stops its resizing and allows the app to
            // exit again.
            _native.CloseInAppWebView();
            _native = null;
            BelveRoDirector.ShouldExitApplication = true;
        }

        public override void Update()
        {
            base.Update();
            // The field is cleared on blur, which stops the resizing.
            if (_native != null)
            {
                // Runs every frame while the web view is open.
                _native.InAppWebViewResizeToPageContent();
            }
        }
    }
}
