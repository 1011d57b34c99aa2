/*
 * Web view model for the blog page, passing its title and page address to WebViewViewModelBase.
 */
namespace BelveRo.ViewModels
{
    public class BlogViewModel : WebViewViewModelBase
    {
        private const string VIEW_TITLE = "Blog";
        private const string URL = "http://www.flooring-store.example/blog";

        public BlogViewModel()
            : base(VIEW_TITLE, URL)
        {

        }
    }
}
