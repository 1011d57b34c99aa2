/*
 * Main menu dialog with a scrollable list of toggle buttons. Each menu entry clears the other
 * toggles in its container, closes the menu through PreviousView and, in that callback, opens its
 * target view with a new view model. Camera only closes the menu; tutorial opens the movie view.
 * Every load clears all toggles under the scroll area, and releasing a click on the dialog itself
 * closes it. DoAnimation slides the translation group until its left edge passes the dialog's left
 * edge.
 */
namespace Assets.Code
{
    #region Namespaces
    using BelveRo.ViewModels;
    using UnityEngine;
    using LandeRa.Unity.Application.UI;
    using LandeRa.Unity.UIFramework.Core.Base;
    using LandeRa.Unity.UIFramework.UI;
    using LandeRa.Unity.UIFramework.UI.Interfaces;
    #endregion

    public class MainMenuDialogController : UIDialog, IClickable
    {
        #region Private Consts
        private const string BUTTON_IHS = "btnIHS";
        private const string BUTTON_ABOUT = "btnAbout";
        private const string BUTTON_BLOG = "btnBlog";
        private const string BUTTON_HELP = "btnHelp";
        private const string BUTTON_LOCATOR = "btnLocator";
        private const string BUTTON_SETTINGS = "btnSettings";
        private const string BUTTON_CAMERA = "btnCamera";
        private const string BUTTON_TUTORIAL = "btnTutorial";
        private const string TRANSFORM_SCROLLAREA = "ScrollArea";
        private const string TRANSFORM_SCROLLER = "Scroller";
        private const string VIEW_CAMERA = "ViewCamera";
        private const string VIEW_SETTINGS = "viewSettings";
        private const string VIEW_WEB = "ViewWeb";
        private const string VIEW_MOVIE = "ViewMovie";
        private const string DIALOG_ABOUT = "DialogAbout";
        /// <summary>
        /// Multiplied by Time.deltaTime in DoAnimation: at 60 fps, 6 × 0.0167 ≈ 0.1, so about a
        /// tenth of the remaining offset is covered each frame.
        /// </summary>
        private const float LERP_SPEED = 6f;
        #endregion

        #region Private Vars
        private UIToggleButtonBase _btnIHS;
        private UIToggleButtonBase _btnAbout;
        private UIToggleButtonBase _btnBlog;
        private UIToggleButtonBase _btnHelp;
        private UIToggleButtonBase _btnLocator;
        private UIToggleButtonBase _btnSettings;
        /// <summary>
        /// Container whose toggle buttons are cleared when UnToggleAllChildrenToggleButtons gets no
        /// button.
        /// </summary>
        private Transform _scrollArea;
        #endregion

