/*
 * Makes BelveRoToggleButtons act as a single-choice group. A click untoggles every other one under
 * the same parent, including nested descendants, then toggles this one on.
 */
using LandeRa.Unity.UIFramework.UI;

namespace Assets.Code
{
    public class BelveRoToggleButton : UIToggleButtonBase
    {

        public override void SetToggledOnClick()
        {
            foreach (var sibling in this.transform.parent.GetComponentsInChildren<BelveRoToggleButton>())
            {
                if (sibling.transform != this.transform)
                {
                    sibling.Toggled = false;
                }
            }

            this.Toggled = true;
        }
    }
}
