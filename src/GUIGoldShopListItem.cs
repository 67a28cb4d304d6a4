using UnityEngine;

/// <summary>
/// One row of the gold shop: the gold amount and its essence price.
/// </summary>
public class GUIGoldShopListItem : MonoBehaviour
{
	public UISprite m_goldImg;
	public UISprite m_isSaleSprite;
	public UILabel m_amountLabel;
	public UILabel m_priceLabel;

	private GoldShopData m_shopData;

	public GUIGoldShopPanel ShopPanel { get; set; }

	public void SetShopData(GoldShopData shopData)
	{
		m_shopData = shopData;

		m_goldImg.spriteName = shopData.IconName;
		m_isSaleSprite.enabled = m_shopData.IsSale;
		m_amountLabel.text = shopData.Amount.ToString("n0");
		m_priceLabel.text = shopData.Price.ToString("n0");
	}

	public void BuyBtnClicked()
	{
		ShopPanel.BuyBtnClicked(m_shopData);
	}
}
