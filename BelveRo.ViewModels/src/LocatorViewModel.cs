/*
 * Web view model for the store locator page; the base class keeps the title and address.
 */
namespace BelveRo.ViewModels
{
    public class LocatorViewModel : WebViewViewModelBase
    {
        private const string VIEW_TITLE = "Store Locator";
        private const string URL = "http://www.flooring-store.example/find-a-store";

        public LocatorViewModel()
            : base(VIEW_TITLE, URL)
        {
        }
    }
}
