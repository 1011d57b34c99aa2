/*
 * Customizes the framework's UINavigation for this app. Start binds fields to named scene buttons,
 * labels and panes, and attaches the menu, back and info-area handlers. Back presses go through
 * PreviousView. On the camera view, back opens the exit dialog. In the in-app web view, back steps
 * through the page history before leaving the view. After each navigation, OnFinishedNavigating
 * sets menu and back button visibility from the current view's name and copies header info from
 * the view's ViewModelBase.
 */
using System;
using BelveRo.ViewModels;
using LandeRa.Unity.Application.UI;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Core.NativeAPI;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using UnityEngine;

namespace Assets.Code
{
    public class BelveRoNavigation : UINavigation
    {
        #region constants
        /// <summary>
        /// These are names of scene objects and views. They must match the transform names exactly,
        /// because lookups and GetCurrentViewName comparisons are plain string equality.
        /// </summary>
        private const string DIALOG_EXIT_APPLICATION = "DialogExit";
        private const string DIALOG_MAIN_MENU = "DialogMainMenu";
        private const string PANE_MESSAGE = "Message";
        private const string TEXT_MESSAGE = "Text";
        private const string PANE_ICON = "Icon";
        private const string BUTTON_ANDROID_MENU = "btnAndroidMenu";
        private const string VIEW_SPLASH = "viewSplash";
        private const string VIEW_WEB = "ViewWeb";
        private const string VIEW_MOVIE_PLAYER = "ViewMovie";
        private const string VIEW_WELCOME = "ViewWelcome";
        private const string VIEW_CAMERA = "ViewCamera";
        private const string BUTTON_INFO_AREA = "btnInfoArea";
        private const string TEXTURE_BACKGROUND = "BackgroundImage";
        #endregion
        #region fields
        private UIButtonBase _messageBox;
        private UILabelBase _messageText;
        private UIPaneBase _navIcon;
        private UIButtonBase _btnBack;
        private UIButtonBase _btnMenu;
        /// <summary>
        /// This is the child named BackgroundImage under the back button. OnFinishedNavigating
        /// switches its renderer off on the welcome view.
        /// </summary>
        private Transform _btnBackBackgroundTexture;
        /// <summary>
        /// This public field is called on every completed navigation, so it has to be assigned
        /// before the first view finishes loading. Otherwise OnFinishedNavigating throws a
        /// NullReferenceException.
        /// </summary>
        public GoogleAnalyticsV3 googleAnalytics;
        #endregion
        #region properties
        /// <summary>
        /// Gets or Sets IsNavigationIconVisible
        /// </summary>
        public bool IsNavigationIconVisible
        {
            get
            {
                // The backing fields are filled only in Start. Before then these three properties
                // read as false or empty, and their setters are ignored.
                return _navIcon != null ? _navIcon.Visible : false;
            }
            set
            {
                if (_navIcon != null)
                    _navIcon.Visible = value;
            }
        }
        /// <summary>
        /// Gets or Sets NavigationInfoMessage
        /// </summary>
        public string NavigationInfoMessage
        {
            get
            {
                return _messageText != null ? _messageText.Text : string.Empty;
            }
            set
            {
                if (_messageText != null)
                    _messageText.Text = value;
            }
        }
        /// <summary>
        /// Gets or Sets IsNavigationInfoVisible
        /// </summary>
        public bool IsNavigationInfoVisible
        {
            get
            {
                return _messageBox != null ? _messageBox.Visible : false;
            }
            set
            {
                if (_messageBox != null)
                    _messageBox.Visible = value;
            }
        }
        /// <summary>
        /// Gets or Sets InfoAreaClickAction
        /// </summary>
        public Action InfoAreaClickAction { get; set; }
        #endregion
        #region methods
        public override void Start()
        {
            base.Start();

            // Setup fields to match the objects in the game scene for ease of communication
            this._messageBox = base.Button[BelveRoNavigation.PANE_MESSAGE];
            this._messageText = base.Label[BelveRoNavigation.TEXT_MESSAGE];
            this._navIcon = base.Pane[BelveRoNavigation.PANE_ICON];
            this._btnBack = base.Button[UINavigation.BUTTON_BACK];
            // Find looks for a direct child by name under the back button.
            _btnBackBackgroundTexture = _btnBack.transform.Find(BelveRoNavigation.TEXTURE_BACKGROUND);
            _btnMenu = base.Button[BelveRoNavigation.BUTTON_ANDROID_MENU];
            
            // Setup the menu click event
            this._btnMenu.OnClick += () =>
            {
                // The menu button works as a toggle. Pressed while the main menu is showing, it
                // steps back. Otherwise it opens the main menu over the current view and passes
                // the current view's model along.
                string currentView = GetCurrentViewName();
                if (currentView == BelveRoNavigation.DIALOG_MAIN_MENU)
                {
                    BelveRoDirector.Navigation.PreviousView(null);
                }
                else
                {
                    // go to the main menu
                    BelveRoDirector.Navigation.GoToView(BelveRoNavigation.DIALOG_MAIN_MENU, true, BelveRoDirector.Navigation.CurrentView.Model);
                }
            };

            // Setup the navigation back event, replacing UINavigation's so one press steps back once
            this._btnBack.OnClick = () =>
            {
                BelveRoDirector.Navigation.PreviousView(null);
            };

            // Setup the info area click event
            this.Button[BelveRoNavigation.BUTTON_INFO_AREA].OnClick += () =>
            {
                // The property is read at click time, so an action set or replaced after Start is
                // still used. A null action makes the click do nothing.
                if (InfoAreaClickAction != null)
                    InfoAreaClickAction();
            };
        }
        
