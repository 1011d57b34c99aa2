/*
 * Immediate-mode GUI button with two textures that raises TappedOn when clicked while drawn in
 * OnGUI.
 */
using UnityEngine;
using System;

public class UIButton : UIElement
{
    #region PUBLIC_METHODS

    public event Action TappedOn;

    public UIButton(Rect rect, string[] path)
    {
        mRect = rect;

        mStyle = new GUIStyle();
        // path needs at least two entries: index 0 is the idle texture, and index 1 serves both
        // the pressed and on states.
        mStyle.normal.background = UnityEngine.Resources.Load(path[0]) as Texture2D;
        mStyle.active.background = UnityEngine.Resources.Load(path[1]) as Texture2D;
        mStyle.onNormal.background = UnityEngine.Resources.Load(path[1]) as Texture2D;
    }

    public void Draw()
    {
		// The null check skips raising the event when nobody has subscribed to TappedOn.
		if (UnityEngine.GUI.Button(mRect, string.Empty, mStyle) && TappedOn != null)
        {
            TappedOn();
        }
    }

    #endregion

    #region PRIVATE_MEMBERS

    private Rect mRect;
    private GUIStyle mStyle;

    #endregion
}