        #region Override Methods
        public override void Start()
        {
            base.Start();

            // Scroller must be a direct child, with ScrollArea a direct child of it; otherwise
            // Find returns null, and clearing with no button argument would then throw.
            _scrollArea = transform.Find(TRANSFORM_SCROLLER).Find(TRANSFORM_SCROLLAREA);

            _btnIHS = ToggleButton[BUTTON_IHS];
            // The pressed button is left out of the reset so it keeps its toggled state, and the
            // target view opens only after the menu has closed.
            _btnIHS.OnClick += () => { UnToggleAllChildrenToggleButtons(_btnIHS); BelveRoDirector.Navigation.PreviousView(() => { BelveRoDirector.Navigation.GoToView(VIEW_WEB, true, new InHomeShoppingViewModel(), false); }); };

            _btnAbout = ToggleButton[BUTTON_ABOUT];
            _btnAbout.OnClick += () => { UnToggleAllChildrenToggleButtons(_btnAbout); BelveRoDirector.Navigation.PreviousView(() => { BelveRoDirector.Navigation.GoToView(DIALOG_ABOUT, true, new AboutViewModel(), false); }); };

            _btnBlog = ToggleButton[BUTTON_BLOG];
            _btnBlog.OnClick += () => { UnToggleAllChildrenToggleButtons(_btnBlog); BelveRoDirector.Navigation.PreviousView(() => { BelveRoDirector.Navigation.GoToView(VIEW_WEB, true, new BlogViewModel(), false); }); };

            _btnHelp = ToggleButton[BUTTON_HELP];
            _btnHelp.OnClick += () => { UnToggleAllChildrenToggleButtons(_btnHelp); BelveRoDirector.Navigation.PreviousView(() => { BelveRoDirector.Navigation.GoToView(VIEW_WEB, true, new HelpViewModel(), false); });  };

            _btnLocator = ToggleButton[BUTTON_LOCATOR];
            _btnLocator.OnClick += () => { UnToggleAllChildrenToggleButtons(_btnLocator); BelveRoDirector.Navigation.PreviousView(() => { BelveRoDirector.Navigation.GoToView(VIEW_WEB, true, new LocatorViewModel(), false); }); };

            _btnSettings = ToggleButton[BUTTON_SETTINGS];
            _btnSettings.OnClick += () => { UnToggleAllChildrenToggleButtons(_btnSettings); BelveRoDirector.Navigation.PreviousView(() => { BelveRoDirector.Navigation.GoToView(VIEW_SETTINGS, true, new SettingsViewModel(), false); }); };

            // Camera only closes the menu, returning to the view underneath.
            ToggleButton[BUTTON_CAMERA].OnClick += () =>
            {
                BelveRoDirector.Navigation.PreviousView();
            };
            ToggleButton[BUTTON_TUTORIAL].OnClick += () =>
            {
                BelveRoDirector.Navigation.PreviousView(() =>
                {
                    BelveRoDirector.Navigation.GoToView(VIEW_MOVIE, true, new TutorialMoviePlayerViewModel(), false);
                });
            };
        }
        public override void OnViewLoading()
        {
            base.OnViewLoading();
            // Called with no argument, so every toggle under the scroll area is cleared and the
            // menu opens with nothing selected.
            UnToggleAllChildrenToggleButtons();
        }
        protected override void DoAnimation()
        {
            base.DoAnimation();

            // Runs while the group's left bound is at or left of the dialog's left bound; once it
            // passes, the animation flag is cleared.
            if (TranslationGroup.renderer.bounds.min.x <= renderer.bounds.min.x)
            {
                // The target keeps x and y and lowers local z by the horizontal gap. Example: a
                // group min x of -3 and a dialog min x of -1 give a gap of 2, so the target z is 2
                // below the current z.
                Vector3 finalPosition = new Vector3(TranslationGroup.transform.localPosition.x,
                                                    TranslationGroup.transform.localPosition.y,
                                                    TranslationGroup.transform.localPosition.z - Mathf.Abs(TranslationGroup.renderer.bounds.min.x - renderer.bounds.min.x));

                TranslationGroup.localPosition = Vector3.Lerp(TranslationGroup.localPosition, finalPosition, LERP_SPEED * Time.deltaTime);
            }
            else
            {
                ShouldAnimateDialog = false;
            }
        }
        #endregion

        #region Private Methods
        private void UnToggleAllChildrenToggleButtons(UIToggleButtonBase btn = null)
        {
            // With a button, the search starts at its grandparent, so only toggles in that
            // container are cleared; without one, the scroll area is searched.
            Transform parent = btn == null ? _scrollArea : btn.transform.parent.parent;

            foreach (UIToggleButtonBase toggleBtnBase in parent.GetComponentsInChildren<UIToggleButtonBase>())
            {
                // Compared by transform so the pressed button is skipped even though
                // GetComponentsInChildren returns it.
                if (btn != null && toggleBtnBase.transform == btn.transform)
                {
                    continue;
                }
                toggleBtnBase.Toggled = false;
            }
        }
        #endregion

        #region IClickable Members
        public void ClickBegin(Vector2 pos)
        {

        }

        public void ClickEnd(Vector2 pos)
        {
            // Releasing a click on the dialog's own collider closes the menu; ClickBegin and Click
            // take no action.
            BelveRoDirector.Navigation.PreviousView();
        }

        public void Click(Vector2 pos)
        {

        }
        #endregion
    }
}
