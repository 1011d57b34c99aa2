/*
 * A navigation bar whose back button returns the shared navigation to the previous view.
 */
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	public class UINavigation : UINavigationBase
	{
		#region standard control interface
		protected const string BUTTON_BACK = "btnBack";
		#endregion
		
		// Use this for initialization
		public override void Start()
		{
			base.Start();
			// Assigning with = replaces any earlier click handler on the btnBack control, so only
			// this back action runs.
			this.Button[BUTTON_BACK].OnClick = delegate() { DirectorBase.Navigation.PreviousView(); };

		}
	}
}
