/*
 * Binds three settings toggle buttons to a SettingsViewModel. On each view load, OnViewLoading
 * takes the view's model and sets each toggle from that model's stored value. The click handlers
 * wired in Start write a toggle's state back through the matching setter. Both directions use the
 * model held in _viewModel.
 */
using BelveRo.ViewModels;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;

namespace Assets.Code
{
    /// <summary>
    /// Settings Main controller
    /// </summary>
    public class SettingsController : UIViewBase
    {
        #region constants
        /// <summary>
        /// These keys must match toggle buttons on this view, because both Start and OnViewLoading
        /// look the buttons up by them.
        /// </summary>
        private const string TOGGLEBUTTON_HELPFUL_HINTS = "btnHelpfulHints";
        private const string TOGGLEBUTTON_MAIN_MENU = "btnMainMenu";
        private const string TOGGLEBUTTON_WELCOME_SCREEN = "btnWelcomeScreen";
        #endregion
        #region fields
        /// <summary>
        /// This is replaced on every view load, so click handlers act on the model of the most
        /// recently loaded view.
        /// </summary>
        private SettingsViewModel _viewModel;
        #endregion
        #region methods
        public override void Start()
        {
            base.Start();

            // set onclick events
            base.ToggleButton[TOGGLEBUTTON_HELPFUL_HINTS].OnClick = () => 
            {
                // The toggle's Toggled value is read when the click happens and passed on
                // directly; no local copy is kept.
                _viewModel.SetShowHints(base.ToggleButton[TOGGLEBUTTON_HELPFUL_HINTS].Toggled);
            };
            base.ToggleButton[TOGGLEBUTTON_MAIN_MENU].OnClick = () => 
            {
                _viewModel.SetShowMenuOnStart(base.ToggleButton[TOGGLEBUTTON_MAIN_MENU].Toggled);
            };
            base.ToggleButton[TOGGLEBUTTON_WELCOME_SCREEN].OnClick = () => 
            {
                _viewModel.SetWelcomeScreen(base.ToggleButton[TOGGLEBUTTON_WELCOME_SCREEN].Toggled);
            };
        }
        public override void OnViewLoading()
        {
            base.OnViewLoading();

            // The model must be a SettingsViewModel; toggles are filled from stored settings each
            // time the view loads.
            _viewModel = Model as SettingsViewModel;
            base.ToggleButton[TOGGLEBUTTON_HELPFUL_HINTS].Toggled = _viewModel.GetShowHints();
            base.ToggleButton[TOGGLEBUTTON_MAIN_MENU].Toggled = _viewModel.GetShowMenuOnStart();
            base.ToggleButton[TOGGLEBUTTON_WELCOME_SCREEN].Toggled = _viewModel.GetWelcomeScreen();
        }
        #endregion
    }
}
