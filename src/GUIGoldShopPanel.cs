using System.Collections.Generic;
using UnityEngine;
using MagneticPuzzle;

/// <summary>
/// Gold shop: lists the GoldShopData rows and buys gold with essence. Too little essence leads to
/// the cash shop. Closing reports index 0 to windowBtnEvent, as GUICashShopPanel does.
/// </summary>
public class GUIGoldShopPanel : MonoBehaviour , IGUISingleton
{
	public delegate void WindowBtnEvent(GUIGoldShopPanel panel, int index);
	public event WindowBtnEvent windowBtnEvent;

	public static GUIGoldShopPanel		s_instance;
	public static GUIGoldShopPanel instance
	{
		get
		{
			if( s_instance == null )
			{
				UIRoot uiRoot = FindObjectOfType<UIRoot>();
				s_instance = uiRoot.GetComponentInChildren<GUIGoldShopPanel>(true);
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

	public UILabel m_curGoldLabel;
	public UILabel m_curCashLabel;
	public GameObject m_listItemPrefab;
	public UIGrid m_grid;

	private List<GUIGoldShopListItem> m_itemList = new List<GUIGoldShopListItem>();

	public void OpenPanel()
	{
		gameObject.SetActive(true);
		SetInfo();
		SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
	}

	// CloseBtnClicked
	public void ClosePanel()
	{
		SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
		if (windowBtnEvent != null)
			windowBtnEvent(this, 0);
		windowBtnEvent = null;
	}

	private void SetInfo()
	{
		SetCurInfo();
		SetList();
	}

	private void SetCurInfo()
	{
		m_curGoldLabel.text = XCSingleton<UserDataManager>.instance.UserData.Gold.ToString("n0");
		m_curCashLabel.text = XCSingleton<UserDataManager>.instance.UserData.Essence.ToString("n0");
	}

	/// <summary>
	/// One row a shop entry, named after its InternalName; rows are made once and reused.
	/// </summary>
	private void SetList()
	{
		int i = 0;
		foreach (GoldShopData data in DataManager.instance.GoldShop.GetGoldShopDataList())
		{
			if (i >= m_itemList.Count)
			{
				GUIGoldShopListItem itemCtrl = Instantiate(m_listItemPrefab).GetComponent<GUIGoldShopListItem>();
				itemCtrl.name = data.InternalName;
				itemCtrl.transform.parent = m_grid.transform;
				itemCtrl.transform.localPosition = Vector3.zero;
				itemCtrl.transform.localRotation = Quaternion.identity;
				itemCtrl.transform.localScale = Vector3.one;
				itemCtrl.ShopPanel = this;
				m_itemList.Add(itemCtrl);
			}
			m_itemList[i].SetShopData(data);
			i++;
		}

		m_grid.Reposition();
	}

	/// <summary>
	/// Pays Price essence for Amount gold at once, saves, and reports it with a GoldBuy packet
	/// (resent later by the sync manager when the session cannot be refreshed).
	/// </summary>
	public void BuyBtnClicked(GoldShopData shopData)
	{
		UserData userData = XCSingleton<UserDataManager>.instance.UserData;
		if (shopData.Price > userData.Essence)
		{
			ClosePanel();
			GUICashShopPanel.instance.OpenPanel();
			return;
		}

		userData.UseEssence(shopData.Price);
		userData.AddGold(shopData.Amount);
		XCSingleton<UserDataManager>.instance.SaveUserData();
		SetCurInfo();

		XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(delegate(bool success)
		{
			c2s.GoldBuy packet = new c2s.GoldBuy();
			packet.session_key = XCSingleton<SessionManager>.instance.SessionKey;
			packet.shop_id = shopData.ID;

			if (success == true)
			{
				XCSingleton<NetworkManager>.instance.SendPacket(packet, null, false);
			}
			else
			{
				XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(packet);
			}
		});
	}

	void OnEnable()
	{
		GameManager.cashShopPause = true;
	}

	void OnDisable()
	{
		GameManager.cashShopPause = false;
	}
}
