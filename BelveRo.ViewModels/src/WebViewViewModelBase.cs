/*
 * Base for web page view models. A subclass passes a title and page address, which are set once in
 * the constructor; Url is read-only to callers afterwards.
 */
using System.Diagnostics;

namespace BelveRo.ViewModels
{
    public abstract class WebViewViewModelBase : ViewModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;

        public WebViewViewModelBase(string title, string url)
        {
            ViewTitle = title;
            _url = url;
        }


        public string Url
        {
            get { return _url; }
            private set { _url = value; }
        }

    }
}
