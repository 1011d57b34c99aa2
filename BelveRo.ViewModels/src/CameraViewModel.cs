/*
 * Holds the text and visibility state for a two-step photo screen. Step one asks for a tap to take
 * the picture and hides the buttons. Step two shows the choice buttons. The constructor starts in
 * step one. Both steps clear the navigation message and hide the navigation info and icon.
 * GetShowMenuOnStart reads the stored setting through the SettingsDA created in the constructor.
 */
using BelveRo.DataAccess;
using UnityEngine;

namespace BelveRo.ViewModels
{
    public class CameraViewModel : ViewModelBase
    {
        private const string STEP_ONE_MESSAGE = "Tap anywhere on the screen to take your picture.";
        private const string STEP_TWO_MESSAGE = "What would you like to do?";
        private const string STEP_ONE_NAV_MESSAGE = "Take Photo";
        private const string STEP_TWO_NAV_MESSAGE = "Your Photo is Ready!";
        private const string VIEW_TITLE = "Flooring at your Fingertips";

        private SettingsDA _settingsDA;

        public CameraViewModel()
        {
            ViewTitle = VIEW_TITLE;
            this._settingsDA = new SettingsDA();
            SetupStepOne();
        }

        public string Message { get; private set; }

        public bool IsButtonsVisible { get; private set; }

        public Texture2D TextureBuffer { get; set; }

        public bool GetShowMenuOnStart()
        {
            return this._settingsDA.GetShowMenuOnStart();
        }

        /// <summary>
        /// Clearing TextureBuffer here means a return to step one drops any earlier picture;
        /// SetupStepTwo leaves the buffer as it is.
        /// </summary>
        public void SetupStepOne()
        {
            TextureBuffer = null;
            IsButtonsVisible = false;
            Message = STEP_ONE_MESSAGE;
            NavigationMessage = string.Empty;
            ShowNavigationInfo = false;
            ShowNavigationIcon = false;
        }

        public void SetupStepTwo()
        {
            IsButtonsVisible = true;
            Message = STEP_TWO_MESSAGE;
            NavigationMessage = string.Empty;
            ShowNavigationInfo = false;
            ShowNavigationIcon = false;
        }
    }
}
