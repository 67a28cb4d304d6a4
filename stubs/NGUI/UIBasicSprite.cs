// Stand-in for NGUI's UIBasicSprite: the base of the sprite widgets, keeps its fill amount (0 to 1).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
    }
}
