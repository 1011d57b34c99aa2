using System.Diagnostics;
using LandeRa.Unity.UIFramework.Core.ViewModels;

namespace BelveRo.ViewModels
{
    /// <summary>
    /// Adds the navigation and title state shared by the app's pages on top of the framework base.
    /// These setters only assign and raise no notification.
    /// </summary>
    public class ViewModelBase : LandeRa.Unity.UIFramework.Core.ViewModels.ViewModelBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether [show navigation info].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show navigation info]; otherwise, <c>false</c>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showNavigationInfo;
    
        public bool ShowNavigationInfo
        {
            get { return _showNavigationInfo; }
            set { _showNavigationInfo = value; }
        }

        /// <summary>
        /// Gets or sets the navigation message.
        /// </summary>
        /// <value>
        /// The navigation message.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _navigationMessage;

        public string NavigationMessage
        {
            get { return _navigationMessage; }
            set { _navigationMessage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show navigation icon].
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showNavigationIcon;

        public bool ShowNavigationIcon
        {
            get { return _showNavigationIcon; }
            set { _showNavigationIcon = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _viewTitle;
        /// <summary>
        /// Each page's constructor sets this. Until then it is null.
        /// </summary>
        public string ViewTitle
        {
            get { return _viewTitle; }
            set { _viewTitle = value; }
        }  
    }
}
