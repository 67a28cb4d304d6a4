/*
 * Shows the equipped character's portrait on a button that opens the character panel. Awake reads
 * the equipped card id, and Update re-reads it each frame, rebuilding the portrait only when the
 * id changes. Update also sets the new icon each frame from the stored new-card flag.
 */
using UnityEngine;

public class GUICharacterBtnCtrl : MonoBehaviour
{
	public UISprite m_characterSprite;

	private int m_equippedCard;
	private CharacterData m_characterData;
	public string m_openConditionParam;
    public GameObject m_newIcon;

	public GUICharacterPanel m_characterPanel;

	void Awake()
	{
		m_equippedCard = XCSingleton<UserDataManager>.instance.UserData.EquippedCard;
		SetInfo();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_equippedCard != XCSingleton<UserDataManager>.instance.UserData.EquippedCard)
		{
			m_equippedCard = XCSingleton<UserDataManager>.instance.UserData.EquippedCard;
			SetInfo();
		}

        if (PlayerPrefsData.IsExistNewCharacterCard())
            m_newIcon.SetActive(true);
        else
            m_newIcon.SetActive(false);
    }
	
	private void SetInfo()
	{
		// An id of 0 means nothing is equipped, so the portrait is hidden. Otherwise the sprite
		// comes from the client character row found by the character's internal name.
		if (m_equippedCard == 0)
		{
			m_characterSprite.enabled = false;
		}
		else
		{
			m_characterData = DataManager.instance.Character.GetCharacterData(m_equippedCard);
			Google2u.ClientCharacterDataRow characterRow = Google2u.ClientCharacterData.Instance.GetRow(m_characterData.InternalName);
			m_characterSprite.enabled = true;
			m_characterSprite.spriteName = characterRow._CharacterPortraitImageName;
		}
	}

	public void BtnClicked()
	{
		m_characterPanel.OpenPanel();
	}
}
