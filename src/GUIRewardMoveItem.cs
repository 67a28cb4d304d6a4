/*
 * A reward icon that flies from where it spawns to the matching currency icon on the lobby user
 * info panel, then credits that panel and destroys itself. SetReward sets the sprite and count,
 * aims the tween, and registers the item with the panel. TweenFinished reports gold, essence or a
 * heart, unregisters the item and destroys it. For other reward types the tween target is left as
 * it was and nothing is credited.
 */
using UnityEngine;
using MagneticPuzzle;

public class GUIRewardMoveItem : MonoBehaviour
{
    public TweenPosition m_tweenPosition;
    public UISprite m_sprite;
    public UISprite[] m_subSprites;
    public UILabel m_label;

    REWARD_TYPE m_rewardType;
    public REWARD_TYPE rewardType
    {
        get
        {
            return m_rewardType;
        }
    }

    void Awake()
    {
        // The target icon positions are world positions, so the tween runs in world space.
        m_tweenPosition.worldSpace = true;
        // This replaces any assigned array with every UISprite in the hierarchy, including one on
        // this object itself.
        m_subSprites = GetComponentsInChildren<UISprite>();
    }

    public void SetReward(REWARD_TYPE type, string param1, string param2)
    {
        m_rewardType = type;
        // The sprite name is also copied to every sub-sprite, and param1 becomes the count label.
        m_sprite.spriteName = GUICommon.RewardTypeSpriteName(type, param1, param2);
        if (m_subSprites != null)
        {
            for (int i = 0; i < m_subSprites.Length; i++)
            {
                m_subSprites[i].spriteName = m_sprite.spriteName;
            }
        }
        m_label.text = param1;

        // The flight starts from wherever the item currently is.
        m_tweenPosition.SetStartToCurrentValue();
        switch (type)
        {
            case REWARD_TYPE.RT_GOLD:
                m_tweenPosition.to = XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.m_goldSprite.transform.position;
                break;
            case REWARD_TYPE.RT_ESSENCE:
                m_tweenPosition.to = XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.m_crystalSprite.transform.position;
                break;
            case REWARD_TYPE.RT_HEART:
                m_tweenPosition.to = XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.m_heartSprite.transform.position;
                break;
            default:
                break;
        }

        XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.AddRewardMoveItem(this);
    }

    public void TweenFinished()
    {
        switch (m_rewardType)
        {
            case REWARD_TYPE.RT_GOLD:
                XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.GotGold();
                break;
            case REWARD_TYPE.RT_ESSENCE:
                XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.GotCash();
                break;
            case REWARD_TYPE.RT_HEART:
                XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.GotHeart();
                break;
            default:
                break;
        }

        XCSingleton<LobbyGUIManager>.instance.m_userInfoPanel.RemoveRewardMoveItem(this);
        Object.Destroy(gameObject);
    }
}
