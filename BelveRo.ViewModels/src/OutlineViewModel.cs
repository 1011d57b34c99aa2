/*
 * Holds state for the floor outline screen: its title, a navigation message shown with its icon, a
 * texture buffer, and whether earlier outlines should be deleted. ShouldShowHints reads the
 * settings store on every access rather than caching the value.
 */
using BelveRo.DataAccess;
using UnityEngine;

namespace BelveRo.ViewModels
{
    public class OutlineViewModel : ViewModelBase
    {
        /// <summary>
        /// The leading spaces are part of the message text that is shown.
        /// </summary>
        private const string NAVIGATION_MESSAGE = "        Outline Floor";
        private const string VIEW_TITLE = "Outline Floor Area";

        public Texture2D TextureBuffer;

        private SettingsDA _settingsDA;

        public OutlineViewModel()
        {
            this._settingsDA = new SettingsDA();
            ViewTitle = VIEW_TITLE;
            ShowNavigationInfo = true;
            NavigationMessage = NAVIGATION_MESSAGE;
            ShowNavigationIcon = true;
            SetupStepOne();
        }

        public bool ShouldShowHints
        {
            get
            {
                return this._settingsDA.GetShowHints();
            }
        }

        public bool DeletePreviousOutlines { get; set; }

        public void SetupStepOne()
        {

        }
    }
}
