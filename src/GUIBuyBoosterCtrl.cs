/*
 * Drives a booster purchase popup. OpenBoosterBuyPanel fills in icon, amount, description, price
 * and the player's balance for the booster's currency. BoosterBuy either sends the player to a
 * shop when funds are short, or applies the purchase locally and sends it to the server. The
 * callback stored on open runs once when the panel closes, then is cleared; after a shop visit the
 * shop's close handler reopens the popup for the same booster without a callback.
 */
using UnityEngine;

public class GUIBuyBoosterCtrl : MonoBehaviour
{
    public delegate void OnCompleteBuyBooster();
    private OnCompleteBuyBooster m_onCompleteBuyBooster;

    public UITexture m_boosterTexture;
    public UILabel m_boosterAmountLabel;
    public UILabel m_boosterDescriptionLabel;

    public UISprite m_boosterPriceSprite;
    public UILabel m_boosterPrice;

    public GameObject m_userMoneyGold;
    public UILabel m_userMoneyGoldValue;

    public GameObject m_userMoneyEssence;
    public UILabel m_userMoneyEssenceValue;

    private BoosterData m_boosterData;
    private GUIGameStageInfo m_gameStageInfo;

    /// <summary>
    /// Set when a purchase starts so repeated taps do nothing; it is reset only when the panel is
    /// opened again.
    /// </summary>
    private bool m_isBuying;

    public GUIBuyBoosterCtrl()
    {
    }

    /// <summary>
    /// Init the specified stageInfo.
    /// </summary>
    /// <param name="stageInfo">Stage info.</param>
    public void Init(GUIGameStageInfo stageInfo)
    {
        m_gameStageInfo = stageInfo;
    }

    /// <summary>
    /// 부스터 구입 창을 연다
    /// </summary>
    /// <param name="Booster Data">부스터 데이터</param>
    /// <param name="del">Void Callback</param>
    public void OpenBoosterBuyPanel(BoosterData boosterData, OnCompleteBuyBooster del = null)
    {
        m_onCompleteBuyBooster = del;
        m_boosterData = boosterData;

        m_boosterTexture.mainTexture = Resources.Load<Texture>("MagneticPuzzle/BoosterIcon/" + boosterData.IconName);
        m_boosterAmountLabel.text = "x" + boosterData.BuyAmount;

        // An empty description key leaves the label's previous text in place.
        if (!string.IsNullOrEmpty(boosterData.Description))
        {
            m_boosterDescriptionLabel.text = DataManager.instance.String.Get(boosterData.Description);
        }

        // The n0 format adds group separators and no decimals, e.g. 12500 shows as 12,500 under a
        // culture that uses commas.
        m_boosterPrice.text = boosterData.PriceParam.ToString("n0");
        m_boosterPriceSprite.spriteName = GUICommon.GetBoosterPriceSpriteName(boosterData.PriceType);

        m_userMoneyGoldValue.text = XCSingleton<UserDataManager>.instance.UserData.Gold.ToString("n0");
        m_userMoneyEssenceValue.text = XCSingleton<UserDataManager>.instance.UserData.Essence.ToString("n0");

        // Only the balance for the booster's currency is shown; any other price type leaves both
        // balance objects as they were.
        if (boosterData.PriceType == BoosterData.PRICE_TYPE.BPT_GOLD)
        {
            m_userMoneyGold.SetActive(true);
            m_userMoneyEssence.SetActive(false);
        }
        else if (boosterData.PriceType == BoosterData.PRICE_TYPE.BPT_ESSENCE)
        {
            m_userMoneyGold.SetActive(false);
            m_userMoneyEssence.SetActive(true);
        }

        gameObject.SetActive(true);
        m_isBuying = false;
    }

    public void OnClosePanel()
    {
        if (m_onCompleteBuyBooster != null)
        {
            m_onCompleteBuyBooster();
            m_onCompleteBuyBooster = null;
        }

        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public void CloseGoldShop(GUIGoldShopPanel panel, int index)
    {
        // Reopening resets m_isBuying and refreshes the balances; the shop panel and index are not
        // used.
        OpenBoosterBuyPanel(m_boosterData, null);
    }

    public void CloseCashShop(GUICashShopPanel panel, int index)
    {
        OpenBoosterBuyPanel(m_boosterData, null);
    }

    public void BoosterBuy()
    {
        if (m_isBuying == true)
        {
            return;
        }

        m_isBuying = true;

        // Price types other than gold and essence skip the balance check entirely.
        switch (m_boosterData.PriceType)
        {
            case BoosterData.PRICE_TYPE.BPT_GOLD:
                // When funds are short, the matching shop opens instead. The shop clears its
                // handlers when it closes, so the handler runs once.
                if (m_boosterData.PriceParam > XCSingleton<UserDataManager>.instance.UserData.Gold)
                {
                    // Closing first runs any completion callback before the shop opens.
                    OnClosePanel();

                    GUIGoldShopPanel.instance.OpenPanel();
                    GUIGoldShopPanel.instance.windowBtnEvent += CloseGoldShop;
                    return;
                }
                break;

            case BoosterData.PRICE_TYPE.BPT_ESSENCE:
                if (m_boosterData.PriceParam > XCSingleton<UserDataManager>.instance.UserData.Essence)
                {
                    OnClosePanel();

                    GUICashShopPanel.instance.OpenPanel();
                    GUICashShopPanel.instance.windowBtnEvent += CloseCashShop;
                    return;
                }
                break;
        }

        // The purchase is applied whether or not the session refresh succeeds. The success flag
        // only chooses between sending the packet and handing it to the sync manager as an error.
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(delegate(bool success)
        {
            // 서버 재화를 구입한다.
            c2s.BoosterBuy.BoosterBuyInfo info = new c2s.BoosterBuy.BoosterBuyInfo();
            info.booster_id = m_boosterData.ID;
            info.amount = m_boosterData.BuyAmount;
            info.buy_time = XCSingleton<TimeManager>.instance.CurUnixTime;
            info.price_type = (int)m_boosterData.PriceType;
            info.price_param = m_boosterData.PriceParam;

            c2s.BoosterBuy packet = new c2s.BoosterBuy();
            packet.session_key = XCSingleton<SessionManager>.instance.SessionKey;
            packet.infos.Add(info);

            // 부스터 구입은 로컬 메모리에 바로 변경시켜준다. (증가할 여지 없음)
            XCSingleton<UserDataManager>.instance.OnBoosterBuy(info);

            if (success == true)
            {
                XCSingleton<NetworkManager>.instance.SendPacket(packet, null, false);
            }
            else
            {
                XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(packet);
            }

            // 하트 차지 정보 열려있을 경우 갱신
            GUIGameStageInfo gameStageInfo = FindObjectOfType(typeof(GUIGameStageInfo)) as GUIGameStageInfo;

            // Redraws the normal stage info panel with its current stage when it is showing, so it
            // reflects the purchase.
            if (null != gameStageInfo && gameStageInfo.m_normalGUIStageInfoCtrl.gameObject.activeInHierarchy == true)
            {
                gameStageInfo.m_normalGUIStageInfoCtrl.OpenStageInfoPanel(gameStageInfo.m_normalGUIStageInfoCtrl.CurrentStageData);
            }

            // Closing here runs the completion callback once the purchase has been applied.
            OnClosePanel();
        });
    }
}
