using UnityEngine;

using LandeRa.Unity.UIFramework.UI;

namespace Assets.Wrappers
{
   /// <summary>
   /// UIViewManager.
   /// </summary>
   public class UIViewManager : UIViewManagerBase
   {
    }//End of UIViewManager.
}
