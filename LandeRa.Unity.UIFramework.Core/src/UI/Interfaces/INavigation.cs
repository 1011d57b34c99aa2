#region Namespace References
using System;
#endregion

namespace LandeRa.Unity.UIFramework.UI.Interfaces
{
    /// <summary>
    /// Moves between views and keeps the history for stepping back.
    /// </summary>
    public interface INavigation
    {
        IView CurrentView { get; }

        void GoToView(string viewName, bool addToHistory = true, object model = null, bool animate = true);
        void GoToView(IView view, bool addToHistory = true, object model = null, bool animate = true);
        void PreviousView();
        void PreviousView(Action onComplete);
    }
}
