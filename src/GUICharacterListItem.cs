/*
 * One character card view, used both in the character list and as a standalone card.
 * SetCharacterData loads the portrait from the client table and the owned-card info from user
 * data. It then fills the level, exp progress, background and badges, depending on whether the
 * card is owned. Clicks reach the character panel only when one was set through SetCharacterPanel.
 */
using UnityEngine;

public class GUICharacterListItem : MonoBehaviour
{
	public UISprite m_characterSprite;
	public UILabel m_levelLabel;
	public UILabel m_dontHaveLabel;
	public GameObject[] m_gradeObjects;

	public UILabel m_expLabel;
	public UISlider m_expSlider;

	public UISprite m_backgroundSprite;
	public GameObject m_selectedObject;
	public GameObject m_upgradeAvailableObject;
    public GameObject m_newIcon;

    private CharacterData m_characterData;
	private CharacterCardInfo m_characterInfo;

	private GUICharacterPanel m_characterPanel;

	private bool m_isListItem = true;

	public CharacterData CharacterData
	{
		get { return m_characterData; }
	}

	public void SetCharacterPanel(GUICharacterPanel panel)
	{
		m_characterPanel = panel;
	}

	public void SetIsListItem(bool isListItem)
	{
		m_isListItem = isListItem;
	}

	public void SetCardBack()
	{
		m_backgroundSprite.spriteName = "card_back2";
	}

	public void SetCharacterData(CharacterData characterData)
	{
		m_characterData = characterData;
		// The object is renamed from the character id; for example, id 12 becomes "c_12".
		name = "c_" + m_characterData.ID.ToString();

		Google2u.ClientCharacterDataRow characterRow = Google2u.ClientCharacterData.Instance.GetRow(characterData.InternalName);
		m_characterInfo = XCSingleton<UserDataManager>.instance.CharacterCard.GetCharacterInfo(characterData.InternalName);

		m_characterSprite.spriteName = characterRow._CharacterPortraitImageName;
		for (int i = 0; i < m_gradeObjects.Length; i++)
		{
			// Only the grade object at index Grade - 1 is shown, so grade 3 shows index 2 and a
			// grade outside the array shows none.
			m_gradeObjects[i].SetActive(i == m_characterData.Grade - 1);
		}

		// A null info means the card isn't owned. The portrait is dimmed to about 39% alpha, and
		// exp shows 0 against the card count level 2 needs.
		if (m_characterInfo == null)
		{
			m_characterSprite.color = new Color(0f, 0f, 0f, 0.39215687f);

			m_dontHaveLabel.gameObject.SetActive(true);
			m_levelLabel.gameObject.SetActive(false);

            int expVal = DataManager.instance.CharacterLevel.GetLevelData(2).Card;
            m_expSlider.value = 0f;
            m_expLabel.text = "0/" + expVal.ToString();
            m_backgroundSprite.spriteName = "card_back";
            m_upgradeAvailableObject.SetActive(false);
        }
        else
		{
			m_characterSprite.color = Color.white;

			m_dontHaveLabel.gameObject.SetActive(false);
			m_levelLabel.gameObject.SetActive(true);
			m_levelLabel.text = "Lv " + m_characterInfo.Level.ToString();

            // A next-level exp of 0 is treated as the top level: the slider is full and only the
            // card count shows. Otherwise progress is Num over the need; 6 of 10 gives 0.6 and
            // "6/10".
            int nextLevelExp = m_characterInfo.GetNextLevelExp();
            if (nextLevelExp == 0)
			{
				m_expSlider.value = 1f;
				m_expLabel.text = m_characterInfo.Num.ToString();
			}
			else
			{
				m_expSlider.value = (float)m_characterInfo.Num / nextLevelExp;
                m_expLabel.text = m_characterInfo.Num.ToString() + "/" + nextLevelExp.ToString();
            }

			// The equipped card gets its own background.
			if (m_characterData.ID == XCSingleton<UserDataManager>.instance.UserData.EquippedCard)
			{
				m_backgroundSprite.spriteName = "card_back_equip";
			}
			else
			{
				m_backgroundSprite.spriteName = "card_back2";
			}
			
			// The upgrade badge and the second gauge sprite appear once the count reaches the
			// need; at the top level the badge stays hidden.
			if (nextLevelExp != 0 && m_characterInfo.Num >= nextLevelExp)
			{
				m_upgradeAvailableObject.SetActive(true);
				((UISprite)m_expSlider.foregroundWidget).spriteName = "card_gauge_2";
			}
			else
			{
				m_upgradeAvailableObject.SetActive(false);
				((UISprite)m_expSlider.foregroundWidget).spriteName = "card_gauge_1";
			}
		}

        // The new icon is shown only for owned cards that are flagged new.
        if (m_characterInfo != null && m_characterInfo.IsNew)
            m_newIcon.SetActive(true);
        else
            m_newIcon.SetActive(false);
    }

    public void SetNewDisable()
    {
        // This clears the flag on the card info, but the icon itself changes only on the next
        // SetCharacterData.
        if (m_characterInfo != null && m_characterInfo.IsNew)
            m_characterInfo.IsNew = false;
    }

	public void SetSelected(bool selected)
	{
		m_selectedObject.SetActive(selected);
	}

	public void BtnClicked()
	{
		// Cards without a panel, such as those built by the level-up window, ignore clicks.
		if (null != m_characterPanel)
		{
			m_characterPanel.ListItemClicked(this);
		}
	}
}
