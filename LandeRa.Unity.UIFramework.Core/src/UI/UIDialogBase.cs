#region Namespace References
using UnityEngine;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A view opened over another. Opened with animation, its TranslationGroup child starts at
    /// StartOffset from its place and DoAnimation runs each frame until it clears
    /// ShouldAnimateDialog.
    /// </summary>
    //=========================================================================//
    public class UIDialogBase : UIViewBase, IDialog
    {
        private const string TRANSFORM_TRANSLATION_GROUP = "TranslationGroup";

        /// <summary>
        /// Speed of the opening, as the dialog's DoAnimation takes it.
        /// </summary>
        public float TranslateSpeed;
        /// <summary>
        /// Where an animated opening starts, from the group's place.
        /// </summary>
        public Vector3 StartOffset;

        #region Properties
        public bool ShouldAnimateDialog { get; set; }
        /// <summary>
        /// The child named TranslationGroup, or null.
        /// </summary>
        public Transform TranslationGroup { get; private set; }
        /// <summary>
        /// The group's local position at start, where it rests.
        /// </summary>
        public Vector3 FinalTranslatePosition { get; private set; }
        #endregion

        public override void Start()
        {
            base.Start();
            TranslationGroup = transform.Find(TRANSFORM_TRANSLATION_GROUP);
            if (TranslationGroup != null) FinalTranslatePosition = TranslationGroup.localPosition;
        }
        //=========================================================================//
        /// <summary>
        /// Puts the group where the opening starts: at its place, or at StartOffset from it
        /// when animated.
        /// </summary>
        //=========================================================================//
        public override void OnViewLoading()
        {
            base.OnViewLoading();
            if (TranslationGroup == null) return;
            TranslationGroup.localPosition = ShouldAnimateDialog ? FinalTranslatePosition + StartOffset : FinalTranslatePosition;
        }
        public override void Update()
        {
            base.Update();
            if (ShouldAnimateDialog) DoAnimation();
        }
        // One frame of the opening, overridden by the dialogs that animate; it runs while
        // ShouldAnimateDialog is set, and the dialog clears it when the opening has ended.
        protected virtual void DoAnimation()
        {
        }
    }
}
