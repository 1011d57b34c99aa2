/*
 * Draws a textless GUI label with a Resources background texture, placed by a UIRect that scales
 * with screen width.
 */
using UnityEngine;

public class UILabel : UIElement
{
    private UIRect mRect;
    private GUIStyle mStyle;

    public UILabel(UIRect rect, string path)
    {
        mRect = rect;

        mStyle = new GUIStyle();
        mStyle.normal.background = UnityEngine.Resources.Load(path) as Texture2D;
    }

    public void Draw()
    {
        UnityEngine.GUI.Label(mRect.rect, string.Empty, mStyle);
    }
}
