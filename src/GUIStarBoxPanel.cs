/*
 * Shows a theme's star box: progress of earned stars toward its requirement, its reward and a
 * receive button. SetInfo builds the whole view from the StarBoxData and the user's stage-clear
 * data, so it runs both when data is set and again after a receive. ReceiveBtnClicked applies the
 * reward locally through UserDataManager, refreshes and closes the panel, and then sends the same
 * receive info to the server once the session check reports back.
 */
using UnityEngine;

public class GUIStarBoxPanel : MonoBehaviour
{
    public Texture2D[] m_gaugeTextures;
    public UITexture m_gaugeTexture;
    public UILabel m_barGaugeLabel;
    public UISlider m_barGaugeSlider;

    public GameObject m_effectTweenObject;
    private UITweener[] m_effectTweens;
    public GameObject m_effectLightObject;

    public UISprite m_rewardSprite;
    public UILabel m_rewardLabel;
    public UIButton m_rewardBtn;

    public GameObject m_rewardInfo;
    public GameObject m_receiveInfo;

    private StarBoxData m_starBoxData;

    void Awake()
    {
        // Every tweener on the effect object is collected once, so SetInfo can play or stop them
        // together.
        m_effectTweens = m_effectTweenObject.GetComponents<UITweener>();
    }

    public void SetStarBoxData(StarBoxData starBoxData)
    {
        m_starBoxData = starBoxData;
        SetInfo();
    }

    void SetInfo()
    {
        int needstarnum = m_starBoxData.NeedStar;
        int nowstarnum = XCSingleton<UserDataManager>.instance.StageClearData.GetThemeStarNum(m_starBoxData.ThemeName);

        // The float cast keeps the ratio fractional, and the ratio may exceed 1 when more stars
        // are earned than needed. Each 0.2 band picks one of five textures: 7 of 10 gives 0.7 and
        // index 3, while exactly 0.4 falls to index 1 because the tests are strict.
        float gauge = (float)nowstarnum / needstarnum;
        if (gauge > 0.8f)
        {
            m_gaugeTexture.mainTexture = m_gaugeTextures[4];
        }
        else if (gauge > 0.6f)
        {
            m_gaugeTexture.mainTexture = m_gaugeTextures[3];
        }
        else if (gauge > 0.4f)
        {
            m_gaugeTexture.mainTexture = m_gaugeTextures[2];
        }
        else if (gauge > 0.2f)
        {
            m_gaugeTexture.mainTexture = m_gaugeTextures[1];
        }
        else
        {
            m_gaugeTexture.mainTexture = m_gaugeTextures[0];
        }
        m_barGaugeSlider.sliderValue = gauge;
        // The label is capped at the requirement, so 12 of 10 stars reads "10/10" while the slider
        // still gets 1.2.
        m_barGaugeLabel.text = Mathf.Min(nowstarnum, needstarnum) + "/" + needstarnum;
        m_gaugeTexture.enabled = true;

        StarBoxInfo userStarBoxInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStarBoxInfo(m_starBoxData.InternalName);
        bool isReceived = (userStarBoxInfo != null && userStarBoxInfo.Received);

        // With no stars the gauge texture is hidden; a received box is hidden here but shown again
        // as full just below.
        if (nowstarnum == 0 || isReceived)
        {
            m_gaugeTexture.enabled = false;
        }

        m_rewardInfo.SetActive(true);
        m_receiveInfo.SetActive(false);
        // A received box shows the full texture and swaps the reward info for the receive info.
        if (isReceived)
        {
            m_gaugeTexture.enabled = true;
            m_gaugeTexture.mainTexture = m_gaugeTextures[4];
            m_rewardInfo.SetActive(false);
            m_receiveInfo.SetActive(true);
        }

        // Effects and the button turn on only when the requirement is met and the box has not been
        // received.
        if (nowstarnum >= needstarnum && !isReceived)
        {
			foreach (UITweener tween in m_effectTweens)
            {
                tween.PlayForward();
            }
            m_effectLightObject.SetActive(true);
            m_rewardBtn.isEnabled = true;
        }
        else
        {
			foreach (UITweener tween in m_effectTweens)
			{
                // Disabling the tweeners stops them from updating any further.
                tween.enabled = false;
            }
            m_effectLightObject.SetActive(false);
            m_rewardBtn.isEnabled = false;
        }

        m_rewardSprite.spriteName = GUICommon.RewardTypeSpriteName(m_starBoxData.Reward.Type, string.Empty, string.Empty);
        m_rewardLabel.text = GUICommon.RewardToString(m_starBoxData.Reward.Type, m_starBoxData.Reward.Param1, m_starBoxData.Reward.Param2);
    }

    public void OpenPanel(StarBoxData starBoxData)
    {
        gameObject.SetActive(true);

        SetStarBoxData(starBoxData);
    }

    public void ClosePanel()
    {
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public void ReceiveBtnClicked()
    {
        // The reward animation starts from the button before the data changes.
        XCSingleton<LobbyGUIManager>.instance.CreateRewardMoveItem(m_starBoxData.Reward, m_rewardBtn.transform);

        c2s.StarBoxReceive.StarBoxReceiveInfo info = new c2s.StarBoxReceive.StarBoxReceiveInfo();
        info.starbox_id = m_starBoxData.ID;
        info.receive_time = XCSingleton<TimeManager>.instance.CurUnixTime;

        info.reward = new c2s.Reward();
        info.reward.type = (int)m_starBoxData.Reward.Type;
        // Reward parameters go through UserDataManager's converters before being put into the
        // packet.
        info.reward.param1 = XCSingleton<UserDataManager>.instance.ConvertRewardParam1(m_starBoxData.Reward.Type, m_starBoxData.Reward.Param1);
        info.reward.param2 = XCSingleton<UserDataManager>.instance.ConvertRewardParam2(m_starBoxData.Reward.Type, m_starBoxData.Reward.Param2);

        XCSingleton<UserDataManager>.instance.OnStarBoxReceive(info);

        // The refresh runs after the local receive, so the view reflects the updated user data
        // before the panel closes.
        SetInfo();
        ClosePanel();

        // The callback runs later, and the info object built above is captured so the server gets
        // the same values that were applied locally.
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(delegate(bool success)
        {
            c2s.StarBoxReceive sendPacket = new c2s.StarBoxReceive();
            sendPacket.session_key = XCSingleton<SessionManager>.instance.SessionKey;
            sendPacket.infos.Add(info);

            if (success)
            {
                XCSingleton<NetworkManager>.instance.SendPacket(sendPacket, null, false);
            }
            else
            {
                // When the session check fails, the packet goes to the sync manager instead of
                // being sent.
                XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(sendPacket);
            }
        });
    }
}
