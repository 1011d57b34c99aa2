/*
 * Exposes three stored settings as get and set pairs: hints, menu on start and the welcome screen.
 * Each pair passes straight through to one SettingsDA created in the constructor. Nothing is
 * cached, so each getter reads the store's current value.
 */
using BelveRo.DataAccess;

namespace BelveRo.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        private const string VIEW_TITLE = "Settings";

        private SettingsDA _settingsDA;

        public SettingsViewModel()
        {
            ViewTitle = VIEW_TITLE;
            this._settingsDA = new SettingsDA();
        }

        public bool GetShowHints()
        {
            return this._settingsDA.GetShowHints();
        }

        public bool GetShowMenuOnStart()
        {
            return this._settingsDA.GetShowMenuOnStart();
        }

        public void SetShowMenuOnStart(bool value)
        {
            this._settingsDA.SetShowMenuOnStart(value);
        }

        public void SetShowHints(bool value)
        {
            this._settingsDA.SetShowHints(value);
        }

        /// <summary>
        /// Reads the show-welcome-screen setting, despite the shorter method name.
        /// </summary>
        public bool GetWelcomeScreen()
        {
            return this._settingsDA.GetShowWelcomeScreen();
        }

        public void SetWelcomeScreen(bool value)
        {
            this._settingsDA.SetShowWelcomeScreen(value);
        }
        
    }
}
