/*
 * Package shop window, reachable through a static instance that is found lazily. OpenPanel shows
 * the object, fills the essence label and builds one pooled list item per package. It then
 * registers its price-refresh, label-refresh and close callbacks with NetworkManager before
 * starting in-app purchase setup, so purchase results update this panel. Closing plays an
 * animation, fires windowBtnEvent once and clears its subscribers; a close started by OnCashShop
 * opens the cash shop when the close animation ends. While enabled, the panel holds
 * GameManager.packageShopPause.
 */
using UnityEngine;
using System.Collections.Generic;
using MagneticPuzzle;

public class GUIBuyPackagePanel : MonoBehaviour, IGUISingleton
{
	//--------------------------------------------------------------------------
	// WindowBtnEvent
	//--------------------------------------------------------------------------
	public delegate void WindowBtnEvent(GUIBuyPackagePanel panel, int index);
	public event WindowBtnEvent windowBtnEvent;

	public static GUIBuyPackagePanel		s_instance;
	public static GUIBuyPackagePanel instance
	{
		get
		{
			// When Awake has not yet run, the UIRoot hierarchy is searched, including inactive
			// children, so an inactive panel is still found; this needs a UIRoot in the scene.
			if( s_instance == null )
			{
				UIRoot uiRoot = FindObjectOfType<UIRoot>();
				s_instance = uiRoot.GetComponentInChildren<GUIBuyPackagePanel>(true);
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
	
	//--------------------------------------------------------------------------

	public GameObject m_listItemPrefab;
	public UIGrid m_grid;
	public UILabel m_curCashLabel;

	public GameObject m_shopRuleRoot;
	public GameObject m_shopRuleDescRoot;

	private List<GUIBuyPackageListItem> m_packageListItems = new List<GUIBuyPackageListItem>();


	public void OpenShopTerm()
    {
		m_shopRuleDescRoot.SetActive(true);
	}


	public void OpenPanel()
	{
		gameObject.SetActive(true);
		SetInfo();
		// The shop rule root is shown only for the "ko" language code; it is optional and may be
		// left unassigned.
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

		// Plain assignment replaces any callbacks the cash shop panel registered, so purchase
		// updates go to whichever shop opened last.
		NetworkManager.instance.refreshAllPrices = RefreshAllPrices;
		NetworkManager.instance.setCurInfo = SetCurInfo;
		NetworkManager.instance.closePanel = ClosePanel;
		NetworkManager.instance.InitInAppPurchase();
		SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
		// Prices are refreshed at once from whatever inventory is already loaded; items keep table
		// prices until it is.
		RefreshAllPrices();
	}

	public void RefreshAllPrices()
	{
		for (int i=0; i<m_packageListItems.Count; i++)
		{
			if (m_packageListItems[i] == null)
				continue;

			m_packageListItems[i].RefreshPrice();
		}
	}
	
	// CloseBtnClicked
	public void ClosePanel()
	{
		SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
		// Subscribers are called with index 0 and then dropped, so each caller must subscribe
		// again for the next opening.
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

		// Items are pooled. Existing items are reused in order, new ones are added under the grid
		// only when the package list outgrows the pool, and leftovers are hidden below; for
		// example, 5 pooled items and 3 packages reuse items 0 to 2 and hide 3 and 4.
		foreach (PackageData data in DataManager.instance.PackageData.GetPackageList())
		{
			if (i >= m_packageListItems.Count)
			{
				GameObject temp = NGUITools.AddChild(m_grid.gameObject, m_listItemPrefab);
				GUIBuyPackageListItem itemCtrl = temp.GetComponent<GUIBuyPackageListItem>();

				m_packageListItems.Add(itemCtrl);
			}
			m_packageListItems[i].gameObject.SetActive(true);
			// ShopPanel is set on every pass because items created by NGUITools.AddChild do not
			// have it.
			m_packageListItems[i].ShopPanel = this;
			m_packageListItems[i].InitListItem(data);
			i++;
		}

		for (int j = i; j < m_packageListItems.Count; j++)
		{
			m_packageListItems[j].gameObject.SetActive(false);
		}

		// The grid is repositioned after the activation changes so the layout matches the rows now
		// shown.
		m_grid.Reposition();
	}

	public void BuyBtnClicked(CashShopData shopData)
	{
		NetworkManager.instance.BuyCashShopData(shopData);
	}

	void OnEnable()
	{
		GameManager.packageShopPause = true;
	}
	
	void OnDisable()
	{
		GameManager.packageShopPause = false;
    }

    bool isOpenCashShop;
    /// <summary>
    /// This only marks that closing should lead to the cash shop; the switch happens in
    /// OnCloseAnimationEnd, after the close animation finishes.
    /// </summary>
    public void OnCashShop()
    {
        isOpenCashShop = true;
        ClosePanel();
    }

    public void OnCloseAnimationEnd()
    {
        if (isOpenCashShop)
        {
            // The flag is cleared first, so a later plain close does not reopen the cash shop.
            isOpenCashShop = false;
            GUICashShopPanel.instance.OpenPanel();
        }
    }
}
