/*
 * Gives the outlining instructions a single button whose tap closes the dialog through the shared
 * navigation, with no model data read or passed on.
 */
namespace Assets.Code
{
    #region Namespaces
    using BelveRo.ViewModels;
    using LandeRa.Unity.Application.UI;
    using LandeRa.Unity.UIFramework.Core.Base;
    using LandeRa.Unity.UIFramework.UI;
    #endregion

    /// <summary>
    /// Instruction dialog before outlining. Start only closes it, returning to the view below.
    /// </summary>
    public class DialogOutlineController : UIDialog
    {
        #region Private Consts
        private const string BUTTON_START = "btnStart";
        #endregion

        #region Override Methods
        public override void Start()
        {
            base.Start();

            var btnStart = Button[BUTTON_START];
            // Added with +=, so if Start ran again, a tap would call PreviousView twice.
            btnStart.OnClick += () =>
            {
                BelveRoDirector.Navigation.PreviousView();
            };
        }
        #endregion
    }
}
