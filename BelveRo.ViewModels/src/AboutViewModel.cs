/*
 * Only sets the About view's title; the base class holds everything else.
 */
namespace BelveRo.ViewModels
{
    public class AboutViewModel : ViewModelBase
    {
        private const string VIEW_TITLE = "About";

        public AboutViewModel()
        {
            ViewTitle = VIEW_TITLE;
        } 
    }
}
