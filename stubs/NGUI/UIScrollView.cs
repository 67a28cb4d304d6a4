// Stand-in for NGUI's UIScrollView: MoveRelative scrolls its panel (moves it and shifts the panel's clip offset back).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(relative.x, relative.y);
    }
}
