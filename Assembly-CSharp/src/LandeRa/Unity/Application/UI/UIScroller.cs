using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	//A scroller allows the user to scroll through
	// a list. Anything attached to the scroller, i.e. buttons,
	// sliders, etc becomes limited to the scroller's range.
	public class UIScroller : UIScrollerBase
	{
	}
}
