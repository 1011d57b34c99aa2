using UnityEngine;

using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
    /// <summary>
   /// UICheckBox.
   /// </summary>
   public class UICheckBox : UICheckBoxBase
   {
    }//End of UICheckBox.
}
