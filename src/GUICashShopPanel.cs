/*
 * Cash shop window built the same way as the package shop: a lazily found static instance, pooled
 * list items, NetworkManager callbacks and a pause flag held while enabled. SetList shows only
 * entries that are not packages, creating items under the grid as needed and hiding unused ones. A
 * buy sends a retention event carrying the amount and then hands the entry to NetworkManager.
 * OnPackageShop closes this panel and opens the package shop when the close animation ends.
 */
using System.Collections.Generic;
using UnityEngine;
using MagneticPuzzle;

public class GUICashShopPanel : MonoBehaviour , IGUISingleton
{
	public delegate void WindowBtnEvent(GUICashShopPanel panel, int index);
	public event WindowBtnEvent windowBtnEvent;
	
	public static GUICashShopPanel		s_instance;
	public static GUICashShopPanel instance
	{
		get
		{
			if( s_instance == null )
			{
				UIRoot uiRoot = FindObjectOfType<UIRoot>();
				// Inactive children are searched too, so an inactive panel under the UIRoot is
				// still found.
				s_instance = uiRoot.GetComponentInChildren<GUICashShopPanel>(true);
			}
			return s_instance;
		}
	}
	//__________________________________________________________________________
	public void OnInitialize()
	{
		s_instance = this;
	}
	//__________________________________________________________________________
	void Awake() {
		s_instance = this;
	}
	//__________________________________________________________________________
	void OnDestroy() {
		s_instance = null;
	}	

	public UILabel m_curCashLabel;
	public GameObject m_listItemPrefab;
	public UIGrid m_grid;

	public GameObject m_shopRuleRoot;
	public GameObject m_shopRuleDescRoot;

	private List<GUICashShopListItem> m_itemList = new List<GUICashShopListItem>();

	public void OpenShopTerm()
	{
        m_shopRuleDescRoot.SetActive(true);
	}


	public void OpenPanel()
	{
		gameObject.SetActive(true);
		SetInfo();
		if (DataManager.instance.LanguageCode.Equals("ko"))
		{		
			if (m_shopRuleRoot != null)
			{
				m_shopRuleRoot.SetActive(true);
			}
		}
		else
		{
			if (m_shopRuleRoot != null)
			{
				m_shopRuleRoot.SetActive(false);
			}
		}

		// These assignments replace the package shop's callbacks, so NetworkManager updates reach
		// whichever shop opened last.
		NetworkManager.instance.refreshAllPrices = RefreshAllPrices;
		NetworkManager.instance.setCurInfo = SetCurInfo;
		NetworkManager.instance.closePanel = ClosePanel;
		NetworkManager.instance.InitInAppPurchase();
		SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
		RefreshAllPrices();
	}

    public void RefreshAllPrices()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (m_itemList[i] == null)
                continue;

            m_itemList[i].RefreshPrice();
        }
    }

    // CloseBtnClicked
    public void ClosePanel()
	{
		SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
        // Subscribers fire once with index 0 and are then cleared.
        if (windowBtnEvent != null)
			windowBtnEvent(this, 0);
		windowBtnEvent = null;
	}
	
	//Set Info
	private void SetInfo()
	{
		SetCurInfo();
		SetList();
	}
	
	private void SetCurInfo()
	{
		m_curCashLabel.text = XCSingleton<UserDataManager>.instance.UserData.Essence.ToString("n0");
	}

	
	private void SetList()
	{
		int i = 0;
		foreach (CashShopData data in DataManager.instance.CashShop.GetCashShopDataList())
		{
			// Package entries are skipped without advancing i, so they leave no gap in the pool;
			// entries A, package P and B fill items 0 and 1 with A and B.
			if (data.IsPackage) continue;

			if (i >= m_itemList.Count)
			{
				// New items are parented to the grid with an identity local transform. ShopPanel
				// is set only here, once per pooled item.
				GUICashShopListItem itemCtrl = Instantiate(m_listItemPrefab).GetComponent<GUICashShopListItem>();
				itemCtrl.transform.parent = m_grid.transform;
				itemCtrl.transform.localPosition = Vector3.zero;
				itemCtrl.transform.localRotation = Quaternion.identity;
				itemCtrl.transform.localScale = Vector3.one;
				itemCtrl.ShopPanel = this;
				m_itemList.Add(itemCtrl);
			}
			// Reused items that were hidden by an earlier, shorter list are re-activated here.
			m_itemList[i].gameObject.SetActive(true);
			m_itemList[i].SetShopData(data);
			i++;
		}

		for (int j = i; j < m_itemList.Count; j++)
		{
			m_itemList[j].gameObject.SetActive(false);
		}

		m_grid.Reposition();
	}

	public void BuyBtnClicked(CashShopData shopData)
	{
		// The event name carries the amount; for example, an amount of 100 gives "Buy Ruby 100".
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Buy Ruby " + shopData.Amount);
		NetworkManager.instance.BuyCashShopData(shopData);
	}
	
	void OnEnable()
	{
		GameManager.cashShopPause = true;
	}
	
	void OnDisable()
	{
		GameManager.cashShopPause = false;
	}

	/// <summary>
	/// This callback for a store restore result only closes the server loading panel.
	/// </summary>
	private static void OnRestoreComplete(IOSStoreKitRestoreResult res)
	{
		GUIServerLoadingPanel.instance.ClosePanel();
	}

    bool isOpenPackageShop;
    public void OnPackageShop()
    {
        isOpenPackageShop = true;
        ClosePanel();
    }

    public void OnCloseAnimationEnd()
    {
        // The flag is checked and cleared so that only a close started by OnPackageShop opens the
        // package shop.
        if (isOpenPackageShop)
        {
            isOpenPackageShop = false;
            GUIBuyPackagePanel.instance.OpenPanel();
        }
    }
}
