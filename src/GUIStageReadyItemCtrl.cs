/*
 * Shows one booster slot on the stage-ready screen and lets the player toggle it for the next
 * play. Init reads the user's booster info and open state, decides whether the slot is locked,
 * shows either the owned count or a plus marker, and restores the last choice from PlayerPrefs
 * under a "booster_" plus internal-name key. A tap goes through OnClick to Select or Unselect,
 * which write that key back. Selecting with none owned asks the stage info controller to open the
 * buy panel, unless the booster is time-priced. SetStageInfoCtrl must run before any tap or hold,
 * since Select and Update call into that controller.
 */
using UnityEngine;

public class GUIStageReadyItemCtrl : MonoBehaviour
{
    public UISprite m_itemSprite;
    public UISprite m_npcIconSprite;
    public UILabel m_itemNumber;
    public GameObject m_checkObject;
    public GameObject m_plusObject;
    public GameObject m_freeObject;
    public GameObject m_lockObject;
    public UISprite m_slotSprite;

    private BoosterData m_boosterData;
    private BoosterInfo m_boosterInfo;
    private GUIStageInfoCtrl m_stageInfo;
    private bool m_isLocked;
    private bool m_isSelected;

    private bool m_isPressed;
    private bool m_isLongPress;
    private float m_pressTimeCnt;

	public GUIBuyBoosterCtrl m_buyBoosterCtrl;

	private bool m_isBoosterOpen = true;



	public BoosterData BoosterData { get { return m_boosterData; } }

    public GUIGameStageInfo GameStageInfo { get; set; }

    public void SetStageInfoCtrl(GUIStageInfoCtrl stageInfo)
    {
        m_stageInfo = stageInfo;
    }

    public void Init(BoosterData boosterData, bool isLockedStage)
    {
        m_boosterData = boosterData;
        // Null when the user has no record for this booster, and every later check treats that the
        // same as owning zero.
        m_boosterInfo = XCSingleton<UserDataManager>.instance.Booster.GetBoosterInfo(m_boosterData.InternalName);
        if (m_npcIconSprite != null)
        {
            m_npcIconSprite.spriteName = boosterData.NpcIconName;
        }
        m_itemSprite.spriteName = boosterData.IconName;
        m_itemNumber.gameObject.SetActive(false);
        m_checkObject.SetActive(false);
        m_plusObject.SetActive(false);

        m_isLocked = false;

		m_isBoosterOpen = XCSingleton<UserDataManager>.instance.Booster.IsBoosterOpen(m_boosterData);

        // The slot locks for a time-priced booster with no user record, a booster that is not
        // open, or a locked stage. For example, an open booster on an unlocked stage with
        // PriceType BPT_TIME and no record is still locked and greyed.
        if ((m_boosterInfo == null && m_boosterData.PriceType == BoosterData.PRICE_TYPE.BPT_TIME) || !m_isBoosterOpen || isLockedStage)
        {
            m_lockObject.SetActive(true);
            m_itemSprite.color = new Color(0.7647059f, 0.7647059f, 0.7647059f);
            m_isLocked = true;
        }
        else
        {
            m_lockObject.SetActive(false);
            m_itemSprite.color = Color.white;
        }

        // The free badge needs a record, a free booster available and zero owned, and it is shown
        // even on locked slots.
        if (m_boosterInfo != null && m_boosterInfo.FreeBoosterAvailable && m_boosterInfo.Count == 0)
        {
            m_freeObject.SetActive(true);
        }
        else
        {
            m_freeObject.SetActive(false);
        }
        // Locked slots show neither the count nor the plus marker.
        if (!m_isLocked)
        {
            if (m_boosterInfo != null && m_boosterInfo.Count > 0)
            {
                m_itemNumber.text = m_boosterInfo.Count.ToString();
                m_itemNumber.gameObject.SetActive(true);
            }
            else
            {
                m_plusObject.SetActive(true);
            }
        }

        if (m_isBoosterOpen && !m_isLocked)
        {
            // A stored 1 means the player chose this booster last time; a missing key reads as 0.
            int fromSettings = PlayerPrefs.GetInt("booster_" + m_boosterData.InternalName, 0);
            bool selected = fromSettings == 1 ? true : false;
            // A stored choice is restored only while at least one is still owned; otherwise
            // Unselect writes 0 back, so a used-up booster starts unselected next time.
            if (selected && m_boosterInfo != null && m_boosterInfo.Count > 0)
            {
                Select();
            }
            else
            {
                Unselect();
            }
        }
        else
        {
            Unselect();
        }
    }
    public bool IsSelected
    {
        get { return m_isSelected; }
    }


    void OnClick()
    {
        // The open state is read again on each tap instead of relying on the value from Init.
        m_isBoosterOpen = XCSingleton<UserDataManager>.instance.Booster.IsBoosterOpen(m_boosterData);
        if (!m_isBoosterOpen)
        {
            return;
        }
        if (m_isLocked)
        {
            return;
        }
        // A release that ends a hold arrives while the long-press flag is still set, so it does
        // not toggle the slot.
        if (m_isLongPress)
        {
            return;
        }
        if (m_isSelected)
        {
            Unselect();
        }
        else
        {
            Select();
        }
    }

    void OnPress(bool isDown)
    {
        m_isPressed = isDown;

        if(isDown)
        {
            // Each new press restarts the timer from zero.
            m_pressTimeCnt = 0.0f;
        }
    }

    void Update()
    {
        if(m_isPressed)
        {
            m_pressTimeCnt += Time.deltaTime;
            // The flag makes the tooltip open once per hold, after 0.3 seconds of pressing.
            if(!m_isLongPress && m_pressTimeCnt > 0.3f)
            {
                m_isLongPress = true;
                m_stageInfo.ShowTooltip(this);
            }
        }
        else
        {
            // Only a hold that opened the tooltip closes it on release; short presses skip this.
            if(m_isLongPress)
            {
                m_isLongPress = false;
                m_stageInfo.HideTooltip();
            }
        }
    }

    void Select()
    {
        
        // With at least one owned, the check mark replaces the count, the slot sprite changes and
        // the choice is saved as 1.
        if (m_boosterInfo != null && m_boosterInfo.Count > 0)
        {
            m_isSelected = true;
            m_checkObject.SetActive(true);
            m_itemNumber.gameObject.SetActive(false);
            m_slotSprite.spriteName = "item_slot2";

            PlayerPrefs.SetInt("booster_" + m_boosterData.InternalName, 1);
        }
        else
        {
			// A time-priced booster with none owned cannot be bought here, so the tap does
			// nothing.
			if (m_boosterData.PriceType == BoosterData.PRICE_TYPE.BPT_TIME)
            {
                return;
            }

			// The slot stays unselected here; only the buy panel is opened.
			m_stageInfo.OpenBuyBoosterPanel(m_boosterData);
        }
    }

    void Unselect()
    {
        m_isSelected = false;
        m_checkObject.SetActive(false);
        m_slotSprite.spriteName = "item_slot";
        
        // The count comes back only when something is owned, so a zero-owned slot keeps its plus
        // marker.
        if(m_boosterInfo != null && m_boosterInfo.Count > 0)
        {
            m_itemNumber.gameObject.SetActive(true);
        }
        PlayerPrefs.SetInt("booster_" + m_boosterData.InternalName, 0);
    }
}
