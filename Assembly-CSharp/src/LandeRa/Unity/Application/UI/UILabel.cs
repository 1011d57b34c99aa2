using UnityEngine;

using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
   /// <summary>
   /// UILabel.
   /// </summary>
   public class UILabel : UILabelBase
   {
    }//End of UILabel.
}
