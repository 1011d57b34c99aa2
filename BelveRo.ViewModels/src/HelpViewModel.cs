/*
 * Web view model for the help page, passing its title and address to WebViewViewModelBase.
 */
namespace BelveRo.ViewModels
{
    public class HelpViewModel : WebViewViewModelBase
    {
        private const string VIEW_TITLE = "Help";
        private const string URL = "http://www.flooring-store.example/app/help";
        
        public HelpViewModel()
            : base(VIEW_TITLE, URL)
        {

        }
    }
}
