/*
 * Web view model for the report-a-problem page; WebViewViewModelBase keeps the title and address
 * given here.
 */
namespace BelveRo.ViewModels
{
    public class ReportAProblemViewModel : WebViewViewModelBase
    {
        private const string VIEW_TITLE = "Report a Problem";
        private const string URL = "http://www.flooring-store.example/app/reportaproblem";

        public ReportAProblemViewModel()
            : base(VIEW_TITLE, URL)
        {
        }
    }
}
