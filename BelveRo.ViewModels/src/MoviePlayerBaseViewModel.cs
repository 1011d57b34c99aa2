/*
 * Base for movie player view models. A subclass passes a title and a movie location, which are set
 * once in the constructor and are read-only to callers afterwards.
 */
using System.Diagnostics;

namespace BelveRo.ViewModels
{
    public abstract class MoviePlayerBaseViewModel : ViewModelBase
    {        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;

        public MoviePlayerBaseViewModel(string title, string url)
        {
            ViewTitle = title;
            Url = url;
        }

        public string Url
        {
            get { return _url; }
            private set { _url = value; }
        }        
    }
}
