/*
 * Shows the player's heart, gold and essence counts and the heart refill timer, refreshing them
 * from user data every frame in Update. Reward items flying towards the panel register through
 * AddRewardMoveItem and RemoveRewardMoveItem. While an item of a given type is listed, that
 * counter is not refreshed and keeps its last text. The Got methods play the tweens under each
 * counter's sprite, and the Open methods pass button clicks on to the panels' singletons.
 */
using UnityEngine;
using c2s;

public class GUIUserInfoPanel : MonoBehaviour
{
    public UILabel				m_heartNumber;
    public UILabel				m_heartTimeLabel, m_heartFullLabel;
    public UISprite				m_heartSprite;
    public UILabel				m_goldNumber;
    public UISprite				m_goldSprite;
    public UILabel				m_crystalNumber;
    public UISprite				m_crystalSprite;
    
    /// <summary>
    /// Reward items currently in flight. Duplicates are allowed, and each Remove call drops only
    /// one occurrence.
    /// </summary>
    System.Collections.Generic.List<GUIRewardMoveItem> m_rewardMoveItems = new System.Collections.Generic.List<GUIRewardMoveItem>();
    
    public void AddRewardMoveItem(GUIRewardMoveItem item)
    {
        m_rewardMoveItems.Add(item);
    }
    
    public void RemoveRewardMoveItem(GUIRewardMoveItem item)
    {
        m_rewardMoveItems.Remove(item);
    }
    
    void Update()
    {
        bool heart = true;
        bool gold = true;
        bool essence = true;
        
        // Any listed item of a type freezes that counter for this frame. Types other than the
        // three checked here have no effect.
        for (int i = 0; i < m_rewardMoveItems.Count; i++)
        {
            if (m_rewardMoveItems[i].rewardType == REWARD_TYPE.RT_HEART)
            {
                heart = false;
            }
            else if (m_rewardMoveItems[i].rewardType == REWARD_TYPE.RT_GOLD)
            {
                gold = false;
            }
            else if (m_rewardMoveItems[i].rewardType == REWARD_TYPE.RT_ESSENCE)
            {
                essence = false;
            }
        }
        
        if (heart == true)
        {
            // The n0 format uses the current culture's group separators and no decimals, so 12345
            // becomes 12,345 under an English culture.
            m_heartNumber.text = XCSingleton<UserDataManager>.instance.UserData.Heart.ToString("n0");
            
            // When hearts are full, the timer label is hidden and the localized full text is shown
            // in its place.
            if (XCSingleton<UserDataManager>.instance.UserData.IsHeartFull == true)
            {
                m_heartFullLabel.text = DataManager.instance.String.Get("ui_heart_full");
                m_heartTimeLabel.enabled = false;
                m_heartFullLabel.enabled = true;
            }
            else
            {
                // HeartUpdateRemainTime is read as a tick count.
                System.TimeSpan time = new System.TimeSpan(XCSingleton<UserDataManager>.instance.UserData.HeartUpdateRemainTime);
                
                m_heartTimeLabel.enabled = true;
                m_heartFullLabel.enabled = false;
                // Minutes are not wrapped into hours: 754 seconds shows 12:34, and 75 minutes
                // shows 75:00.
                m_heartTimeLabel.text = ((int)time.TotalMinutes).ToString("D2") + ":" + time.Seconds.ToString("D2");
            }
        }

        if (gold == true)
        {
            m_goldNumber.text = XCSingleton<UserDataManager>.instance.UserData.Gold.ToString("n0");;
        }

        if (essence == true)
        {
            m_crystalNumber.text = XCSingleton<UserDataManager>.instance.UserData.Essence.ToString("n0");
        }
    }
    
    public void OpenHeartPanel()
    {
        GUIHeartPanel.instance.OpenPanel();
    }
    
    public void OpenGoldBuyPanel()
    {
        GUIGoldShopPanel.instance.OpenPanel();
    }
    
    public void OpenCashBuyPanel()
    {
        GUICashShopPanel.instance.OpenPanel();
    }
    
    public void GotHeart()
    {
        // This plays the tweeners on the sprite and its children forward. GetComponentsInChildren
        // without the includeInactive argument skips inactive children.
        UITweener[] tweens = m_heartSprite.GetComponentsInChildren<UITweener>();
        
        foreach (UITweener tween in tweens)
        {
            tween.PlayForward();
        }
    }
    
    public void GotGold()
    {
        UITweener[] tweens = m_goldSprite.GetComponentsInChildren<UITweener>();
        
        foreach (UITweener tween in tweens)
        {
            tween.PlayForward();
        }
    }
    
    public void GotCash()
    {
        UITweener[] tweens = m_crystalSprite.GetComponentsInChildren<UITweener>();
        
        foreach (UITweener tween in tweens)
        {
            tween.PlayForward();
        }
    }
}
