using UnityEngine;

using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	/// <summary>
	/// UIDropDown.
	/// </summary>
	public class UIDropDown : UIDropDownBase
	{
	}//End of UIDropDown.
}
