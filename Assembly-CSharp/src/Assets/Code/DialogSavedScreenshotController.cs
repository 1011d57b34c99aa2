/*
 * Dialog of choices after a screenshot is saved. Exit returns to the previous view. The in-home
 * and find-store buttons first close the dialog, then open the shared web view, each with its own
 * view model.
 */
namespace Assets.Code
{
    #region Namespaces
    using BelveRo.ViewModels;
    using LandeRa.Unity.Application.UI;
    using LandeRa.Unity.UIFramework.Core.Base;
    using LandeRa.Unity.UIFramework.UI;
    #endregion

    public class DialogSavedScreenshotController : UIDialog
    {
        #region Private Consts
        private const string BUTTON_EXIT = "btnExit";
        private const string BUTTON_IN_HOME = "btnInHome";
        private const string BUTTON_FIND_STORE = "btnFindStore";
        private const string VIEW_WEB = "ViewWeb";
        #endregion

        #region Override Methods
        public override void Start()
        {
            base.Start();

            // Handlers are assigned with = rather than +=, so they replace any handler already on
            // these buttons.
            Button[BUTTON_EXIT].OnClick = () => 
            {
                BelveRoDirector.Navigation.PreviousView();
            };
            Button[BUTTON_IN_HOME].OnClick = () =>
            {
                BelveRoDirector.Navigation.PreviousView(() =>
                {
                    // The view model passed here decides what the web view shows; the find-store
                    // button below takes the same path with LocatorViewModel.
                    BelveRoDirector.Navigation.GoToView(VIEW_WEB, true, new InHomeShoppingViewModel(), false);
                });
            };
            Button[BUTTON_FIND_STORE].OnClick = () =>
            {
                BelveRoDirector.Navigation.PreviousView(() =>
                {
                    BelveRoDirector.Navigation.GoToView(VIEW_WEB, true, new LocatorViewModel(), false);
                });
            };
        }
        #endregion
    }
}
