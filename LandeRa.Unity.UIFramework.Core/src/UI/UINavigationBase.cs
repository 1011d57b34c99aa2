#region Namespace References
using System;
using System.Collections.Generic;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Core.ViewModels;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// The navigation bar: shows one view at a time with dialogs over it, and keeps the views
    /// left, with their models, for stepping back.
    /// </summary>
    //=========================================================================//
    public class UINavigationBase : UIViewBase, INavigation
    {
        #region Constants
        private const string LABEL_TITLE = "Title";
        private const float DIALOG_DISTANCE_FROM_CAMERA = 4.0F;
        private const float HIDDEN_VIEW_Z = -1.0F;
        #endregion

        #region Fields
        // The views left, each with the model it had.
        private readonly Stack<KeyValuePair<IView, object>> _history = new Stack<KeyValuePair<IView, object>>();
        // What is on screen: a view, then the dialogs opened over it.
        private readonly List<IView> _shownViews = new List<IView>();
        #endregion

        public IView CurrentView { get; private set; }

        //=========================================================================//
        /// <summary>
        /// Goes to the view whose GameObject has this name.
        /// </summary>
        //=========================================================================//
        public void GoToView(string viewName, bool addToHistory = true, object model = null, bool animate = true)
        {
            foreach (MonoBehaviour item in FindObjectsOfType(typeof(MonoBehaviour)))
            {
                IView view = item as IView;
                if (view != null && view.ViewTransformName == viewName)
                {
                    GoToView(view, addToHistory, model, animate);
                    return;
                }
            }
            LogError("No view named " + viewName);
        }
        //=========================================================================//
        /// <summary>
        /// Goes to a view with a model. A dialog opens over what is shown; any other view
        /// replaces it, and what it replaces is blurred and hidden. Unless addToHistory is
        /// false, the view left is kept for PreviousView. animate slides a dialog in.
        /// </summary>
        //=========================================================================//
        public void GoToView(IView view, bool addToHistory = true, object model = null, bool animate = true)
        {
            if (CurrentView != null && addToHistory && view != CurrentView)
            {
                _history.Push(new KeyValuePair<IView, object>(CurrentView, CurrentView.Model));
            }
            if (!(view is IDialog)) LeaveShownViews();
            LoadView(view, model, false, animate);
        }
        //=========================================================================//
        /// <summary>
        /// Steps back to the view left last.
        /// </summary>
        //=========================================================================//
        public void PreviousView()
        {
            PreviousView(null);
        }
        //=========================================================================//
        /// <summary>
        /// Steps back to the view left last, then runs onComplete. Closing a dialog returns to
        /// the view below as it is; stepping back to an earlier view loads it again with its
        /// model, marked IsBackNavigation. Nothing happens when there is no view to go back to.
        /// </summary>
        //=========================================================================//
        public virtual void PreviousView(Action onComplete)
        {
            if (_history.Count == 0) return;
            KeyValuePair<IView, object> previous = _history.Pop();

            if (_shownViews.Contains(previous.Key))
            {
                // Only dialogs are shown over another view, so this closes the current dialog.
                Leave(CurrentView);
                CurrentView = previous.Key;
                OnFinishedNavigating(previous.Key);
            }
            else
            {
                LeaveShownViews();
                LoadView(previous.Key, previous.Value, true, false);
            }

            if (onComplete != null) onComplete();
        }
        //=========================================================================//
        /// <summary>
        /// The title shown for a view: the base gives the view's name.
        /// </summary>
        //=========================================================================//
        protected virtual string GetViewTitle(IView view)
        {
            return view.ViewTransformName;
        }
        //=========================================================================//
        /// <summary>
        /// Called once a view is current: the base shows its title on the bar's Title label,
        /// when the bar has one.
        /// </summary>
        //=========================================================================//
        protected virtual void OnFinishedNavigating(IView view)
        {
            UILabelBase title = Label[LABEL_TITLE];
            if (title != null) title.Text = GetViewTitle(view);
        }

        #region Private Methods
        private void LoadView(IView view, object model, bool isBackNavigation, bool animate)
        {
            ViewModelBase viewModel = model as ViewModelBase;
            if (viewModel != null) viewModel.IsBackNavigation = isBackNavigation;
            view.Model = model;
            IDialog dialog = view as IDialog;
            if (dialog != null) dialog.ShouldAnimateDialog = animate;

            view.OnViewLoading();
            SetDepth(view, dialog != null ? DIALOG_DISTANCE_FROM_CAMERA : DirectorBase.CAMERA_DISTANCE_FROM_PANEL);
            // A dialog opened again while shown moves to the top instead of being listed twice.
            _shownViews.Remove(view);
            _shownViews.Add(view);
            CurrentView = view;
            OnFinishedNavigating(view);
            view.OnViewDidLoad();
        }
        private void Leave(IView view)
        {
            view.OnViewBlur();
            SetDepth(view, HIDDEN_VIEW_Z);
            _shownViews.Remove(view);
        }
        private void LeaveShownViews()
        {
            for (int i = _shownViews.Count - 1; i >= 0; i--)
            {
                Leave(_shownViews[i]);
            }
        }
        // Views are shown in front of the camera and hidden behind it, at the x/y RegisterView gave.
        private static void SetDepth(IView view, float z)
        {
            Vector3 position = view.Transform.localPosition;
            view.Transform.localPosition = new Vector3(position.x, position.y, z);
        }
        #endregion
    }
}
