/*
 * About dialog that shows the application version. OK closes the dialog; the report-a-problem
 * button closes it and then opens the web view with a ReportAProblemViewModel.
 */
namespace Assets.Code
{
    #region Namespaces
    using BelveRo.ViewModels;
    using LandeRa.Unity.Application.UI;
    using LandeRa.Unity.UIFramework.Core.Base;
    using LandeRa.Unity.UIFramework.UI;
    #endregion

    public class DialogAboutController : UIDialog
    {
        #region Private Consts
        private const string BUTTON_OK = "btnOk";
        private const string BUTTON_REPORT = "btnReportAProblem";
        private const string VIEW_WEB = "ViewWeb";
        private const string TEXT_VERSION = "txtVersion";
        private const string VERSION_FORMATTER = "Version {0}";
        #endregion

        #region Override Methods
        public override void Start()
        {
            base.Start();

            var btnOk = Button[BUTTON_OK];
            btnOk.OnClick += () =>
            {
                BelveRoDirector.Navigation.PreviousView();
            };
            var btnReport = Button[BUTTON_REPORT];
            btnReport.OnClick += () =>
            {
                // GoToView runs in the callback given to PreviousView, so the web view opens only
                // after this dialog has closed.
                BelveRoDirector.Navigation.PreviousView(() =>
                {
                    BelveRoDirector.Navigation.GoToView(VIEW_WEB, true, new ReportAProblemViewModel(), false);
                });
            };
        }
        public override void OnViewLoading()
        {
            base.OnViewLoading();

            // Set on every load rather than once in Start, by inserting the version constant into
            // the "Version {0}" pattern.
            Label[TEXT_VERSION].Text = string.Format(VERSION_FORMATTER, BelveRoDirector.APPLICATION_VERSION);
        }
        #endregion
    }
}
