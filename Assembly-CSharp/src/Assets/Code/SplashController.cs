using System;
using BelveRo.ViewModels;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;
using BelveRo.DataAccess;

namespace Assets.Code
{
    /// <summary>
    /// Controls the behavior of the splash view
    /// </summary>
    public class SplashController : UIViewBase
    {
        #region constants
        private const string STEP_ONE = "ViewCamera";
        private const string VIEW_WELCOME = "ViewWelcome";
        private const string TRANSFORM_DOWNLOAD_MESSAGE = "DownloadMessage";
        #endregion
        #region fields
        private DateTime _startTime;
        private SplashScreenViewModel _viewModel;
        private UILabelBase _downloadMessage;
        #endregion
        #region methods
        public override void OnViewLoading()
        {
            base.OnViewLoading();

            // Record load time
            _startTime = DateTime.Now;

            // Get the label reference
            _downloadMessage = this.transform.Find(SplashController.TRANSFORM_DOWNLOAD_MESSAGE).GetComponent<UILabelBase>();
            
            // Create the ViewModel
            _viewModel = new SplashScreenViewModel();
        }

        public override void Update()
        {
            // Update runs before OnViewLoading makes the view model; disabled also means
            // navigation has already fired.
            if (_viewModel == null || Enabled == false)
                return; // not initialized yet

            base.Update();

            // Do not proceed any further until database has been loaded
            if (!DirectorBase.IsDatabaseLoaded)
                return;

            // Called every frame once the database is loaded, so the view model must cope with
            // repeated calls.
            _viewModel.CheckForTextureUpdates();

            _downloadMessage.Text = _viewModel.DownloadMessage; // update message

            // If textures have been updated or have been checked already for updating 
            if (_viewModel.HasUpdatedTextures && Enabled == true && _startTime.AddMilliseconds(_viewModel.SplashScreenTimer) < DateTime.Now)
            {
                Enabled = false; // so we dont re-fire any additional times
                
                SettingsDA settingsDA = new SettingsDA();
                // The stored welcome-screen setting picks the first view; otherwise the camera
                // opens with a fresh model.
                if (settingsDA.GetShowWelcomeScreen())
                {
                    // Go to Welcome Screen
                    BelveRoDirector.Navigation.GoToView(VIEW_WELCOME);
                }
                else
                {
                    // Go to step 1
                    BelveRoDirector.Navigation.GoToView(SplashController.STEP_ONE, true, new CameraViewModel());
                }
            }
        }
        #endregion
    }
}
