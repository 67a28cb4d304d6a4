/*
 * Level-up window for one character card. OpenPanel fills the current and next skill texts, the
 * gold price and the button state from the card info and level tables. LevelUpBtnClicked checks
 * gold and cards, applies the level-up locally and plays an effect coroutine. After a session
 * check it sends the same level-up info to the server, or on failure passes the packet to the sync
 * manager's error path. Closing fires windowCloseEvent once and clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUICharacterLevelUpPanel : MonoBehaviour
{
	public delegate void WindowCloseEvent();
	public event WindowCloseEvent windowCloseEvent;

	public Animator m_animator;
	public UIPanel m_panel;

	public UILabel m_nameLabel;
	public Transform m_infoItemRoot;
	public GameObject m_listItemPrefab;

	private GUICharacterListItem m_infoItem;

	public UILabel m_activeSkillLabel;
	public UILabel m_activeSkillGaugeLabel;
	public UILabel m_nextActiveSkillLabel;
	public UILabel m_nextActiveSkillGaugeLabel;
	public UILabel m_passiveSkillLabel;
	public UILabel m_nextPassiveSkillLabel;
	public UIGrid m_passiveSkillGrid;

	public UILabel m_levelupPriceLabel;
	public UIButton m_levelupBtn;

	public GameObject m_effectObject;
	public GameObject m_effectActiveSkillObject;
	public GameObject m_effectPassiveSkillObject;
	public UILabel m_effectNameLabel;
	public Transform m_effectItemRoot;

	private GUICharacterListItem m_effectItem;
	public UILabel m_effectActiveSkillLabel;
	public UILabel m_effectActiveSkillGaugeLabel;
	public UILabel m_effectPassiveSkillLabel;
	public UISlider m_effectExpSlider;
	public UILabel m_effectExpLabel;
	public TweenScale m_effectLevelTween;

	private CharacterCardInfo m_characterInfo;
	private CharacterData m_characterData;

	public GameObject m_activeSkillArrow;
	public GameObject m_passiveSkillArrow;

	private bool m_isActiveEffectSkillEnabled;
	private bool m_isPassiveEffectSkillEnabled;

	void Awake()
	{
		// Two separate cards are built from the same prefab, one for the info area and one for the
		// effect, and both are marked as non-list cards.
		m_infoItem = Instantiate(m_listItemPrefab).GetComponent<GUICharacterListItem>();
		m_infoItem.transform.parent = m_infoItemRoot.transform;
		m_infoItem.transform.localPosition = Vector3.zero;
		m_infoItem.transform.localRotation = Quaternion.identity;
		m_infoItem.transform.localScale = Vector3.one;
		m_infoItem.SetIsListItem(false);

		m_effectItem = Instantiate(m_listItemPrefab).GetComponent<GUICharacterListItem>();
		m_effectItem.transform.parent = m_effectItemRoot.transform;
		m_effectItem.transform.localPosition = Vector3.zero;
		m_effectItem.transform.localRotation = Quaternion.identity;
		m_effectItem.transform.localScale = Vector3.one;
		m_effectItem.SetIsListItem(false);
	}

	private void SetActiveEffectSkill()
	{
		// The active part of the effect is shown only if SetEffectInfo found a next active skill
		// text.
		if (!m_isActiveEffectSkillEnabled)
			return;

		m_effectActiveSkillObject.SetActive(true);
	}

	private void SetPassiveEffectSkill()
	{
		// The passive part of the effect is shown only when the level being reached is 5.
		if (!m_isPassiveEffectSkillEnabled)
			return;

		m_effectPassiveSkillObject.SetActive(true);
	}

	private void SetCharacterData(CharacterData characterData)
	{
		m_characterData = characterData;
		m_characterInfo = XCSingleton<UserDataManager>.instance.CharacterCard.GetCharacterInfo(characterData.InternalName);

		m_infoItem.SetCharacterData(m_characterData);	
		

		m_nameLabel.text = DataManager.instance.String.Get(m_characterData.DispalyName);

		// Skill rows are looked up by level, and a null row leaves the label empty.
		Google2u.CharacterSkillDataRow skillData = m_characterData.GetActiveSkill(m_characterInfo.Level);
		if (skillData == null)
		{
			m_activeSkillLabel.text = "";
		}
		else
		{
			m_activeSkillLabel.text = DataManager.instance.String.Get(skillData._Desc);
		}

		Google2u.CharacterSkillDataRow passiveSkillData = m_characterData.GetPassiveSkill(m_characterInfo.Level);
		// With no passive skill at the current level, a fixed description is shown, and the
		// next-passive label shows the skill at the table's max level if one exists. Once a
		// passive skill exists, the next-passive label is cleared.
		if (passiveSkillData == null)
		{
			m_passiveSkillLabel.text = DataManager.instance.String.Get("skill_passive_5level_desc");

			var skillData5Level = m_characterData.GetPassiveSkill(DataManager.instance.CharacterLevel.MaxLevel);
			if (skillData5Level == null)
			{
				m_nextPassiveSkillLabel.text = "";
			}
			else
			{
				m_nextPassiveSkillLabel.text = DataManager.instance.String.Get(skillData5Level._Desc);
			}
		}
		else
		{
			m_passiveSkillLabel.text = DataManager.instance.String.Get(passiveSkillData._Desc);
			m_nextPassiveSkillLabel.text = "";
		}

		m_passiveSkillGrid.Reposition();

		Google2u.CharacterSkillDataRow nextSkillData = m_characterData.GetActiveSkill(m_characterInfo.Level + 1);
		if (nextSkillData == null)
		{
			m_nextActiveSkillLabel.text = "";
		}
		else
		{
			m_nextActiveSkillLabel.text = DataManager.instance.String.Get(nextSkillData._Desc);
		}

		// Level 1 has no gauge text. From level 2 on, the key is built from the level; for
		// example, level 3 reads "skill_active_3level_desc".
		if (m_characterInfo.Level == 1)
		{
			m_activeSkillGaugeLabel.text = "";
		}
		else
		{
			m_activeSkillGaugeLabel.text = DataManager.instance.String.Get("skill_active_" + m_characterInfo.Level.ToString() + "level_desc");
		}

		m_nextActiveSkillGaugeLabel.text = DataManager.instance.String.Get("skill_active_" + (m_characterInfo.Level + 1).ToString() + "level_desc");
		
		// Price and card need both come from the level data for Level + 1. The button is enabled
		// only when the owned count Num reaches the need; a need of 10 with 7 owned disables it.
		int price = DataManager.instance.CharacterLevel.GetLevelData(m_characterInfo.Level + 1).Gold;
		m_levelupPriceLabel.text = price.ToString("n0");

		int cardCount = DataManager.instance.CharacterLevel.GetLevelData(m_characterInfo.Level + 1).Card;
		if (cardCount > m_characterInfo.Num)
		{
			m_levelupBtn.isEnabled = false;
		}
		else
		{
			m_levelupBtn.isEnabled = true;
		}
	}

	public void OpenPanel(CharacterData characterData)
	{
		gameObject.SetActive(true);
		SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);

		SetCharacterData(characterData);
		// Reopening re-arms the click guard, which otherwise stays set after a level-up click.
		m_isLevelUpBtnClicked = false;

		// NGUI 버그(알파값이 껐다 키면 풀리므로) 때문에 패널 알파가 코루틴 실행중 풀릴 수 있으므로 조정.
		m_panel.alpha = 1f;
	}
    public void ClosePanel()
    {
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
        if (windowCloseEvent != null)
        {
            windowCloseEvent();
        }
        windowCloseEvent = null;
    }

	private bool m_isLevelUpBtnClicked;
	public void LevelUpBtnClicked()
	{
		// This guard ignores repeated clicks within one opening.
		if (m_isLevelUpBtnClicked)
			return;

		m_isLevelUpBtnClicked = true;

		int nextGold = DataManager.instance.CharacterLevel.GetLevelData(m_characterInfo.Level + 1).Gold;
		int nextNum = DataManager.instance.CharacterLevel.GetLevelData(m_characterInfo.Level + 1).Card;

		// Without enough gold, the gold shop opens and this panel closes; without enough cards,
		// the panel just closes. Both paths return before the level-up is applied.
		if (nextGold > XCSingleton<UserDataManager>.instance.UserData.Gold)
		{
			GUIGoldShopPanel.instance.OpenPanel();
			ClosePanel();
			return;
		}

		if (nextNum > m_characterInfo.Num)
		{
			ClosePanel();
			return;
		}

		// One info object records the new level, the gold and cards spent and the current time;
		// the same object is applied locally and sent to the server.
		var charLevelUpInfo = new c2s.CharacterLevelUp.CharacterLevelUpInfo();
		charLevelUpInfo.char_id = m_characterData.ID;
		charLevelUpInfo.new_level = m_characterInfo.Level + 1;
		charLevelUpInfo.used_gold = nextGold;
		charLevelUpInfo.used_card = nextNum;
		charLevelUpInfo.levelup_time = XCSingleton<TimeManager>.instance.CurUnixTime;

		// The effect card is filled before OnCharacterLevelUp, so it first shows the old values.
		// The coroutine runs only to its first wait here and reloads the card afterwards to show
		// the new level.
		SetEffectInfo();
		StartLevelUpProcess();
		XCSingleton<UserDataManager>.instance.OnCharacterLevelUp(charLevelUpInfo);

		// Server sync level up
		NetworkManager.instance.CheckAndRefreshSession((bool success) =>
		{
			var pkt = new c2s.CharacterLevelUp();
			pkt.session_key = SessionManager.instance.SessionKey;
			pkt.infos.Add(charLevelUpInfo);
			if (success)
			{
				NetworkManager.instance.SendPacket(pkt, null, false);
			}
			else
			{
				ServerSyncManager.instance.PacketErrorOccured(pkt);
			}
		});
	}

	private void SetEffectInfo()
	{
		m_effectNameLabel.text = DataManager.instance.String.Get(m_characterData.DispalyName);

		m_effectItem.SetCharacterData(m_characterData);
		m_effectItem.m_upgradeAvailableObject.SetActive(false);
		m_effectItem.m_expSlider.gameObject.SetActive(false);

		m_effectExpSlider.value = m_effectItem.m_expSlider.value;
		m_effectExpLabel.text = m_effectItem.m_expLabel.text;

		m_effectActiveSkillLabel.text = m_nextActiveSkillLabel.text;
		m_effectActiveSkillGaugeLabel.text = DataManager.instance.String.Get("skill_active_" + (m_characterInfo.Level + 1).ToString() + "level_desc");
		m_effectPassiveSkillLabel.text = m_nextPassiveSkillLabel.text;

		// The active effect part is enabled only when a next active skill text exists.
		if (string.IsNullOrEmpty(m_nextActiveSkillLabel.text))
		{
			m_isActiveEffectSkillEnabled = false;
		}
		else
		{
			m_isActiveEffectSkillEnabled = true;
		}

		if (m_characterInfo.Level + 1 == 5)
		{
			m_isPassiveEffectSkillEnabled = true;
		}
		else
		{
			m_isPassiveEffectSkillEnabled = false;
		}
	}

	private void StartLevelUpProcess()
	{
		StartCoroutine(LevelUpProcess());
	}

	private bool m_isLevelupProcess;
	/// <summary>
	/// The exp label is hidden 0.6 s after the animation starts, and the slider then drains from
	/// full to empty over 0.8 s; at 0.4 s it reads 0.5. Next, the card reloads its levelled data
	/// and the level label plays a scale tween copied from m_effectLevelTween, which destroys
	/// itself when done. One second later, the effect can be dismissed.
	/// </summary>
	private IEnumerator LevelUpProcess()
	{
		m_effectActiveSkillObject.SetActive(false);
		m_effectPassiveSkillObject.SetActive(false);

		m_isLevelupProcess = true;
		m_animator.Play("card_levelup");

		yield return new WaitForSeconds(0.6f);
		m_effectExpLabel.enabled = false;

		float sliderValue = 1f;
		float timeCnt = 0f;
		float timeLimit = 0.8f;
		while (timeCnt < timeLimit)
		{
			timeCnt += Time.deltaTime;
			sliderValue = timeCnt / timeLimit;
			m_effectExpSlider.value = 1f - sliderValue;
			yield return new WaitForEndOfFrame();
		}

		m_effectItem.SetCharacterData(m_effectItem.CharacterData);

		m_effectExpSlider.value = m_effectItem.m_expSlider.value;
		m_effectExpLabel.text = m_effectItem.m_expLabel.text;
		m_effectExpLabel.enabled = true;

		TweenScale tween = m_effectItem.m_levelLabel.gameObject.AddComponent<TweenScale>();
		tween.from = m_effectLevelTween.from;
		tween.to = m_effectLevelTween.to;
		tween.style = m_effectLevelTween.style;
		tween.duration = m_effectLevelTween.duration;
		tween.animationCurve = m_effectLevelTween.animationCurve;
		tween.Play(true);
		tween.AddOnFinished(() =>
		{
			Destroy(tween);
		});

		yield return new WaitForSeconds(1f);
		m_isLevelupProcess = false;

		// Integer Random.Range excludes the upper bound and returns 0 or 1, so the full-screen ad
		// plays about half the time.
		int val = Random.Range(0, 2);
		if (val == 0)
		{
			XCSingleton<AdsManager>.instance.PlayAdFullScreen();
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Shop Ads");
		}
	}

	public void EffectBtnClicked()
	{
		// Clicks are ignored while the coroutine runs, so the effect cannot be closed
		// mid-animation; the panel alpha is restored before closing.
		if (m_isLevelupProcess)
			return;

		m_effectObject.SetActive(false);
		m_panel.alpha = 1f;
		ClosePanel();
	}
}
