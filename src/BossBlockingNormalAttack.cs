/// <summary>
/// blocking_normal_attack(turns): for the turns, damaging a block does not attack the boss.
/// </summary>
public class BossBlockingNormalAttack : BossSkillBase
{
	protected override void DoSkill()
	{
		SetStatusToAttackingBlocks(MagneticPuzzle.SPECIAL_STATUS_TYPE.BLOCKING_NORMAL_ATTACK, GetIntParam(0));
	}
}
