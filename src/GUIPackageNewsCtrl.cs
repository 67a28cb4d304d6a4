/*
 * Opens a pop-up for one package chosen at random from the package list. OpenPackageNews picks the
 * package, registers the price refresh and close callbacks on NetworkManager, starts in-app
 * purchase setup, fills the reward slots and title, sets the price and plays the open animation.
 * RefreshPrice uses the store's localized price for the matching purchase code, or falls back to
 * "$" followed by the package's own price. OnClick hands the package's cash shop entry to
 * NetworkManager to buy.
 */
using UnityEngine;
public class GUIPackageNewsCtrl : MonoBehaviour {

	private PackageData m_packageData;
	private CashShopData m_cashShopData;
	
	public GUIBuyPackageItem[] m_buyPackageItems;
	public UILabel m_packageTitle;
	public UILabel m_priceLabel;
	public UIGrid m_grid;

	public void OpenPackageNews()
	{
		PackageData tempData = null;

		int packageCnt = DataManager.instance.PackageData.GetPackageList().Count;
		// The integer overload of Random.Range leaves out the maximum, so the index runs from 0 to
		// count - 1. With an empty list no package is picked and tempData stays null.
		int packageIndex = Random.Range(0, packageCnt);
		int cnt = 0;
		// The list is walked with foreach and a counter to reach the chosen index.
		foreach(PackageData data in DataManager.instance.PackageData.GetPackageList())
		{
			if(packageIndex == cnt)
			{
				tempData = data;
				break;
			}
			cnt++;
		}

		gameObject.SetActive(true);

		// These assignments replace whatever callbacks NetworkManager held before.
		XCSingleton<NetworkManager>.instance.refreshAllPrices = this.RefreshPrice;
		XCSingleton<NetworkManager>.instance.closePanel = this.ClosePanel;
		
		XCSingleton<NetworkManager>.instance.InitInAppPurchase();
		
		m_packageData = tempData;
		m_cashShopData = DataManager.instance.CashShop.GetCashShopData(m_packageData.InternalName);
		
		m_packageTitle.text = DataManager.instance.String.Get(m_packageData.UIName);
		for(int i = 0; i < m_buyPackageItems.Length; ++i)
		{
			// A slot is shown only if a reward exists at that index and its Param1 parses to a
			// number above zero; ConvertInt returns 0 when parsing fails. Slots past the end of
			// the reward list are hidden.
			if(i < m_packageData.PackageRewards.Length && null != m_packageData.PackageRewards[i] && ParseUtil.ConvertInt(m_packageData.PackageRewards[i].Param1, 0) > 0)
			{
				string iconName = GUICommon.RewardTypeSpriteName(m_packageData.PackageRewards[i].Type, 
				                                                 m_packageData.PackageRewards[i].Param1, 
				                                                 m_packageData.PackageRewards[i].Param2);
				
				m_buyPackageItems[i].gameObject.SetActive(true);
				m_buyPackageItems[i].InitItem(iconName, ParseUtil.ConvertInt(m_packageData.PackageRewards[i].Param1, 0));
			}
			else
			{
				m_buyPackageItems[i].gameObject.SetActive(false);
			}
		}

		// The grid is repositioned after the slots are turned on or off, so it lays out only the
		// visible ones.
		m_grid.Reposition();

		RefreshPrice();
		SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
	}

	public void RefreshPrice()
	{
		// The store's product list is searched for a SKU equal to this package's purchase code.
		GoogleProductTemplate productTemp = AndroidInAppPurchaseManager.Client.Inventory.Products.Find(delegate (GoogleProductTemplate x) { return x.SKU == m_cashShopData.PurchaseCode; });
		if(null != productTemp)
		{
			m_priceLabel.text = productTemp.LocalizedPrice;
		}
		else
		{
			m_priceLabel.text = "$" + m_packageData.Price;
		}
	}
	
	public void ClosePanel() {
		SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
	}
	
	#region callbacks
	public void OnClick() {
		// The cash shop entry is looked up again by InternalName here instead of reusing
		// m_cashShopData.
		CashShopData cashShopData = DataManager.instance.CashShop.GetCashShopData(m_packageData.InternalName);
		XCSingleton<NetworkManager>.instance.BuyCashShopData(cashShopData);
	}

	#endregion
}
