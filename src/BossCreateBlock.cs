/// <summary>
/// create_block(name, count, range(targets), range(shape)): makes the named block count times, as
/// the character skill of the same name does.
/// </summary>
public class BossCreateBlock : BossSkillBase
{
	protected override void DoSkill()
	{
		for (int i = 0; i < GetIntParam(1); ++i)
			global::CreateBlock.CreateBlockInRange((string)m_regFunctionInfo.functionParam[0], (RegFunctionInfo)m_regFunctionInfo.functionParam[2], (RegFunctionInfo)m_regFunctionInfo.functionParam[3]);
	}
}
