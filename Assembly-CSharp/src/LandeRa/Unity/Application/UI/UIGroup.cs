using UnityEngine;

using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
   /// <summary>
   /// UIGroup.
   /// </summary>
   public class UIGroup : UIGroupBase
   {
    }//End of UIGroup.
}
