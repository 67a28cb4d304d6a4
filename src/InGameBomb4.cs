/*
 * An in-game booster that turns the chosen middle-layer block into a rainbow special of its own
 * block type and breaks it. If the game manager reports a nearby block it can mix with, the two
 * are mixed and both are forced to break. All of this happens in one UpdateExecuteBooster call.
 * The preview shows either every block of the matching type or the mix function's own preview.
 */
using UnityEngine;
using MagneticPuzzle;

public class InGameBomb4 : InGameBombBase
{
	BlockData m_createBlockData;
	bool m_isPlaying;

	protected override void OnInitInGameBooster()
	{
		m_isPlaying = false;
		m_boosterEffectName = "InGameBooster_4";
		m_boosterEffectTime = 1.8f;
	}

	protected override void UpdateExecuteBooster()
	{
		if (!m_isPlaying)
		{
			BlockController block = XCSingleton<GameManager>.instance.GetBlockByXY(CurCell.x, CurCell.y, BLOCK_LAYER.MIDDLE);
			if (block != null)
			{
				// The rainbow data is chosen from the block's current type, and the change is made
				// before the neighbour search below.
				m_createBlockData = XCSingleton<ResourceManager>.instance.GetSpecialBlockData(block.BlockType, SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW);

				block.ChangeBlockData(m_createBlockData);

				BlockController nearSpecialBlock = XCSingleton<GameManager>.instance.GetNearMixedBlock(block);
				if (nearSpecialBlock == null)
				{
					XCSingleton<GameManager>.instance.AddForcedToBreakBlock(block);
				}
				else
				{
					block.DoMixSpecialBlocksAction(block, nearSpecialBlock);
					XCSingleton<GameManager>.instance.AddForcedToBreakBlock(block);
					XCSingleton<GameManager>.instance.AddForcedToBreakBlock(nearSpecialBlock);
				}
			}

			m_isPlaying = true;
			FinishBooster();
		}
	}

	public override void PlayGridEffect(MagneticPuzzle.CellIndex2 center)
	{
		BlockController block = XCSingleton<GameManager>.instance.GetBlockByXY(center.x, center.y, BLOCK_LAYER.MIDDLE);
		BlockController nearSpecialBlock = XCSingleton<GameManager>.instance.GetNearMixedBlock(block);
		if (nearSpecialBlock == null)
		{
			// With no mix partner, the preview highlights every board block that shares the
			// target's type, scanning indices up to GameManager.MaxBlockNumber.
			for (int i = 0; i < GameManager.MaxBlockNumber; ++i)
			{
				BlockController block2 = XCSingleton<GameManager>.instance.GetBlockByIndex(i);
				if (block2 == null)
				{
					continue;
				}

				if (block2.BlockType == block.BlockType)
				{
					block2.PlayGridEffect(true, QUAD_8DIRECTION.CENTER);
				}
			}
		}
		else
		{
			SpecialBlockFunction func = SpecialBlockFunction.GetMixSpecialBlockFunction(SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW, nearSpecialBlock.SpecialBlockType);
			// No mix function for the pair means no preview is shown.
			if (func == null)
			{
				return;
			}

			XCSingleton<GameManager>.instance.OnExplosionMark(block.CellIndex.Index);
			XCSingleton<GameManager>.instance.OnExplosionMark(nearSpecialBlock.CellIndex.Index);
			func.MixPlayGridEffect(null, block, nearSpecialBlock);
		}
	}
}
