/*
 * Confirmation dialog for leaving the app: OK quits, Cancel returns to the previous view, and each
 * animation step slides the dialog toward its final position.
 */
namespace Assets.Code
{
    #region Namespaces
    using BelveRo.ViewModels;
    using UnityEngine;
    using LandeRa.Unity.Application.UI;
    using LandeRa.Unity.UIFramework.Core.Base;
    using LandeRa.Unity.UIFramework.UI;
    #endregion

    public class ExitDialogController : UIDialog
    {
        #region Private Consts
        private const string BUTTON_OK = "btnOk";
        private const string BUTTON_CANCEL = "btnCancel";
        #endregion

        #region Override Methods
        public override void Start()
        {
            base.Start();

            var btnOk = Button[BUTTON_OK];
            btnOk.OnClick += () =>
            {
                // Application.Quit takes effect only in a built player, not in the editor.
                Application.Quit();
            };
            var btnCancel = Button[BUTTON_CANCEL];
            btnCancel.OnClick += () =>
            {
                BelveRoDirector.Navigation.PreviousView();
            };
        }
        protected override void DoAnimation()
        {
            base.DoAnimation();

            // Each call covers the fraction TranslateSpeed of the remaining distance, regardless
            // of frame time; with 0.5, a gap of 1 shrinks to 0.5, then 0.25, and never reaches
            // zero exactly.
            TranslationGroup.transform.localPosition = Vector3.Lerp(TranslationGroup.transform.localPosition, FinalTranslatePosition, TranslateSpeed);
            // Because the lerp never lands exactly, this 0.1 threshold is what ends the animation.
            if (Vector3.Distance(TranslationGroup.transform.localPosition, FinalTranslatePosition) < 0.1f)
            {
                ShouldAnimateDialog = false;
            }
        }
        #endregion
    }
}
