using UnityEngine;

/// <summary>
/// attack_disturb_block(count, damage): hits count random obstacles (GameManager's disturb
/// blocks) with damage each; a middle-layer obstacle that breaks gives its cell to a new block, as
/// the booster's removal does.
/// </summary>
public class AttackDisturbBlock : CharacterSkillBase
{
	public AttackDisturbBlock()
	{
	}

	public override void DoActiveSkill()
	{
		MagneticPuzzle.GameManager gameManager = XCSingleton<MagneticPuzzle.GameManager>.instance;
		int count = (int)GetSkillParam(0);
		int damage = (int)GetSkillParam(1);

		for (int i = 0; i < count; ++i)
		{
			MagneticPuzzle.BlockController target = gameManager.GetRandomDisturbBlock();
			if (target == null)
				break;

			MagneticPuzzle.CellIndex2 cellIndex = target.CellIndex;
			target.DamageToBlock(new MagneticPuzzle.DamageToBlockInfo(null, cellIndex, damage, false, MagneticPuzzle.QUAD_8DIRECTION.CENTER, 0, 0), false, true);
			gameManager.AddDamagedBlock(target);

			if (target.WillBlockRemove())
			{
				bool isMiddle = (target.GetBlockData().BlockLayer == MagneticPuzzle.BLOCK_LAYER.MIDDLE);
				target.RemoveBlockWithExplosion(false);
				target.CreateGameConditionGUIEffect(true, true);
				if (isMiddle)
					gameManager.CreateRandomDefaultBlock(cellIndex);
			}
			else
			{
				target.CreateGameConditionGUIEffect(true, false);
			}
		}
	}

	public override void DoPassiveSkill()
	{
		DoActiveSkill();
	}
}
