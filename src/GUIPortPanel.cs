/*
 * Shows a port's remaining open time as a countdown label and progress slider, along with the cash
 * and gold prices to open it early, and handles paying with either currency. OpenPanel activates
 * the panel and binds the port data and map control, and Update then refreshes the timer every
 * frame from the bound PortInfo, so SetPortData must run before the panel updates. The gold path
 * applies the opening locally and starts the map animation before the session check. The cash path
 * shows a loading panel and applies the opening only after the check succeeds. If the player
 * cannot afford the price, either path opens the matching shop instead.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;

public class GUIPortPanel : MonoBehaviour
{
    public UILabel m_timeLabel;
    public UISlider m_timeSlider;

    public UILabel m_cashLabel;
    public UILabel m_goldLabel;

    PortData m_portData;
    PortInfo m_portInfo;

    GUIStageMapPortCtrl m_mapPortCtrl;

    public void SetPortData(PortData portData, GUIStageMapPortCtrl mapPortCtrl)
    {
        m_portData = portData;
        // PortInfo is looked up by the port's internal name. UpdateTimer reads m_portInfo with no
        // null check, so it must be set before the first Update.
        m_portInfo = UserDataManager.instance.StageClearData.GetPortInfo(m_portData.InternalName);
        m_mapPortCtrl = mapPortCtrl;
    }

    void Update()
    {
        UpdateTimer();
    }

    void UpdateTimer()
    {
        // RemainOpenTime is passed to TimeSpan(long), so it is read as ticks.
        long remainTime = m_portInfo.RemainOpenTime;
        if (remainTime > 0)
        {
            TimeSpan remainTimeSpan = new TimeSpan(remainTime);
            // Hours are total hours and are not wrapped at 24, so 90,000 seconds left shows
            // "25:00:00". Minutes and seconds are zero-padded to two digits.
            m_timeLabel.text = ((int)remainTimeSpan.TotalHours).ToString() + ":" + remainTimeSpan.Minutes.ToString("D2") + ":" + remainTimeSpan.Seconds.ToString("D2");
            // Adding OpenMinutes to DateTime(0) converts minutes to ticks. For example, 60 minutes
            // gives 36,000,000,000 ticks.
            long totalOpenTimeTicks = new DateTime(0).AddMinutes(m_portData.OpenMinutes).Ticks;

            // The slider fills as time runs out. With 15 of 60 minutes left it reads 1 - 0.25 =
            // 0.75.
            m_timeSlider.value = 1f - ((float)remainTime / (float)totalOpenTimeTicks);

            m_cashLabel.text = "X" + m_portInfo.GetCashPrice().ToString("n0");
            m_goldLabel.text = "X" + m_portInfo.GetGoldPrice().ToString("n0");
        }
        else
        {
            // When no time is left, the slider is full and both prices read zero.
            m_timeLabel.text = "00:00:00";
            m_timeSlider.value = 1f;

            m_cashLabel.text = "X0";
            m_goldLabel.text = "X0";
        }
    }

    #region CALLBACK

    public void OpenPanel(PortData portData, GUIStageMapPortCtrl mapPortCtrl)
    {
        gameObject.SetActive(true);
        SetPortData(portData, mapPortCtrl);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public void GoldBtnClicked()
    {
        int price = m_portInfo.GetGoldPrice();

        // If the price is above the gold balance, the panel opens the gold shop, closes itself and
        // sends nothing.
        if (price > UserDataManager.instance.UserData.Gold)
        {
            XCSingleton<LobbyGUIManager>.instance.OpenGoldShopPanel();
            ClosePanel();
            return;
        }

        c2s.PortOpen.PortOpenInfo info = new c2s.PortOpen.PortOpenInfo();
        info.port_id = m_portData.ID;
        info.price_type = (int)TreasureBoxData.PriceType_e.TPT_GOLD;
        info.price_param = price;
        info.open_time = TimeManager.instance.CurUnixTime;

        ClosePanel();

        // The port opens locally and animates before the network call. If the session refresh
        // fails, the packet goes to ServerSyncManager.PacketErrorOccured.
        XCSingleton<UserDataManager>.instance.OnPortOpen(info);
        m_mapPortCtrl.StartPortAnimation();

        NetworkManager.instance.CheckAndRefreshSession((bool success) =>
        {
            c2s.PortOpen packet = new c2s.PortOpen();
            packet.session_key = SessionManager.instance.SessionKey;
            packet.infos.Add(info);
            if (success)
            {
                NetworkManager.instance.SendPacket(packet);
            }
            else
            {
                ServerSyncManager.instance.PacketErrorOccured(packet);
            }

        });

        string ACHIEVEMENT_UNLOCK = "YOUR_ACHIEVEMENT_ID";
        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_UNLOCK);
    }

    public void CashBtnClicked()
    {
        int price = m_portInfo.GetCashPrice();

        // Cash prices are checked against the Essence balance.
        if (price > UserDataManager.instance.UserData.Essence)
        {
            XCSingleton<LobbyGUIManager>.instance.OpenCashShopPanel();
            ClosePanel();
            return;
        }

        c2s.PortOpen.PortOpenInfo info = new c2s.PortOpen.PortOpenInfo();
        info.port_id = m_portData.ID;
        info.price_type = (int)TreasureBoxData.PriceType_e.TPT_CASH;
        info.price_param = price;
        info.open_time = TimeManager.instance.CurUnixTime;

        ClosePanel();

        // The loading panel stays up during the session check. On failure it switches to the Fail
        // state and the port is not opened locally.
        XCSingleton<LobbyGUIManager>.instance.OpenServerLoadingPanel(GUIServerLoadingPanel.ConnectState.Connecting);
        NetworkManager.instance.CheckAndRefreshSession((bool success) =>
        {
            if (!success)
            {
                ServerConnectFailed();
                return;
            }
            c2s.PortOpen packet = new c2s.PortOpen();
            packet.session_key = SessionManager.instance.SessionKey;
            packet.infos.Add(info);
            if (success)
            {
                // Unlike the gold path, local opening and the animation wait for a successful
                // session.
                XCSingleton<UserDataManager>.instance.OnPortOpen(info);
                m_mapPortCtrl.StartPortAnimation();
                XCSingleton<LobbyGUIManager>.instance.CloseServerLoadingPanel();
                NetworkManager.instance.SendPacket(packet);
            }
            else
            {
                ServerConnectFailed();
            }

        });

        string ACHIEVEMENT_UNLOCK = "YOUR_ACHIEVEMENT_ID";
        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_UNLOCK);
    }

    /// <summary>
    /// Reuses the loading panel opened by CashBtnClicked and switches it to its failure view.
    /// </summary>
    void ServerConnectFailed()
    {
        XCSingleton<LobbyGUIManager>.instance.OpenServerLoadingPanel(GUIServerLoadingPanel.ConnectState.Fail);
    }

    #endregion
}
