/*
 * Shows the character collection: a grid of list items built from the character data table, a
 * larger detail item for whichever item is selected (name, skill descriptions and action buttons),
 * and a mileage gauge. SetList rebuilds the grid and is the common refresh point. The equip and
 * unequip handlers call it directly, and the treasure, mileage-convert and level-up sub-panels
 * call it through their windowCloseEvent when they close. Each user action first changes local
 * data through UserDataManager, then refreshes the session and sends a matching packet, or hands
 * the packet to ServerSyncManager if the refresh fails. Sub-panels receive the character shown in
 * m_infoItem.
 */
using c2s;
using Google2u;
using UnityEngine;

public class GUICharacterPanel : MonoBehaviour
{
    public Transform m_infoItemRoot;
    /// <summary>
    /// A separate instance of the list-item prefab, created in Awake and used as the detail
    /// display. It is never part of m_itemList.
    /// </summary>
    GUICharacterListItem m_infoItem;

    public UILabel m_nameLabel;
    public UILabel m_activeSkillLabel;
    public UILabel m_activeSkillGaugeLabel;
    public UILabel m_passiveSkillLabel;
    public UIButton m_mileageConvertBtn;
    public UIButton m_equipBtn;
    public UIButton m_unequipBtn;
    public UIButton m_levelupBtn;

    public UIGrid m_grid;
    public GameObject m_listItemPrefab;
    /// <summary>
    /// Pool of grid items that SetList grows but never shrinks. Surplus entries are deactivated
    /// rather than destroyed.
    /// </summary>
    System.Collections.Generic.List<GUICharacterListItem> m_itemList = new System.Collections.Generic.List<GUICharacterListItem>();

    private GUICharacterListItem m_selectedItem;

    public UISlider m_mileageSlider;
    public UILabel m_mileageLabel;
    public GameObject m_mileageFullObject;
    public GameObject m_mileageNotFullObject;

    public GUITreasureOpenPanel m_treasureOpenPanel;
    public GUIMileageConvertPanel m_mileageConvertPanel;
    public GUICharacterLevelUpPanel m_characterLevelUpPanel;

    private void Awake()
    {
        // Setting transform.parent keeps the world position, so the local position, rotation and
        // scale are reset afterwards to place the item exactly at its root.
        m_infoItem = Instantiate(m_listItemPrefab).GetComponent<GUICharacterListItem>();
        m_infoItem.transform.parent = m_infoItemRoot.transform;
        m_infoItem.transform.localPosition = Vector3.zero;
        m_infoItem.transform.localRotation = Quaternion.identity;
        m_infoItem.transform.localScale = Vector3.one;

        // Marks this instance as the detail display rather than a grid entry.
        m_infoItem.SetIsListItem(false);
    }

    public void OpenPanel()
    {
        gameObject.SetActive(true);
        // RequireReceiver makes Unity log an error if no component on this object handles
        // OpenAnimation.
        SendMessage("OpenAnimation", SendMessageOptions.RequireReceiver);

        SetList();
    }
    
    public void ClosePanel()
    {
        // Null entries are skipped, since a destroyed Unity object compares equal to null.
        for (int count = 0; count < m_itemList.Count; count++)
        {
            if (m_itemList[count] == null)
                continue;

            m_itemList[count].SetNewDisable();
        }

        SendMessage("CloseAnimation", SendMessageOptions.RequireReceiver);
    }

