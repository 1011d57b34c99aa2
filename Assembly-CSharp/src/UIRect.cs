/*
 * Stores a rectangle as fractions of screen width and converts it to pixels on each read.
 */
using UnityEngine;

public class UIRect
{
    #region PRIVATE_MEMBERS
    float mX;
    float mY;
    float mWidth;
    float mHeight;
    #endregion

    #region PUBLIC_METHODS
    public UIRect(float x, float y, float W, float H)
    {
        mX = x;
        mY = y;
        mWidth = W;
        mHeight = H;
    }

    public Rect rect
    {
        get {
            // All four values scale by Screen.width, including y and height. On a 1000-pixel-wide
            // screen, (0.1, 0.2, 0.5, 0.05) becomes (100, 200, 500, 50).
            return new Rect(mX * UnityEngine.Screen.width, mY * UnityEngine.Screen.width,
                       mWidth * UnityEngine.Screen.width, mHeight * UnityEngine.Screen.width);
        }
    }
    #endregion
}
