/*
 * Movie player view model for the tutorial; the base class keeps the title and the movie file
 * name.
 */
namespace BelveRo.ViewModels
{
    public class TutorialMoviePlayerViewModel : MoviePlayerBaseViewModel
    {
        private const string VIEW_TITLE = "Tutorial";
        private const string URL = "tutorial.mp4";

        public TutorialMoviePlayerViewModel()
            : base(VIEW_TITLE, URL)
        {
        }
    }
}
