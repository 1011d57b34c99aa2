/*
 * Web view model for the in-home shopping page; WebViewViewModelBase stores the title and address
 * given here.
 */
namespace BelveRo.ViewModels
{
    public class InHomeShoppingViewModel : WebViewViewModelBase
    {
        private const string VIEW_TITLE = "In-Home Shopping";
        private const string URL = "http://m.flooring-store.example/in-home-shopping/app";

        public InHomeShoppingViewModel()
            : base(VIEW_TITLE, URL)
        {
        }
    }
}
