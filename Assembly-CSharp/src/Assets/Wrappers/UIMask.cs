using UnityEngine;

using LandeRa.Unity.UIFramework.UI;

namespace Assets.Wrappers
{
   /// <summary>
   /// UIMask.
   /// </summary>
   public class UIMask : UIMaskBase
   {
	}//End of UIMask.
}
