/*
 * Lets the player turn a character's spare cards into card mileage. OpenPanel activates the panel
 * and loads the character's card count and the player's current mileage. The plus and minus
 * buttons then move one card at a time into or out of a pending count and only change the
 * on-screen preview. ConvertMileageBtnClicked applies the result to local user data, sends a
 * CharacterConvert packet after a session check, and starts a coroutine that shows an ad and
 * closes the panel. While m_converting is set, every button and ClosePanel are ignored.
 * windowCloseEvent fires once on either close path and is then cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using c2s;

public class GUIMileageConvertPanel : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// The icon is created once here, so SetCharacterData, which uses m_icon, must not run
		// before Awake.
		m_icon = Instantiate(m_iconPrefab).GetComponent<GUICharacterListItem>();
		
		m_icon.transform.parent = m_iconRoot;
		m_icon.transform.localPosition = Vector3.zero;
		m_icon.transform.localRotation = Quaternion.identity;
		m_icon.transform.localScale = Vector3.one;

		// With its collider off, the icon does not take clicks meant for the panel's own buttons.
		m_icon.GetComponent<Collider>().enabled = false;
	}

	private void SetCharacterData(CharacterData characterData) {
		m_characterData = characterData;
		m_icon.SetCharacterData(m_characterData);
		m_icon.SetCardBack();

		CharacterCardInfo characterCard_info = XCSingleton<UserDataManager>.instance.CharacterCard.GetCharacterInfo(m_characterData.InternalName);
		
		// Each time a character is set, the pending count goes back to zero and the preview starts
		// again from the stored card count and mileage.
		m_movedCardNum = 0;
		m_cardNum = characterCard_info.Num;
		m_mileage = XCSingleton<UserDataManager>.instance.UserData.CardMileage;

		SetInfo();
	}

	private void SetInfo() {
		CharacterCardInfo characterCard_info = XCSingleton<UserDataManager>.instance.CharacterCard.GetCharacterInfo(m_characterData.InternalName);
		
		int upgradeCardNum = characterCard_info.GetNextLevelExp();
		// For example, 3 cards with 10 needed for the next level gives a slider value of 0.3 and
		// the label "3/10".
		m_icon.m_expSlider.value = (float)m_cardNum / (float)upgradeCardNum;
		m_icon.m_expLabel.text = m_cardNum.ToString() + "/" + upgradeCardNum.ToString();

		m_mileageSlider.value = (float)m_mileage / (float)DataManager.instance.Common.MileageMax;
		m_mileageLabel.text = m_mileage.ToString() + "/" + DataManager.instance.Common.MileageMax.ToString();

		// This is a preview of the mileage gained: 2 moved cards at 5 mileage each shows 10.
		int addedMileage = m_movedCardNum * m_characterData.GetMileageConvertNum();
		m_mileageValue.text = addedMileage.ToString();
		// Converting needs at least one moved card.
		m_convertBtn.isEnabled = 0 < m_movedCardNum;
	}
	
	#region Callbacks
	public void PlusBtnClicked() {
		if (m_converting == true)
			return;
		
		// This check reads the stored user data, not the preview value in m_mileage.
		if(XCSingleton<UserDataManager>.instance.UserData.IsMileageFull == true) {
			return;
		}
		
		if(0 >= m_cardNum) {
			return;
		}
		
		// Each click moves exactly one card, and the preview mileage changes by that character's
		// per-card rate.
		++m_movedCardNum;
		--m_cardNum;
		m_mileage += m_characterData.GetMileageConvertNum();

		m_animator.enabled = true;
		// A layer of -1 and a normalized time of 0 restart the clip from its beginning even if it
		// is already playing.
		m_animator.Play("Plus", -1, 0.0f);

		SetInfo();
	}
	
	public void MinusBtnClicked() {
		if (m_converting == true)
			return;
		
		// Stops the pending count from going below zero, so m_cardNum can never rise above the
		// stored count.
		if(0 >= m_movedCardNum) {
			return;
		}
		
		--m_movedCardNum;
		++m_cardNum;
		m_mileage -= m_characterData.GetMileageConvertNum();
		
		m_animator.enabled = true;
		m_animator.Play("Minus", -1, 0.0f);

		SetInfo();
	}
	
	public void ConvertMileageBtnClicked() {
		if (m_converting == true)
			return;

		m_animator.enabled = true;
		m_animator.Play("Save");
		// The flag is set before the coroutine starts, so further clicks during the save sequence
		// are ignored.
		m_converting = true;
		StartCoroutine(SaveProcess());
		
		// Local user data is updated straight away through OnCharacterConvert, before the server
		// has the request. The lambda below captures the same info.
		CharacterConvert.CharacterConvertInfo info = new CharacterConvert.CharacterConvertInfo();
		info.char_id = m_characterData.ID;
		info.used_card = m_movedCardNum;
		info.add_mileage = m_movedCardNum * m_characterData.GetMileageConvertNum();
		info.convert_time = XCSingleton<TimeManager>.instance.CurUnixTime;
		
		XCSingleton<UserDataManager>.instance.OnCharacterConvert(info);
		
		// server
		XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(delegate(bool success) {
			// The packet is built inside the callback so it carries the session key as it stands
			// after the refresh. If the refresh fails, the packet goes to PacketErrorOccured
			// instead of being sent.
			CharacterConvert characterConvert = new CharacterConvert();
			characterConvert.session_key = XCSingleton<SessionManager>.instance.SessionKey;
			characterConvert.infos.Add(info);
			
			if(true == success) {
				XCSingleton<NetworkManager>.instance.SendPacket(characterConvert, null, false);
			} else {
				XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(characterConvert);
			}
		});
	}

	private IEnumerator SaveProcess() {
		// The timing is 1 second, then a full-screen ad, then 1.2 seconds more before the panel
		// closes.
		yield return new WaitForSeconds(1f);
		XCSingleton<AdsManager>.instance.PlayAdFullScreen();
		
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Shop Ads");
		
		yield return new WaitForSeconds(1.2f);
		// The flag is cleared and the object deactivated before subscribers are told, so
		// windowCloseEvent runs with the panel already hidden.
		m_converting = false;
		gameObject.SetActive(false);
		
		if(null != windowCloseEvent) {
			windowCloseEvent();
		}
		// Handlers are cleared after one call, so a caller must subscribe again for every opening.
		windowCloseEvent = null;
	}

	#endregion
	
	// PUBLIC METHODS
	public void OpenPanel(CharacterData characterData) {
		// The object is activated before the data and the animator are set up.
		gameObject.SetActive(true);

		this.SetCharacterData(characterData);
		
		m_animator.enabled = true;
		m_animator.Play("Default");
	}
	
	public void ClosePanel() {
		if (m_converting == true)
			return;

		// DontRequireReceiver means nothing fails if no component handles CloseAnimation.
		SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
		
		if(null != windowCloseEvent) {
			windowCloseEvent();
		}
		windowCloseEvent = null;
	}
	public delegate void WindowCloseEvent();
	public event WindowCloseEvent windowCloseEvent;

	#region Members
	public Animator m_animator;
	
	public GameObject m_iconPrefab;
	private GUICharacterListItem m_icon;
	public Transform m_iconRoot;

	public UILabel m_mileageLabel;
	public UISlider m_mileageSlider;

	public UIButton m_convertBtn;
	public UILabel m_mileageValue;
	
	private CharacterData m_characterData;
	
	/// <summary>
	/// The number of cards queued for conversion; it feeds both the preview and the packet's
	/// used_card.
	/// </summary>
	private int m_movedCardNum;
	/// <summary>
	/// The preview of the cards left over, which is the stored count minus m_movedCardNum.
	/// </summary>
	private int m_cardNum;
	/// <summary>
	/// The preview of the mileage, which is the stored mileage plus the mileage from the moved
	/// cards.
	/// </summary>
	private int m_mileage;

	private bool m_converting = false;
	#endregion
}
