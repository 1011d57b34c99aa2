using UnityEngine;

using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
   /// <summary>
   /// UIDialog.
   /// </summary>
   public class UIDialog : UIDialogBase
   {
   }//End of UIDialog.
}
