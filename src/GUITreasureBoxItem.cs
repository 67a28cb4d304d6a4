/*
 * One slot in the treasure box panel. On Init it fetches the box at its inspector-set index from
 * the panel and fills whichever image, name and price widgets are assigned. On press it hands that
 * box back to the panel's purchase flow.
 */
using UnityEngine;

public class GUITreasureBoxItem : MonoBehaviour
{
    private GUITreasureBoxPanel m_guiTreasureBoxPanel;
    public int m_index;
    public UITexture m_boxTexture;
    public UILabel m_boxNameLabel;
    public UISprite m_priceSprite;
    public UILabel m_priceLabel;

    private TreasureBoxData m_treasureBoxData;

    /// <summary>
    /// The panel's box list must be filled before this runs, since the box data is read once here
    /// and kept.
    /// </summary>
    public void Init( GUITreasureBoxPanel panel )
    {
        m_guiTreasureBoxPanel = panel;
        // 보물상자 데이터를 읽어온다.
        m_treasureBoxData = m_guiTreasureBoxPanel.GetTreasureBoxData(m_index);

        // 이미지, 명칭, 가격, 보상을 설정한다.
        SetTreasureBoxInfo(m_treasureBoxData);
    }

    private void SetTreasureBoxInfo( TreasureBoxData boxData )
    {
        // Each widget is optional; unassigned ones are skipped.
        if( m_boxTexture != null )
        {
            m_boxTexture.mainTexture = Resources.Load<Texture>("MagneticPuzzle/Images/" + boxData.ClosedImage);
        }            

        if( m_boxNameLabel != null )
        {
            m_boxNameLabel.text = DataManager.instance.String.Get(boxData.DisplayName);
        }        

        if( m_priceSprite != null )
        {
            m_priceSprite.spriteName = GUICommon.GetTreasurePriceSpriteName( boxData.PriceType );
        }        

        if( m_priceLabel != null )
        {
            m_priceLabel.text = boxData.PriceParam.ToString();
        }        
    }

    public void OnBtnDown()
    {
        m_guiTreasureBoxPanel.BuyOpenBtnClicked(m_treasureBoxData);
    }
}
