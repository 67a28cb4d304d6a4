using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// create_block(name, range(targets), range(shape)): the named block is made at each target (a
/// random normal block for "random", else each cell(x,y,_) of the first range) over the shape's
/// cells (offsets cell(dx,dy,hp)); on the middle layer it takes the place of a normal block, on
/// another layer it fills an empty slot.
/// </summary>
public class CreateBlock : CharacterSkillBase
{
	public CreateBlock()
	{
	}

	public override void DoActiveSkill()
	{
		CreateBlockInRange((string)m_regFunctionInfo.functionParam[0], (RegFunctionInfo)m_regFunctionInfo.functionParam[1], (RegFunctionInfo)m_regFunctionInfo.functionParam[2]);
	}

	public override void DoPassiveSkill()
	{
		DoActiveSkill();
	}

	public static void CreateBlockInRange(string blockDataName, RegFunctionInfo targetRange, RegFunctionInfo shapeRange)
	{
		MagneticPuzzle.GameManager gameManager = XCSingleton<MagneticPuzzle.GameManager>.instance;
		MagneticPuzzle.BlockData blockData = XCSingleton<MagneticPuzzle.ResourceManager>.instance.GetBlockData(blockDataName);
		if (blockData == null)
			return;

		skill_range target = new skill_range(targetRange);
		skill_range shape = new skill_range(shapeRange);

		List<MagneticPuzzle.CellIndex2> targetCells = new List<MagneticPuzzle.CellIndex2>();
		if (target._is_random)
		{
			MagneticPuzzle.BlockController block = gameManager.GetRandomNormalBlocks();
			if (block == null)
				return;

			gameManager.AddSelectedBlock(block);
			targetCells.Add(block.CellIndex);
		}
		for (int i = 0; i < target._cells.Count; ++i)
			targetCells.Add(new MagneticPuzzle.CellIndex2(target._cells[i]._x, target._cells[i]._y));

		for (int i = 0; i < targetCells.Count; ++i)
		{
			for (int j = 0; j < shape._cells.Count; ++j)
			{
				MagneticPuzzle.CellIndex2 cell = targetCells[i] + new MagneticPuzzle.CellIndex2(shape._cells[j]._x, shape._cells[j]._y);
				if (!gameManager.IsValidTileXY(cell))
					continue;

				MagneticPuzzle.BlockController old = gameManager.GetBlockByXY(cell.x, cell.y, blockData.BlockLayer);
				if (old != null)
				{
					if (blockData.BlockLayer != MagneticPuzzle.BLOCK_LAYER.MIDDLE || !old.IsNormalBlock)
						continue;

					old.RemoveBlock(false);
				}

				gameManager.CreateBlock(blockData, cell, MagneticPuzzle.BlockDataInfo.CreateBlockDataInfo(cell.x, cell.y, blockDataName, Mathf.Max(1, shape._cells[j]._number)));
			}
		}
	}
}
