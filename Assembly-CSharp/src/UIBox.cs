/*
 * Immediate-mode GUI box that draws a textless rectangle with a background texture loaded from
 * Resources.
 */
using UnityEngine;

public class UIBox : UIElement
{
    Rect mRect;
    GUIStyle mStyle;

    public UIBox(Rect rect, string path)
    {
        mRect = rect;

        mStyle = new GUIStyle();
        // A missing or non-texture resource leaves the background null, because the as-cast yields
        // null.
        mStyle.normal.background = UnityEngine.Resources.Load(path) as Texture2D;
    }

    public void Draw()
    {
        UnityEngine.GUI.Box(mRect, string.Empty, mStyle);
    }
}
