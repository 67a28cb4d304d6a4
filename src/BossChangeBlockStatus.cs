using System.Collections.Generic;

/// <summary>
/// change_block_status(range(targets), range(shape), status, turns): the blocks at the targets (a
/// random normal block for "random", else the listed cells) over the shape get the status
/// ("unpickable", "unmovable", "blocking_normal_attack", "blocking_special_attack") for the turns.
/// </summary>
public class BossChangeBlockStatus : BossSkillBase
{
	protected override void DoSkill()
	{
		MagneticPuzzle.GameManager gameManager = XCSingleton<MagneticPuzzle.GameManager>.instance;
		skill_range target = new skill_range((RegFunctionInfo)m_regFunctionInfo.functionParam[0]);
		skill_range shape = new skill_range((RegFunctionInfo)m_regFunctionInfo.functionParam[1]);
		MagneticPuzzle.SPECIAL_STATUS_TYPE status = (MagneticPuzzle.SPECIAL_STATUS_TYPE)System.Enum.Parse(typeof(MagneticPuzzle.SPECIAL_STATUS_TYPE), (string)m_regFunctionInfo.functionParam[2], true);
		int turn = GetIntParam(3);

		List<MagneticPuzzle.CellIndex2> targetCells = new List<MagneticPuzzle.CellIndex2>();
		if (target._is_random)
		{
			MagneticPuzzle.BlockController block = gameManager.GetRandomNormalBlocks();
			if (block != null)
				targetCells.Add(block.CellIndex);
		}
		for (int i = 0; i < target._cells.Count; ++i)
			targetCells.Add(new MagneticPuzzle.CellIndex2(target._cells[i]._x, target._cells[i]._y));

		for (int i = 0; i < targetCells.Count; ++i)
		{
			for (int j = 0; j < shape._cells.Count; ++j)
			{
				MagneticPuzzle.CellIndex2 cell = targetCells[i] + new MagneticPuzzle.CellIndex2(shape._cells[j]._x, shape._cells[j]._y);
				MagneticPuzzle.BlockController block = gameManager.GetBlockByXY(cell.x, cell.y, MagneticPuzzle.BLOCK_LAYER.MIDDLE);
				if (block != null)
					block.AddSpecialStatus(new MagneticPuzzle.BlockSpecialStatus(status, turn));
			}
		}
	}
}
