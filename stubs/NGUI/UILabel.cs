// Stand-in for NGUI's UILabel: keeps its text, alignment, gradient colours and font.
using UnityEngine;

public class UILabel : UIWidget
{
    public NGUIText.Alignment alignment;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public Font trueTypeFont;

    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
