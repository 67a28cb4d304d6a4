/*
 * Runs a player character as a game observer. Init loads the character's data and card level, sets
 * the essence cap from the level, and creates skills from the active and passive skill rows,
 * registering each skill as an observer. Essence builds up through AddEssence. When a start phase
 * arrives with the gauge full, every skill available for that phase fires and the gauge empties.
 * Before the first start phase, OnUpdateWaitForStartPhase shows the passive skill info once and
 * holds the phase until that display finishes.
 */
using UnityEngine;

public class CharacterBase : MagneticPuzzle.GameObserverMonobehaviourClass
{
	private CharacterData				m_characterData;				//	클라 캐릭터 데이터
    private CharacterCardInfo           m_characterCardInfo;            //  유저 캐릭터 데이터
	private Google2u.ClientCharacterDataRow m_characterDataRow;			//  구글 캐릭터 데이터

	private int							m_currentEssence;
	private int							m_maxEssence;

	//Animator
	private Animator					m_animator;
	private bool						m_isPlayingPassiveSkill = false;

	//Skill
	private System.Collections.Generic.List<CharacterSkillBase>	m_characterSkills = new System.Collections.Generic.List<CharacterSkillBase>();

	public int Level
	{
		get
		{
			// Without card info the character counts as level 1. Skill rows and the essence cap
			// are looked up with this level.
			if (m_characterCardInfo == null) return 1;

			return m_characterCardInfo.Level;
		}
	}

	public int CurrentEssense	{ get { return m_currentEssence; } }
	public int MaxEssense		{ get { return m_maxEssence; } }

	public void Init(string charID)
	{
		XCSingleton<MagneticPuzzle.ObserverManager>.instance.AddGameObserver(this);

		m_characterData		= DataManager.instance.Character.GetCharacterData(charID);
        m_characterCardInfo = XCSingleton<UserDataManager>.instance.CharacterCard.GetCharacterInfo(charID);

		//	설정된 캐릭터 데이터
		m_characterDataRow = Google2u.ClientCharacterData.Instance.GetRow(charID);

        m_currentEssence	= 0;
        // The level picks an entry from the condition list, clamped to its bounds. With 3 entries,
        // level 5 reads index 2 and level 0 reads index 0.
        m_maxEssence        = ParseUtil.ConvertInt(m_characterDataRow._CharacterActiveSkillConditions[Mathf.Clamp(Level - 1, 0, m_characterDataRow._CharacterActiveSkillConditions.Count - 1)], 0);
		

		m_characterSkills.Clear();
		
        //액티브 스킬.
        Google2u.CharacterSkillDataRow activeSkillData = m_characterData.GetActiveSkill(Level);
		if(activeSkillData != null)
		{
			LoadSkillData(activeSkillData, false);
		}

		//패시브 스킬
		Google2u.CharacterSkillDataRow passiveSkillData = m_characterData.GetPassiveSkill(Level);
		if (passiveSkillData != null)
		{
			LoadSkillData(passiveSkillData, true);
		}

		// The animator is fetched after the skills load. AddEssence and PlaySkillAnimation depend
		// on Init having run.
		if (m_animator == null)
		{
			m_animator = GetComponent<Animator>();
		}
    }

	private void LoadSkillData(Google2u.CharacterSkillDataRow row, bool isPassiveSkill)
	{
		System.Collections.Generic.List<RegFunctionInfo> regFunctionInfo = XCRegFunction.ParseMultiLine(row._PlayEffect);

		for (int i = 0; i < regFunctionInfo.Count; ++i)
		{
			CharacterSkillBase characterSkill = CharacterSkillBase.CreateSkill(regFunctionInfo[i].functionName);
			characterSkill.Init(this, row, regFunctionInfo[i], m_characterDataRow._CharacterSkillDelay, isPassiveSkill);

			m_characterSkills.Add(characterSkill);
			//Observer로 추가
			XCSingleton<MagneticPuzzle.ObserverManager>.instance.AddGameObserver(characterSkill);
		}
	}

	//에센스				
	public void AddEssence(int plus)
	{
		m_animator.SetTrigger("onGetSkillGauge");

		m_currentEssence += plus;

		// Essence is capped at the maximum. If the maximum is 0, the gauge counts as full from the
		// start.
		if (m_currentEssence >= m_maxEssence)
		{
			m_currentEssence = m_maxEssence;
		}
	}

	public void UseAllEssense()
	{
		m_currentEssence = 0;
	}

	public void PlaySkillAnimation()
	{
        m_animator.SetTrigger("onSkill");
	}

	//옵저버
	public override void OnStartPhase(MagneticPuzzle.GAME_PHASE gamePhase)
	{
		if (CurrentEssense >= MaxEssense)
		{
			bool isUseSkill = false;
			for (int i = 0; i < m_characterSkills.Count; ++i)
			{
				if(m_characterSkills[i].IsActiveSkillAvailable(gamePhase))
				{
					m_characterSkills[i].ActiveSkill();
					isUseSkill = true;
				}
			}

			// The gauge clears only if at least one skill fired. Otherwise it stays full for the
			// next start phase.
			if (isUseSkill) 
			{
				UseAllEssense();
			}
		}
	}

	public void DoPassiveSkill()
	{
		for (int i = 0; i < m_characterSkills.Count; ++i)
		{
			if(m_characterSkills[i] == null) { continue; }

			if(m_characterSkills[i].IsPassiveSkill)
			{
				m_characterSkills[i].PassiveSkill();
			}
		}
	}

	public bool HavePassiveSkill()
	{
		for (int i = 0; i < m_characterSkills.Count; ++i)
		{
			if (m_characterSkills[i] == null) { continue; }

			if (m_characterSkills[i].IsPassiveSkill)
			{
				return true;
			}
		}

		return false;
	}

	public override bool OnUpdateWaitForStartPhase()
	{
		if(!m_isPlayingPassiveSkill)
		{
			// The flag is never reset, so the info display is set up at most once per character.
			m_isPlayingPassiveSkill = true;

			if (HavePassiveSkill())
			{
				GUICharacterPassiveSkillInfo.instance.Init();
			}

			return false;
		}

		// Later calls wait on the info GUI whether or not a passive skill was shown.
		if (GUICharacterPassiveSkillInfo.instance.IsFinished)
		{
			return true;
		}
		return false;
	}
}