        /// <summary>
        /// The back button comes here. So does the menu button when pressed on the main menu.
        /// </summary>
        public override void PreviousView(Action onComplete)
        {            
            // Back from the camera view does not navigate. It opens the exit dialog over the view
            // and returns without calling base, so onComplete is not invoked on this path.
            string current = GetCurrentViewName();
            if (current == BelveRoNavigation.VIEW_CAMERA)
            {
                ExitApplication();
                return;
            }
            else if (current == BelveRoNavigation.VIEW_WEB)
            {
                // The native web view is first asked whether it can go back, and then the answer
                // is read. If it can, the press moves back one web page and the app view stays
                // where it is.
                var native = new Native();
                native.InAppWebViewCanGoBack();

                if (native.InAppWebViewCanGoBackValue())
                {
                    //call to go back to previous web view
                    native.InAppWebViewGoBack();
                    return;
                }
                else
                {
                    //hide web view since there are no previous web pages....and go 1 back in navigation
                    native.CloseInAppWebView();
                }
            }

            // This is reached for every view except the camera view and a web view that still has
            // page history.
            base.PreviousView(onComplete);
        }
        /// <summary>
        /// Opens the Exit dialog over the current view, with its model.
        /// </summary>
        public void ExitApplication()
        {
            GoToView(BelveRoNavigation.DIALOG_EXIT_APPLICATION, true, CurrentView.Model);
        }
        protected override string GetViewTitle(IView view)
        {
            // The view model's ViewTitle is used when the model is a ViewModelBase with a
            // non-empty title. Otherwise the framework's title is used.
            var viewmodel = view.Model as ViewModelBase;

            if (viewmodel != null && string.IsNullOrEmpty(viewmodel.ViewTitle) == false)
                return viewmodel.ViewTitle;

            return base.GetViewTitle(view);
        }
        protected override void OnFinishedNavigating(IView view)
        {
            base.OnFinishedNavigating(view);

            // Logs the view's string form with a fixed prefix.
            googleAnalytics.LogScreen("Loading Complete - " + view);

            var viewmodel = view.Model as ViewModelBase;

            // reset back visibility and enabled/disabled when changing views
            if (BelveRoDirector.Navigation != null && _btnMenu != null && _btnBack != null)
            {
                // Button state per view. The welcome view disables the back button's collider and
                // background image but leaves both buttons' visibility as it was. Camera and main
                // menu show only the menu button. Splash hides both buttons. Every other view
                // shows only the back button. The enclosing check skips all of this until Start
                // has bound the buttons.
                string currentView = GetCurrentViewName();
                if (currentView == BelveRoNavigation.VIEW_WELCOME)
                {
                    this._btnBack.collider.enabled = false;
                    this._btnBackBackgroundTexture.renderer.enabled = false;
                }
                else if (currentView == BelveRoNavigation.VIEW_CAMERA ||
                    currentView == BelveRoNavigation.DIALOG_MAIN_MENU)
                {
                    this._btnMenu.Visible = true;
                    this._btnBack.Visible = false;
                    this._btnMenu.collider.enabled = true;
                    this._btnBack.collider.enabled = false;
                }
                else if (currentView != BelveRoNavigation.VIEW_SPLASH)
                {
                    this._btnMenu.Visible = false;
                    this._btnBack.Visible = true;
                    this._btnMenu.collider.enabled = false;
                    this._btnBack.collider.enabled = true;
                }
                else
                {
                    this._btnMenu.Visible = false;
                    this._btnBack.Visible = false;
                    this._btnMenu.collider.enabled = false;
                    this._btnBack.collider.enabled = false;
                }
            }

            // Header info follows the view model on each navigation. Without a ViewModelBase, the
            // header is cleared so the previous view's message does not stay on screen.
            if (viewmodel == null)
            {
                // Always clear nav since there is no VM
                IsNavigationInfoVisible = false;
                IsNavigationIconVisible = false;
                NavigationInfoMessage = string.Empty;
            }
            else
            {
                IsNavigationInfoVisible = viewmodel.ShowNavigationInfo;
                NavigationInfoMessage = viewmodel.NavigationMessage;
                IsNavigationIconVisible = viewmodel.ShowNavigationIcon;
            }
        }
        public string GetCurrentViewName()
        {
            // Only the part of the transform name before the first space is returned. For example,
            // "ViewWeb (Clone)" gives "ViewWeb". A name without a space is returned unchanged.
            string currentView = BelveRoDirector.Navigation.CurrentView.ViewTransformName;

            int spaceIndex = BelveRoDirector.Navigation.CurrentView.ViewTransformName.IndexOf(' ');
            if (spaceIndex > -1)
            {
                currentView = BelveRoDirector.Navigation.CurrentView.ViewTransformName.Substring(0, spaceIndex).Trim();
            }

            return currentView;
        }
        #endregion
    }
}
