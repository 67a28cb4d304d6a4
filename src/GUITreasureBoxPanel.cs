/*
 * Treasure box shop panel that updates two countdowns every frame. The free box timer comes from
 * the user's remaining open time, and the ad timer reopens 120 seconds after the last watched ad.
 * Purchases go through BuyOpenBtnClicked, which checks the price against gold or essence and asks
 * for confirmation before calling BuyTreasureBox. The free and ad buttons repeat the same opening
 * steps. Each opening rolls rewards, closes this panel, plays the reveal in GUITreasureOpenPanel,
 * applies the rewards to local user data, and then sends them to the server after a session check.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using c2s;


public class GUITreasureBoxPanel : MonoBehaviour
{
    public GameObject m_freeObject;
    public UILabel m_timeLabel;
    public UISlider m_timeSlider;
    public UISprite m_freeBoxSprite;
    public GameObject m_freeShadowBtn;
    public UIButton m_freeOpenBtn;
    public GameObject m_freeBoxLight;
    public GameObject m_freeAdBoxLight;

    public UILabel m_adTimeLabel;
    public UISlider m_adTimeSlider;
    public UIButton m_adOpenBtn;

    public GUITreasureOpenPanel m_treasureOpenPanel;

    /// <summary>
    /// The box chosen for purchase, kept so the confirmation callback can buy it after the dialog
    /// answers.
    /// </summary>
    private TreasureBoxData m_boxData;
    /// <summary>
    /// Rebuilt from the data manager on each OpenPanel.
    /// </summary>
    List<TreasureBoxData> m_treasureList = new List<TreasureBoxData>();
    /// <summary>
    /// Stays null until the first OpenPanel, so the item slots are looked up and initialized only
    /// once.
    /// </summary>
    private GUITreasureBoxItem[] m_guiTreasureBoxItems = null;

    /// <summary>
    /// The index is clamped into the list: with four boxes, index 7 gives the last box and -1 gives
    /// the first.
    /// </summary>
    public TreasureBoxData GetTreasureBoxData( int index )
    {
        return m_treasureList[Mathf.Clamp( index, 0, m_treasureList.Count - 1)];
    }

    // Update is called once per frame
    void Update ()
    {
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        // Timer Update
        long ticks = XCSingleton<UserDataManager>.instance.UserData.TreasureOpenRemainTime;

        // A positive remaining time means the free box is still locked.
        if (ticks > 0)
        {
            // A default DateTime is tick zero, so this is the full wait in ticks: 3600 seconds
            // gives 36,000,000,000.
            long maxTicks = new DateTime().AddSeconds(DataManager.instance.Common.TreasureOpenSeconds).Ticks;
            TimeSpan time = new TimeSpan(ticks);
            // The slider fills as time passes: with 900 of 3600 seconds left it shows 1 - 0.25 =
            // 0.75.
            m_timeSlider.value = 1f - (float)((double)ticks / maxTicks);
            // Same h:mm:ss layout as the lobby button, with uncapped hours.
            m_timeLabel.text = new StringBuilder().Append((int)time.TotalHours)
                .Append(":").Append(time.Minutes.ToString("D2"))
                .Append(":").Append(time.Seconds.ToString("D2")).ToString();
            m_timeLabel.alignment = NGUIText.Alignment.Left;
            // While the box is locked, the open button is disabled and the shadow placeholder
            // replaces the box sprite and its light.
            m_freeOpenBtn.isEnabled = false;
            m_freeBoxSprite.gameObject.SetActive(false);
            m_freeBoxLight.SetActive(false);
            m_freeShadowBtn.SetActive(true);
        }
        else
        {
            m_timeSlider.value = 1f;
            m_timeLabel.text = "Please...";
            m_timeLabel.alignment = NGUIText.Alignment.Center;
            m_freeOpenBtn.isEnabled = true;
            // An active shadow marks the first ready frame after a countdown; once it is hidden
            // below, later frames skip this block.
            if (m_freeShadowBtn.activeSelf)
            {
                TreasureBoxData tbData = DataManager.instance.TreasureBox.GetTreasureBoxData(XCSingleton<UserDataManager>.instance.UserData.FreeTreasureName);
                // If the stored free box name is not found, a free box is picked, its name is
                // stored and user data is saved, so the same box shows next time.
                if (tbData == null)
                {
                    tbData = DataManager.instance.TreasureBox.GetFreeTreasureBox();
                    XCSingleton<UserDataManager>.instance.UserData.FreeTreasureName = tbData.InternalName;
                    XCSingleton<UserDataManager>.instance.SaveUserData();
                }
                m_freeBoxSprite.spriteName = tbData.OpenImage;
                m_freeBoxSprite.gameObject.SetActive(true);
                m_freeBoxLight.SetActive(true);
                m_freeShadowBtn.SetActive(false);
            }
        }

        // Ad Timer Update
        const int adOpenSeconds = 120; // 광고 다시보기 대기 시간
        // Remaining ad wait is last ad time + 120 s - now. For example, an ad watched 30 s ago
        // leaves 90 s, a slider of 1 - 90/120 = 0.25 and the label 0:01:30.
        long adTicks = new DateTime(PlayerPrefsData.TreasureOpenAdTime).AddSeconds(adOpenSeconds).Ticks - XCSingleton<TimeManager>.instance.CurTime.Ticks;

        if (adTicks > 0)
        {
            long maxTicks = new DateTime().AddSeconds(adOpenSeconds).Ticks;
            TimeSpan time = new TimeSpan(adTicks);

            m_adTimeSlider.value = 1f - (float)((double)adTicks / maxTicks);
            m_adTimeLabel.text = new StringBuilder().Append((int)time.TotalHours)
                .Append(":").Append(time.Minutes.ToString("D2"))
                .Append(":").Append(time.Seconds.ToString("D2")).ToString();
            m_adTimeLabel.alignment = NGUIText.Alignment.Left;
            m_adOpenBtn.isEnabled = false;
            // The button state is forced as well, so its look matches the enabled flag at once.
            m_adOpenBtn.SetState(UIButtonColor.State.Disabled, true);

            m_freeAdBoxLight.SetActive(false);
        }
        else
        {
            m_adTimeSlider.value = 1f;
            m_adTimeLabel.text = "Please...";
            m_adTimeLabel.alignment = NGUIText.Alignment.Center;
            m_adOpenBtn.isEnabled = true;
            m_adOpenBtn.SetState(UIButtonColor.State.Normal, true);

            m_freeAdBoxLight.SetActive(true);
        }
    }

    /// <summary>
    /// Plays a full-screen ad and opens the ad box on success. The completion callback is assigned
    /// before the ad is requested. Whatever the result, the callback closes the loading panel and
    /// this panel. On success it stores the current time, which starts the 120 second cooldown, and
    /// opens the box named free_ad_box with isFreeBox false. A load error and any other failure
    /// show different localized messages.
    /// </summary>
    public void AdOpenBtnClicked()
    {
        // 광고를 플레이한다.
        XCSingleton<AdsManager>.instance.onCompletePlayAds = (AdsManager.PlayAdsResult result)=>
            {
                GUIServerLoadingPanel.instance.ClosePanel();
                ClosePanel();
                if (result.IsSuccess)
                {
                    PlayerPrefsData.TreasureOpenAdTime = XCSingleton<TimeManager>.instance.CurTime.Ticks;
                    // 성공시 무료 보물을 준다.                
                    TreasureBoxData data = DataManager.instance.TreasureBox.GetTreasureBoxData("free_ad_box");
                    BuyTreasureBox(data, false);
                }
                else if (result.IsLoadError)
                {
                    GUISystemPanel.instance.OpenWithString(
                        DataManager.instance.String.Get("ui_appreview_title"),
                        DataManager.instance.String.Get("treasure_freead_cancel_detail1"),
                        null);
                }
                else
                {
                    GUISystemPanel.instance.OpenWithString(
                        DataManager.instance.String.Get("ui_appreview_title"),
                        DataManager.instance.String.Get("treasure_freead_cancel_detail"),
                        null);
                }
            };
        // A connecting overlay covers the wait until the ad callback closes it.
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting, false);
        XCSingleton<AdsManager>.instance.PlayAdFullScreen();
        // Records an analytics retention event.
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Shop Ads");
    }

    /// <summary>
    /// Opens the timed free box named in user data. It closes this panel, starts the reveal and
    /// asks it to play an ad after the last reward. It then records the opening with price 0 and
    /// the current Unix time, applies it locally and sends it.
    /// </summary>
    public void FreeOpenBtnClicked()
    {
        TreasureBoxData tbData = DataManager.instance.TreasureBox.GetTreasureBoxData(XCSingleton<UserDataManager>.instance.UserData.FreeTreasureName);

        // 보상 정보를 받아온다.
        List<RewardData> tr = DataManager.instance.TreasureBox.OpenTreasureBox(tbData);

        // 보물상자창을 닫는다.
        ClosePanel();             

        // 보물상자의 데이터를 정의한다.
        m_treasureOpenPanel.SetData(tbData, tr);

        // 보물상자 열기 연출을 시작한다.
        m_treasureOpenPanel.PlayBoxOpen();
        m_treasureOpenPanel.ShowAdAtLast();

        // 보상 정보를 UserData에 넣는다.
        c2s.TreasureOpen.TreasureOpenInfo info = new c2s.TreasureOpen.TreasureOpenInfo();
        info.box_id = tbData.ID;
        info.price_type = (int)tbData.PriceType;
        info.price_param = 0;
        info.open_time = XCSingleton<TimeManager>.instance.CurUnixTime;
        foreach (RewardData data in tr)
        {
            c2s.Reward reward = new c2s.Reward();
            reward.type = (int)data.Type;
            // Reward parameters pass through the user data manager's conversion before they go
            // into the packet.
            reward.param1 = XCSingleton<UserDataManager>.instance.ConvertRewardParam1(data.Type, data.Param1);
            reward.param2 = XCSingleton<UserDataManager>.instance.ConvertRewardParam2(data.Type, data.Param2);
            info.rewards.Add(reward);
        }
        // Rewards are applied locally before the session check, so they are granted whatever the
        // network result.
        XCSingleton<UserDataManager>.instance.OnTreasureOpen(info);

        // 세션을 체크하고
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((result) =>
            {
                // 패킷을 보낸다.
                TreasureOpen treasureOpenPacket = new TreasureOpen();
                treasureOpenPacket.session_key = XCSingleton<SessionManager>.instance.SessionKey;
                treasureOpenPacket.infos.Add(info);
                // If the session check fails, the packet goes to the sync manager's error handling
                // instead of being sent.
                if (result == true)
                {
                    XCSingleton<NetworkManager>.instance.SendPacket(
                        treasureOpenPacket,
                        null,
                        false);
                }
                else
                {
                    XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(treasureOpenPacket);
                }
            } );

        // The preference defaults to 1, so notifications are scheduled unless the player turned
        // them off.
        if (PlayerPrefs.GetInt("push_notification_enabled", 1) == 1) {
            // The local notification fires after the full free box wait of TreasureOpenSeconds.
            var sa_local_push = new AndroidNotificationBuilder(SA.Common.Util.IdFactory.NextId, DataManager.instance.String.Get("push_treasure_title"), DataManager.instance.String.Get("push_treasure_description"), DataManager.instance.Common.TreasureOpenSeconds);
            sa_local_push.SetIconName("local_push");
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(sa_local_push);
        }
    }

    /// <summary>
    /// Cash boxes are checked against essence and gold boxes against gold. If the price is higher
    /// than the balance, the matching shop opens and this panel closes; otherwise a yes/no dialog
    /// asks to buy. Any other price type is bought directly, with no check or dialog.
    /// </summary>
    public void BuyOpenBtnClicked( TreasureBoxData boxData )
    {
        // 무료 상자가 아닌 경우 가격을 체크한다.
        m_boxData = boxData;
        switch (boxData.PriceType)
        {
            case TreasureBoxData.PriceType_e.TPT_CASH:                
                // A price equal to the balance counts as affordable; only a higher price sends the
                // player to the shop.
                if (boxData.PriceParam > XCSingleton<UserDataManager>.instance.UserData.Essence)
                {
                    GUICashShopPanel.instance.OpenPanel();
                    ClosePanel();
                }
                else
                {
                    StringData sData = DataManager.instance.String;
                    // The question text fills in &price, &money and &name. The price uses the n0
                    // format, so 1500 shows with a group separator, e.g. 1,500 under an English
                    // culture.
                    GUIYesOrNoPanel.instance.OpenPanel( 
                        sData.Get("ui_yesorno_buy_title"),
                        sData.Get("ui_yesorno_buy_ask").Replace("&price", boxData.PriceParam.ToString("n0")).Replace("&money", GUICommon.TreasurePriceTypeString(boxData.PriceType)).Replace("&name", sData.Get(boxData.DisplayName)),
                        sData.Get("ui_common_cancel"), sData.Get("ui_common_buy"));
                    // The handler buys m_boxData, which is set at the top of this method.
                    GUIYesOrNoPanel.instance.windowBtnEvent += YesOrNoPanel_windowBtnEvent;
                }                
                break;
            case TreasureBoxData.PriceType_e.TPT_GOLD:
                if (boxData.PriceParam > XCSingleton<UserDataManager>.instance.UserData.Gold)
                {
						GUIGoldShopPanel.instance.OpenPanel();
                    ClosePanel();
                }
                else
                {
                    StringData sData = DataManager.instance.String;
                    GUIYesOrNoPanel.instance.OpenPanel(
                        sData.Get("ui_yesorno_buy_title"),
                        sData.Get("ui_yesorno_buy_ask").Replace("&price", boxData.PriceParam.ToString("n0")).Replace("&money", GUICommon.TreasurePriceTypeString(boxData.PriceType)).Replace("&name", sData.Get(boxData.DisplayName)),
                        sData.Get("ui_common_cancel"), sData.Get("ui_common_buy"));
                    GUIYesOrNoPanel.instance.windowBtnEvent += YesOrNoPanel_windowBtnEvent;
                }
                break;
            default:
                BuyTreasureBox(m_boxData);
                break;
        }        
    }

    /// <summary>
    /// Closes the dialog for either answer. Index 1 is the second button, labeled buy, and only
    /// that button buys.
    /// </summary>
    void YesOrNoPanel_windowBtnEvent(GUIYesOrNoPanel panel, int index)
    {
        panel.ClosePanel();
        if (index == 1)
        {
            BuyTreasureBox(m_boxData);
        }
    }

    /// <summary>
    /// Shared opening steps for bought boxes and the ad box; box IDs 1 to 4 each record their own
    /// analytics event.
    /// </summary>
    private void BuyTreasureBox(TreasureBoxData boxData, bool isFreeBox = true)
    {
        if (boxData != null)
        {
            switch (boxData.ID)
            {
                case 1: IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Buy Gold Box"); break;
                case 2: IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Buy Ruby Box 2"); break;
                case 3: IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Buy Ruby Box 1"); break;
                case 4: IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Buy Free Box"); break;
            }
        }

        // 보상 정보를 받아온다.
        List<RewardData> tr = DataManager.instance.TreasureBox.OpenTreasureBox(boxData);

        // 보물상자창을 닫는다.
        ClosePanel();             

        // 보상 정보를 UserData에 넣는다.
        c2s.TreasureOpen.TreasureOpenInfo info = new c2s.TreasureOpen.TreasureOpenInfo();
        // The packet carries the box's real price, whereas the free timer path sends 0.
        info.box_id = boxData.ID;
        info.price_type = (int)boxData.PriceType;
        info.price_param = boxData.PriceParam;
        // With isFreeBox true the open time is now. When false, as for the ad box, it is the
        // stored LastTreasureTime ticks converted to a Unix timestamp.
        if( isFreeBox )
        {
            info.open_time = XCSingleton<TimeManager>.instance.CurUnixTime;                      
        }
        else
        {
            info.open_time = TimeUtil.DateTimeToUnixTimeStamp( new DateTime(XCSingleton<UserDataManager>.instance.UserData.LastTreasureTime) );
        }
        
        foreach (RewardData data in tr)
        {
            c2s.Reward reward = new c2s.Reward();
            reward.type = (int)data.Type;
            reward.param1 = XCSingleton<UserDataManager>.instance.ConvertRewardParam1(data.Type, data.Param1);
            reward.param2 = XCSingleton<UserDataManager>.instance.ConvertRewardParam2(data.Type, data.Param2);
            info.rewards.Add(reward);
        }

        // 보물상자의 데이터를 정의한다.
        m_treasureOpenPanel.SetData(boxData, tr);

        // 보물상자 열기 연출을 시작한다.
        m_treasureOpenPanel.PlayBoxOpen();

        // On this path the reveal starts before the rewards are applied locally; the network send
        // still comes after both.
        XCSingleton<UserDataManager>.instance.OnTreasureOpen(info);

        // 세션을 체크하고
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((result) =>
            {
                // 패킷을 보낸다.
                TreasureOpen treasureOpenPacket = new TreasureOpen();
                treasureOpenPacket.session_key = XCSingleton<SessionManager>.instance.SessionKey;
                treasureOpenPacket.infos.Add(info);
                if (result == true)
                {
                    XCSingleton<NetworkManager>.instance.SendPacket(
                        treasureOpenPacket,
                        null,
                        false);
                }
                else
                {
                    XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(treasureOpenPacket);
                }
            } );
    }

    private void ServerErrorOccured()
    {
        // Shows the server loading panel in its failure state.
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Fail);
    }

    /// <summary>
    /// Activates the panel, refreshes the box list and initializes the item slots on the first open
    /// only. It plays a timer sound while the free box is locked, then triggers the open animation.
    /// </summary>
    public void OpenPanel()
    {
        // 패널을 연다.
        gameObject.SetActive(true);

        m_treasureList.Clear();
        foreach( TreasureBoxData data in DataManager.instance.TreasureBox.GetTreasureBoxList() )
        {
            m_treasureList.Add( data );
        }

        // Items keep the data from their first Init; later opens refresh only the list.
        if( m_guiTreasureBoxItems == null )
        {
            // Looked up after activation, because the lookup without includeInactive skips
            // inactive objects.
            m_guiTreasureBoxItems = GetComponentsInChildren<GUITreasureBoxItem>();
            for (int i = 0; i < m_guiTreasureBoxItems.Length; ++i)
            {
                if (m_guiTreasureBoxItems[i] == null)
                {
                    continue;
                }

                m_guiTreasureBoxItems[i].Init(this);
            }
        }

        if (XCSingleton<UserDataManager>.instance.UserData.TreasureOpenRemainTime > 0) XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("timer_on");

        // DontRequireReceiver avoids an error when no component on this object handles the
        // message.
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Only triggers the close animation; the panel object is not deactivated here.
    /// </summary>
    public void ClosePanel()
    {
        // 패널을 닫는다.
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }
}
