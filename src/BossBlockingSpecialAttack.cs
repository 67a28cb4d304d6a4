/// <summary>
/// blocking_special_attack(turns): for the turns, breaking a block does not attack the boss.
/// </summary>
public class BossBlockingSpecialAttack : BossSkillBase
{
	protected override void DoSkill()
	{
		SetStatusToAttackingBlocks(MagneticPuzzle.SPECIAL_STATUS_TYPE.BLOCKING_SPECIAL_ATTACK, GetIntParam(0));
	}
}
