// Stand-in for NGUI's UIPanel: keeps its alpha, clip region and clip offset; with this game's addition,
// the init event, which tells the listeners a window's name each time its panel opens (is enabled).
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    float mAlpha = 1f;
    static Action<string> sInitEvent;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp(value, 0f, 1f); }
    }

    public static void AddInitEvent(Action<string> callback) { sInitEvent += callback; }

    public static void ClearInitEvent() { sInitEvent = null; }

    // The clipped area's size, or the screen's for a panel that doesn't clip.
    public Vector2 GetViewSize()
    {
        if (baseClipRegion.z > 0f && baseClipRegion.w > 0f) return new Vector2(baseClipRegion.z, baseClipRegion.w);
        return new Vector2(Screen.width, Screen.height);
    }

    void OnEnable()
    {
        if (sInitEvent != null) sInitEvent(gameObject.name);
    }
}
