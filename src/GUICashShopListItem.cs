/*
 * One cash shop row. SetShopData shows the icon, the sale sprite, the formatted amount and a table
 * price with "$". RefreshPrice later swaps in the store's localized price when a product's SKU
 * equals the purchase code. Buy clicks go to ShopPanel, which the panel sets on creation.
 */
using UnityEngine;

public class GUICashShopListItem : MonoBehaviour
{
	public UISprite m_cashImg;
	public UISprite m_isSaleSprite;
	public UILabel m_amountLabel;
	public UILabel m_priceLabel;
	
	private CashShopData m_shopData;

	public GUICashShopPanel ShopPanel { get; set; }

	public void SetShopData(CashShopData shopData)
	{
		m_shopData = shopData;

		m_cashImg.spriteName = shopData.IconName;
		m_isSaleSprite.enabled = m_shopData.IsSale;
		m_amountLabel.text = shopData.Amount.ToString ("n0");
		m_priceLabel.text = "$" + shopData.Price.ToString();
	}

	public void RefreshPrice()
	{
		GoogleProductTemplate product = AndroidInAppPurchaseManager.Client.Inventory.Products.Find(x => x.SKU == m_shopData.PurchaseCode);
		// Without a match, the table price set by SetShopData stays.
		if (product != null)
		{
			m_priceLabel.text = product.LocalizedPrice;
		}
	}

	public void BuyBtnClicked()
	{
		ShopPanel.BuyBtnClicked(m_shopData);
	}
}
