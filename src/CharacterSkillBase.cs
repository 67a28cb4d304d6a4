using UnityEngine;

/// <summary>
/// One function of a character skill's PlayEffect script (CharacterSkillData), made by CreateSkill
/// from the function's name. An active skill fires at a turn start once the essence gauge is full
/// (CharacterBase.OnStartPhase), waits the character's skill delay, runs DoActiveSkill and holds
/// the turn start until OnUpdateActiveSkillEffect is done; a passive skill runs DoPassiveSkill
/// before the first turn and holds the start until OnUpdatePassiveSkillEffect is done.
/// </summary>
public abstract class CharacterSkillBase : MagneticPuzzle.GameObserverNormalClass
{
	protected CharacterBase						m_character;
	protected Google2u.CharacterSkillDataRow	m_skillData;
	protected RegFunctionInfo					m_regFunctionInfo;
	protected float								m_delay;

	private bool	m_isPassiveSkill;
	private bool	m_isPlayingActiveSkill;
	private bool	m_isPlayingPassiveSkill;
	private bool	m_isStarted;
	private float	m_time;

	public bool IsPassiveSkill { get { return m_isPassiveSkill; } }

	public static CharacterSkillBase CreateSkill(string functionName)
	{
		switch (functionName)
		{
		case "score_up":				return new ScoreUp();
		case "create_block":			return new CreateBlock();
		case "attack_disturb_block":	return new AttackDisturbBlock();
		case "add_turn":				return new AddTurn();
		}

		Debug.LogError("Unknown character skill : " + functionName);
		return null;
	}

	public void Init(CharacterBase character, Google2u.CharacterSkillDataRow skillData, RegFunctionInfo regFunctionInfo, float delay, bool isPassiveSkill)
	{
		m_character			= character;
		m_skillData			= skillData;
		m_regFunctionInfo	= regFunctionInfo;
		m_delay				= delay;
		m_isPassiveSkill	= isPassiveSkill;
	}

	/// <summary>
	/// Parameter i of the skill's function, as a number.
	/// </summary>
	protected float GetSkillParam(int i)
	{
		return System.Convert.ToSingle(m_regFunctionInfo.functionParam[i]);
	}

	public bool IsActiveSkillAvailable(MagneticPuzzle.GAME_PHASE gamePhase)
	{
		return !m_isPassiveSkill && !m_isPlayingActiveSkill && gamePhase == MagneticPuzzle.GAME_PHASE.TURNSTART;
	}

	public void ActiveSkill()
	{
		m_isPlayingActiveSkill = true;
		m_isStarted = false;
		m_time = 0.0f;
		m_character.PlaySkillAnimation();
	}

	public void PassiveSkill()
	{
		m_isPlayingPassiveSkill = true;
		DoPassiveSkill();
	}

	public virtual void DoActiveSkill() { }
	public virtual bool OnUpdateActiveSkillEffect() { return true; }
	public virtual void DoPassiveSkill() { }
	public virtual bool OnUpdatePassiveSkillEffect() { return true; }

	public override bool OnUpdateCharacterSkillPhase()
	{
		if (!m_isPlayingActiveSkill)
			return true;

		if (!m_isStarted)
		{
			m_time += Time.deltaTime;
			if (m_time < m_delay)
				return false;

			m_isStarted = true;
			DoActiveSkill();
		}

		if (!OnUpdateActiveSkillEffect())
			return false;

		m_isPlayingActiveSkill = false;
		return true;
	}

	public override bool OnUpdateWaitForStartPhase()
	{
		if (!m_isPlayingPassiveSkill)
			return true;

		if (!OnUpdatePassiveSkillEffect())
			return false;

		m_isPlayingPassiveSkill = false;
		return true;
	}
}
