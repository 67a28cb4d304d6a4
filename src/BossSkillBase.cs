using UnityEngine;

/// <summary>
/// One function of a boss skill's PlayEffect script (BossSkillData), made by CreateSkill from the
/// function's name. BossBase registers the turn's skills at the turn start; each waits its delay,
/// runs DoSkill once and holds the turn start until OnUpdateSkillEffect is done.
/// </summary>
public class BossSkillBase : MagneticPuzzle.GameObserverNormalClass
{
	protected RegFunctionInfo	m_regFunctionInfo;
	protected float				m_delay;

	private bool	m_isDone;
	private float	m_time;

	public static BossSkillBase CreateSkill(string functionName)
	{
		switch (functionName)
		{
		case "create_block":			return new BossCreateBlock();
		case "change_block_status":		return new BossChangeBlockStatus();
		case "blocking_normal_attack":	return new BossBlockingNormalAttack();
		case "blocking_special_attack":	return new BossBlockingSpecialAttack();
		case "decrease_fever_gauge":	return new BossDecreaseFeverGauge();
		case "blocking_fever_gauge":	return new BossBlockingFeverGauge();
		}

		Debug.LogError("Unknown boss skill : " + functionName);
		return null;
	}

	public void Init(RegFunctionInfo regFunctionInfo, float delay)
	{
		m_regFunctionInfo	= regFunctionInfo;
		m_delay				= delay;
		m_isDone			= false;
		m_time				= 0.0f;
	}

	protected int GetIntParam(int i)
	{
		return System.Convert.ToInt32(m_regFunctionInfo.functionParam[i]);
	}

	protected virtual void DoSkill() { }
	protected virtual bool OnUpdateSkillEffect() { return true; }

	public override bool OnUpdateTurnStartPhase()
	{
		if (!m_isDone)
		{
			m_time += Time.deltaTime;
			if (m_time < m_delay)
				return false;

			m_isDone = true;
			DoSkill();
		}

		return OnUpdateSkillEffect();
	}

	/// <summary>
	/// Gives the status to every block the boss can be attacked through, for the given turns.
	/// </summary>
	protected void SetStatusToAttackingBlocks(MagneticPuzzle.SPECIAL_STATUS_TYPE type, int turn)
	{
		for (int layer = 0; layer < (int)MagneticPuzzle.BLOCK_LAYER.MAX; ++layer)
		{
			MagneticPuzzle.BlockController[] blocks = XCSingleton<MagneticPuzzle.GameManager>.instance.GetBlockControllerArray((MagneticPuzzle.BLOCK_LAYER)layer);
			for (int i = 0; i < blocks.Length; ++i)
			{
				if (blocks[i] != null && blocks[i].GetBlockData().IsBossAttackable)
					blocks[i].AddSpecialStatus(new MagneticPuzzle.BlockSpecialStatus(type, turn));
			}
		}
	}
}
