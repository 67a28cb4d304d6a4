/*
 * Shows one package item as a sprite with a count label, for example X3 for a count of 3.
 */
using UnityEngine;

public class GUIBuyPackageItem : MonoBehaviour
{
    public UISprite m_itemSprite;
    public UILabel m_itemLabel;

    public GUIBuyPackageItem()
    { 
    }
    
    public void InitItem(string spriteName, int count)
    {
        m_itemSprite.spriteName = spriteName;
        m_itemLabel.text = "X"+count.ToString();
    }
}