    void SetList()
    {
        int index = 0;
        // Creates one grid item per character data entry, in the table's order. Existing items are
        // reused by index, and new ones are created only when the data list is longer than the
        // pool.
        foreach (var data in DataManager.instance.Character.GetCharacterDataList())
        {
            if (index >= m_itemList.Count)
            {
                GUICharacterListItem item = Instantiate(m_listItemPrefab).GetComponent<GUICharacterListItem>();
                item.transform.parent = m_grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;

                item.SetCharacterPanel(this);

                m_itemList.Add(item);
            }

            m_itemList[index].SetCharacterData(data);

            // m_selectedItem is not cleared beforehand, so a previous selection survives a refresh
            // unless the equipped character's item is found, in which case that item takes over.
            if (XCSingleton<UserDataManager>.instance.UserData.EquippedCard == m_itemList[index].CharacterData.ID)
            {
                m_selectedItem = m_itemList[index];
            }

            index++;
        }

        // Items left over from a longer earlier list are hidden, not destroyed.
        for (int count = index; count < m_itemList.Count; count++)
        {
            m_itemList[count].gameObject.SetActive(false);
        }

        // Lays out the grid again after items were added or hidden.
        m_grid.Reposition();

        // Falls back to the first item when nothing was selected before and no item matches the
        // equipped card.
        if (null == m_selectedItem)
        {
            m_selectedItem = m_itemList[0];
        }

        // Reapplies the selection highlight and fills the detail view, which also happens after a
        // refresh triggered by a sub-panel.
        ListItemClicked(m_selectedItem);

        m_mileageFullObject.SetActive(XCSingleton<UserDataManager>.instance.UserData.IsMileageFull);
        m_mileageNotFullObject.SetActive(!XCSingleton<UserDataManager>.instance.UserData.IsMileageFull);
    }

    public void Update()
    {
        // Recomputed every frame, so the gauge follows mileage changes made elsewhere. For
        // example, 30 mileage with a maximum of 100 gives a slider value of 0.3 and the label
        // 30/100.
        m_mileageSlider.value = (float)XCSingleton<UserDataManager>.instance.UserData.CardMileage / (float)DataManager.instance.Common.MileageMax;
        m_mileageLabel.text = XCSingleton<UserDataManager>.instance.UserData.CardMileage.ToString() + "/" + DataManager.instance.Common.MileageMax.ToString();
    }

    public void ListItemClicked(GUICharacterListItem listItem)
    {
        // Only the clicked item ends up highlighted. Items are compared by reference.
        foreach (var item in m_itemList)
        {
            item.SetSelected(listItem == item);
        }

        m_selectedItem = listItem;

        SetInfo(m_selectedItem.CharacterData);
    }

