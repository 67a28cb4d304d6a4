// Stand-in for NGUI's UIProgressBar: keeps its value (0 to 1) and its foreground widget.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    [System.NonSerialized]
    public UIWidget mFG;

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp(value, 0f, 1f); }
    }

    // The bar's foreground sprite: the one set, else the first sprite under the bar (one is made if none).
    public UIWidget foregroundWidget
    {
        get
        {
            if (mFG == null) mFG = GetComponentInChildren<UISprite>(true);
            if (mFG == null)
            {
                GameObject fg = new GameObject("Foreground");
                fg.transform.parent = transform;
                mFG = fg.AddComponent<UISprite>();
            }
            return mFG;
        }
        set { mFG = value; }
    }
}
