/*
 * Fills one row of the package shop from a PackageData entry: its display name, one reward slot
 * per usable reward, a sale marker and a price. The price comes from the in-app purchase inventory
 * once a matching product is loaded, and otherwise from the data table. The owning panel calls
 * RefreshPrice again when prices arrive. A buy click is passed up to ShopPanel, which must be set
 * before OnBuy runs.
 */
using UnityEngine;

public class GUIBuyPackageListItem : MonoBehaviour
{
	public GUIBuyPackageItem[] m_buyPackageItems; 

	public UILabel m_packageName;

	public UIGrid m_grid;

	public GameObject m_saleObject;
	public UILabel m_priceLabel;

	private PackageData m_packageData;
	private CashShopData m_cashShopData;

	public GUIBuyPackagePanel ShopPanel { get; set; }

	public void InitListItem(PackageData packageData)
	{
		m_packageData = packageData;

		// The cash shop entry is looked up by the package's internal name, and both RefreshPrice
		// and OnBuy depend on it.
		m_cashShopData = DataManager.instance.CashShop.GetCashShopData(m_packageData.InternalName);

		m_packageName.text = DataManager.instance.String.Get(m_packageData.UIName);
		for(int i=0; i<m_buyPackageItems.Length; i++)
		{
			// A slot is shown only when a reward exists at that index and its Param1 parses to a
			// count above zero. Surplus slots, null rewards and zero or non-numeric counts are
			// hidden; for example, 4 slots and 2 rewards hide slots 2 and 3.
			if(i<m_packageData.PackageRewards.Length && m_packageData.PackageRewards[i] != null && ParseUtil.ConvertInt(m_packageData.PackageRewards[i].Param1, 0) > 0)
            {
				string spriteName = GUICommon.RewardTypeSpriteName(m_packageData.PackageRewards[i].Type, m_packageData.PackageRewards[i].Param1, m_packageData.PackageRewards[i].Param2);
				m_buyPackageItems[i].gameObject.SetActive(true);
				m_buyPackageItems[i].InitItem(spriteName, ParseUtil.ConvertInt(m_packageData.PackageRewards[i].Param1, 0));
			}
			else
			{
				m_buyPackageItems[i].gameObject.SetActive(false);
			}
		}
		
		if ( m_packageData.IsSale == true )
		{
			m_saleObject.SetActive(true);
		}
		else
		{
			m_saleObject.SetActive(false);
		}

		RefreshPrice ();
	}

	public void RefreshPrice()
    {
        // The store product is matched by SKU against the purchase code. Until the inventory holds
        // a match, the table price is shown with a "$" prefix.
        GoogleProductTemplate product = AndroidInAppPurchaseManager.Client.Inventory.Products.Find(x => x.SKU == m_cashShopData.PurchaseCode);
        if (product != null)
        {
            m_priceLabel.text = product.LocalizedPrice;
        }
        else
        {
            m_priceLabel.text = "$" + m_packageData.Price.ToString();
        }
    }

	public void OnBuy()
	{
		ShopPanel.BuyBtnClicked(m_cashShopData);
	}
}