    /// <summary>
    /// Chooses button visibility and skill texts from the user's card entry for this character.
    /// Without an entry, level 1 descriptions are shown, and equip and level-up stay visible but
    /// disabled.
    /// </summary>
    void SetInfo(CharacterData characterData)
    {
        m_infoItem.SetCharacterData(characterData);

        m_nameLabel.text = DataManager.instance.String.Get(characterData.DispalyName);

        CharacterCardInfo cardInfo = XCSingleton<UserDataManager>.instance.CharacterCard.GetCharacterInfo(characterData.InternalName);
        // No card entry: convert and unequip are hidden, and level 1 is used for both skill
        // lookups.
        if (cardInfo == null)
        {
            m_mileageConvertBtn.gameObject.SetActive(false);
            m_unequipBtn.gameObject.SetActive(false);
            m_equipBtn.gameObject.SetActive(true);
            m_levelupBtn.gameObject.SetActive(true);

            m_equipBtn.isEnabled = false;
            m_levelupBtn.isEnabled = false;

            CharacterSkillDataRow activeSkillData = characterData.GetActiveSkill(1);
            if (activeSkillData == null)
            {
                m_activeSkillLabel.text = string.Empty;
            }
            else
            {
                m_activeSkillLabel.text = DataManager.instance.String.Get(activeSkillData._Desc);
            }

            m_activeSkillGaugeLabel.text = string.Empty;

            CharacterSkillDataRow passiveSkillData = characterData.GetPassiveSkill(1);
            if (passiveSkillData == null)
            {
                m_passiveSkillLabel.text = string.Empty;
            }
            else
            {
                m_passiveSkillLabel.text = DataManager.instance.String.Get(passiveSkillData._Desc);
            }
        }
        else
        {
            m_mileageConvertBtn.gameObject.SetActive(true);
            // The equipped state decides which of the two buttons appears, so exactly one of equip
            // and unequip is visible.
            m_unequipBtn.gameObject.SetActive(XCSingleton<UserDataManager>.instance.UserData.EquippedCard == characterData.ID);
            m_equipBtn.gameObject.SetActive(XCSingleton<UserDataManager>.instance.UserData.EquippedCard != characterData.ID);
            m_levelupBtn.gameObject.SetActive(true);

            m_equipBtn.isEnabled = true;
            m_levelupBtn.isEnabled = true;

            // Level-up stays visible but is disabled at or above the maximum level from the level
            // table.
            if (cardInfo.Level >= DataManager.instance.CharacterLevel.MaxLevel)
            {
                m_levelupBtn.isEnabled = false;
            }

            CharacterSkillDataRow activeSkillData = characterData.GetActiveSkill(cardInfo.Level);
            if (activeSkillData == null)
            {
                m_activeSkillLabel.text = string.Empty;
            }
            else
            {
                m_activeSkillLabel.text = DataManager.instance.String.Get(activeSkillData._Desc);
            }

            // The gauge text key is built from the card level, so level 3 looks up
            // skill_active_3level_desc. Level 1 has no gauge text.
            if (cardInfo.Level == 1)
            {
                m_activeSkillGaugeLabel.text = string.Empty;
            }
            else
            {
                m_activeSkillGaugeLabel.text = DataManager.instance.String.Get("skill_active_" + cardInfo.Level.ToString() + "level_desc");
            }

            CharacterSkillDataRow passiveSkillData = characterData.GetPassiveSkill(cardInfo.Level);
            // When this level has no passive skill row, a fixed string key is shown instead.
            if (passiveSkillData == null)
            {
                m_passiveSkillLabel.text = DataManager.instance.String.Get("skill_passive_5level_desc");
            }
            else
            {
                m_passiveSkillLabel.text = DataManager.instance.String.Get(passiveSkillData._Desc);
            }
        }
    }


    /// <summary>
    /// Redeems a full mileage gauge for a free treasure box, which is opened on the client, applied
    /// locally and then reported to the server.
    /// </summary>
    public void MileageBtnClicked()
    {
        // Does nothing until the mileage gauge is full.
        if (!XCSingleton<UserDataManager>.instance.UserData.IsMileageFull)
            return;

        // The box and its rewards are picked on the client. The same box and reward list go to the
        // open panel, the local user data and the packet.
        TreasureBoxData receivedBox = DataManager.instance.TreasureBox.GetFreeTreasureBox(true);
        var rewardList = DataManager.instance.TreasureBox.OpenTreasureBox(receivedBox);

        // SetList runs when the treasure panel closes, refreshing the grid and the gauge after the
        // box is opened.
        m_treasureOpenPanel.windowCloseEvent += SetList;
        m_treasureOpenPanel.SetData(receivedBox, rewardList);
        m_treasureOpenPanel.PlayBoxOpen();
        TreasureOpen.TreasureOpenInfo info = new TreasureOpen.TreasureOpenInfo();
        info.box_id = receivedBox.ID;
        // Records the open as paid with mileage, with the full MileageMax as the price.
        info.price_type = (int)TreasureBoxData.PriceType_e.TPT_MILEAGE;
        info.price_param = DataManager.instance.Common.MileageMax;
        info.open_time = XCSingleton<TimeManager>.instance.CurUnixTime;

        foreach (var reward in rewardList)
        {
            Reward reward_ = new Reward();
            reward_.type = (int)reward.Type;
            // Reward parameters pass through UserDataManager's conversion before going into the
            // packet, the same conversion used for coupon and daily rewards.
            reward_.param1 = XCSingleton<UserDataManager>.instance.ConvertRewardParam1(reward.Type, reward.Param1);
            reward_.param2 = XCSingleton<UserDataManager>.instance.ConvertRewardParam2(reward.Type, reward.Param2);
            info.rewards.Add(reward_);
        }

        // Local user data is updated before the server call, so client state does not wait for the
        // network result.
        XCSingleton<UserDataManager>.instance.OnTreasureOpen(info);

        // The packet is built inside the callback, after the session refresh, so it carries the
        // session key current at send time. The callback captures info.
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((success) =>
        {
            TreasureOpen treasureOpen = new TreasureOpen();
            treasureOpen.session_key = XCSingleton<SessionManager>.instance.SessionKey;
            treasureOpen.infos.Add(info);

            if (success)
            {
                XCSingleton<NetworkManager>.instance.SendPacket(treasureOpen);
            }
            else
            {
                // If the refresh fails, the packet goes to ServerSyncManager instead of being
                // sent.
                XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(treasureOpen);
            }
        }
        );
        // Closes this panel while the treasure panel plays its opening animation.
        ClosePanel();
    }

