/*
 * Displays one day of a daily reward list and grants that day's rewards. InitListItem fills the
 * labels from the first reward only and switches the check mark and background according to
 * isChecked. GetReward adds every reward of the day through UserDataManager, saves the user data
 * and then sends a GoldBuy packet with shop id 0.
 */
using UnityEngine;
using GameDataEditor;

public class GUIDailyRewardListItem : MonoBehaviour
{
    /// <summary>
    /// DAY나타낼 라벨
    /// </summary>
    public UILabel m_dayLabel;

    /// <summary>
    /// 보상받을 보상의 이미지
    /// </summary>
    public UISprite m_rewardBgSprite;
    public UISprite m_rewardSprite;
    public UILabel m_rewardLabel;

    /// <summary>
    /// 제거될 이미지
    /// </summary>
    public GameObject m_checkObject;

    DailyData m_dailyData;

    public void InitListItem(DailyData dailyData, bool isChecked)
    {
        m_dailyData = dailyData;

        // For example, data with ID 3 is labelled DAY 3.
        m_dayLabel.text = "DAY " + dailyData.ID;
        m_rewardSprite.spriteName = GUICommon.RewardTypeSpriteName(dailyData.DailyRewards[0].Type, dailyData.DailyRewards[0].Param1, dailyData.DailyRewards[0].Param2);
        m_rewardLabel.text = "X " + GUICommon.RewardToString(dailyData.DailyRewards[0].Type, dailyData.DailyRewards[0].Param1, dailyData.DailyRewards[0].Param2);
        
        m_checkObject.SetActive(isChecked);

        if (isChecked)
        {
            // Checked days use a different background sprite from unchecked ones.
            m_rewardBgSprite.spriteName = "button_1";
        }
        else
        {
            m_rewardBgSprite.spriteName = "button_7";
        }
    }

    public void GetReward()
    {
        // Unlike the display, this grants every reward of the day, not only the first.
        for (int count = 0; count < m_dailyData.DailyRewards.Length; ++count)
        {
            DailyData.DailyReward reward = m_dailyData.DailyRewards[count];
            XCSingleton<UserDataManager>.instance.AddReward(reward.Type, 
                XCSingleton<UserDataManager>.instance.ConvertRewardParam1(reward.Type, reward.Param1), 
                XCSingleton<UserDataManager>.instance.ConvertRewardParam2(reward.Type, reward.Param2));
        }

        // goldbuy 가 보상정보가 있어서 사용함
        c2s.GoldBuy goldBuy = new c2s.GoldBuy();
        goldBuy.session_key = "get reward";
        goldBuy.shop_id = 0;        // Daily 보상

        XCSingleton<UserDataManager>.instance.SaveUserData();

        XCSingleton<NetworkManager>.instance.SendPacket(goldBuy);
    }
}
