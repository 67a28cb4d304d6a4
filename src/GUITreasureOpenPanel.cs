/*
 * Reward reveal shown after a treasure box opens. SetData stores the box and its rewards.
 * PlayBoxOpen activates the panel and runs a coroutine that shows the rewards one at a time,
 * waiting for a skip tap after each. When all are shown, it fires and clears the close event and
 * hides itself. If ShowAdAtLast was called, it then plays a full-screen ad once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUITreasureOpenPanel : MonoBehaviour
{
    public delegate void WindowCloseEvent();

    public Animator m_animator;

    public UISprite m_boxSprite;

    public GameObject m_goldObject;
    public UILabel m_goldLabel;

    public GameObject m_cashObject;
    public UILabel m_cashLabel;

    public GameObject m_cardPrefab;
    public GameObject m_cardObject;
    public Transform m_cardIconRoot;
    /// <summary>
    /// One card icon instance, created in Awake and reused for every character reward.
    /// </summary>
    private GUICharacterListItem m_cardIcon;
    public UILabel m_cardNumLabel;
    public UILabel m_cardNameLabel;

    public GameObject m_boosterObject;
    public UISprite m_boosterIcon;
    public UILabel m_boosterNumLabel;
    public UILabel m_boosterNameLabel;

    TreasureBoxData m_boxData;
    List<RewardData> m_rewards;
    bool m_isShowAdAtLast = false;

    /// <summary>
    /// The coroutine sets m_waitForSkip while it waits for a tap. SkipBtnClicked sets m_skipClicked
    /// only during that wait, and the coroutine clears both flags before the next reward.
    /// </summary>
    bool m_waitForSkip = false;
    bool m_skipClicked = false;

    /// <summary>
    /// Cleared after it fires, so handlers run for a single reveal only.
    /// </summary>
    public event WindowCloseEvent windowCloseEvent;

    void Awake()
    {
        m_cardIcon = Instantiate(m_cardPrefab).GetComponent<GUICharacterListItem>();
        // The local transform is reset after parenting so the icon sits at the root's origin at
        // unit scale.
        m_cardIcon.transform.parent = m_cardIconRoot;
        m_cardIcon.transform.localPosition = Vector3.zero;
        m_cardIcon.transform.localRotation = Quaternion.identity;
        m_cardIcon.transform.localScale = Vector3.one;
    }

    public void SetBoxClosedImage()
    {
        m_boxSprite.spriteName = m_boxData.ClosedImage;
    }

    public void SetBoxOpenImage()
    {
        m_boxSprite.spriteName = m_boxData.OpenImage;
    }

    /// <summary>
    /// Must be called before PlayBoxOpen, since the coroutine reads m_rewards and the box image
    /// setters read m_boxData.
    /// </summary>
    public void SetData(TreasureBoxData boxData, List<RewardData> rewards)
    {
        m_boxData = boxData;
        m_rewards = rewards;
        SetBoxClosedImage();
    }

    public void ShowAdAtLast()
    {
        m_isShowAdAtLast = true;
    }

    public void PlayBoxOpen()
    {
        // Returns while a reveal is already showing, so that reveal is not restarted.
        if (gameObject.activeInHierarchy)
            return;

        gameObject.SetActive(true);

        // Reward objects are hidden first so nothing from an earlier reveal shows before the first
        // reward.
        DisableRewardObjects();

        StartCoroutine(BoxOpenProcess());
    }

    void DisableRewardObjects()
    {
        m_goldObject.SetActive(false);
        m_cashObject.SetActive(false);
        m_cardObject.SetActive(false);
        m_boosterObject.SetActive(false);
    }

    IEnumerator BoxOpenProcess()
    {
        m_waitForSkip = false;
        m_skipClicked = false;

        XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("reward_get");
        yield return new WaitForSeconds(0.9f);

        for (int i = 0; i < m_rewards.Count; ++i)
        {
            bool validReward = SetRewardInfo(i);

            // Rewards of other types are skipped, with no animation or wait.
            if (validReward == true)
            {
                m_animator.Play("Box_Item", -1, 0f);
                yield return new WaitForSeconds(1.0f);

                // Taps count only after the item animation has played for a second.
                m_waitForSkip = true;
                while (m_skipClicked == false)
                {
                    yield return new WaitForEndOfFrame();
                }
                m_skipClicked = false;
                m_waitForSkip = false;
            }
        }

        if (windowCloseEvent != null)
        {
            windowCloseEvent();
        }
        windowCloseEvent = null;
        gameObject.SetActive(false);

        // The flag is cleared so the ad plays after this reveal only.
        if (m_isShowAdAtLast)
        {
            m_isShowAdAtLast = false;
            XCSingleton<AdsManager>.instance.PlayAdFullScreen();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Shop Ads");
        }
    }

    public void SkipBtnClicked()
    {
        if (m_waitForSkip == false)
            return;
        m_skipClicked = true;
    }

    /// <summary>
    /// Hides all reward groups and shows the one for the reward's type. Param1 is the displayed
    /// count; for characters and boosters, Param2 selects the data entry. Returns false for any
    /// other type.
    /// </summary>
    bool SetRewardInfo(int index)
    {
        RewardData rData = m_rewards[index];

        DisableRewardObjects();

        switch (rData.Type)
        {
            case REWARD_TYPE.RT_GOLD:
                m_goldObject.SetActive(true);
                m_goldLabel.text = "X" + rData.Param1;
                
                break;
            case REWARD_TYPE.RT_ESSENCE:
                m_cashObject.SetActive(true);
                m_cashLabel.text = "X" + rData.Param1;
                break;
            case REWARD_TYPE.RT_CHAR:
                m_cardObject.SetActive(true);
                CharacterData cData = DataManager.instance.Character.GetCharacterData(rData.Param2);
                m_cardIcon.SetCharacterData(cData);
                m_cardIcon.SetCardBack();
                m_cardNameLabel.text = DataManager.instance.String.Get(cData.DispalyName);
                m_cardNumLabel.text = "x" + rData.Param1;
                break;
            case REWARD_TYPE.RT_BOOSTER:
                m_boosterObject.SetActive(true);
                BoosterData bData = DataManager.instance.Booster.GetBoosterData(rData.Param2);
                m_boosterIcon.spriteName = bData.IconName;
                m_boosterNameLabel.text = DataManager.instance.String.Get(bData.UIName);
                m_boosterNumLabel.text = "X" + rData.Param1;
                break;
            default:
                return false;
        }

        return true;
    }
}