    /// <summary>
    /// Opens the mileage-convert panel for the character shown in the detail view and refreshes the
    /// list when that panel closes.
    /// </summary>
    public void ConvertMileageBtnClicked()
    {
        m_mileageConvertPanel.windowCloseEvent += SetList;
        m_mileageConvertPanel.OpenPanel(m_infoItem.CharacterData);
    }

    /// <summary>
    /// Equips the shown character locally and refreshes the list so the equip and unequip buttons
    /// swap. It then sends a CharacterEquip packet using the same session pattern as
    /// MileageBtnClicked.
    /// </summary>
    public void EquipBtnClicked()
    {
        CharacterEquip.CharacterEquipInfo info = new CharacterEquip.CharacterEquipInfo();
        info.char_id = m_infoItem.CharacterData.ID;
        info.equip_time = XCSingleton<TimeManager>.instance.CurUnixTime;

        XCSingleton<UserDataManager>.instance.OnCharacterEquip(info);

        SetList();
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((success) =>
        {
            CharacterEquip characterEquip = new CharacterEquip();
            characterEquip.session_key = XCSingleton<SessionManager>.instance.SessionKey;
            characterEquip.infos.Add(info);

            if (success)
            {
                XCSingleton<NetworkManager>.instance.SendPacket(characterEquip);
            }
            else
            {
                XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(characterEquip);
            }
        });

        // With integer arguments, Random.Range excludes the upper bound, so result is 0 or 1. A
        // full-screen ad therefore plays after about half of all equips, followed by a retention
        // event sent to the analytics plugin.
        int result = Random.Range(0, 2);
        if (result == 0)
        {
            XCSingleton<AdsManager>.instance.PlayAdFullScreen();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Shop Ads");
        }
    }

    public void UnequipBtnClicked()
    {
        CharacterEquip.CharacterEquipInfo info = new CharacterEquip.CharacterEquipInfo();
        // Unequipping sends character id 0 through the same OnCharacterEquip and packet path as
        // equipping.
        info.char_id = 0;
        info.equip_time = XCSingleton<TimeManager>.instance.CurUnixTime;

        XCSingleton<UserDataManager>.instance.OnCharacterEquip(info);

        SetList();
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((success) =>
        {
            CharacterEquip characterEquip = new CharacterEquip();
            characterEquip.session_key = XCSingleton<SessionManager>.instance.SessionKey;
            characterEquip.infos.Add(info);

            if (success)
            {
                XCSingleton<NetworkManager>.instance.SendPacket(characterEquip);
            }
            else
            {
                XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(characterEquip);
            }
        });
    }

    /// <summary>
    /// Opens the level-up panel for the shown character. SetList runs on close to refresh levels,
    /// buttons and skill texts.
    /// </summary>
    public void LevelupBtnClicked()
    {
        m_characterLevelUpPanel.windowCloseEvent += SetList;
        m_characterLevelUpPanel.OpenPanel(m_infoItem.CharacterData);
    }
}
