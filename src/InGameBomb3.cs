/*
 * An in-game bomb booster that damages every non-blank block near the released cell. The base
 * class calls UpdateExecuteBooster each frame once the effect delay has passed. Its first call
 * queues all the damage, and the booster finishes when this class's own timer passes one second.
 * The same cell pattern drives the targeting preview.
 */
using UnityEngine;
using MagneticPuzzle;

public class InGameBomb3 : InGameBombBase
{
	bool m_isPlaying;
	float m_time;

	/// <summary>
	/// Thirteen offsets: the centre, one and two steps along each axis, and the four diagonal
	/// neighbours. Together they cover every cell whose x and y distances add up to at most two.
	/// </summary>
	MagneticPuzzle.CellIndex2[] m_effectCells = new MagneticPuzzle.CellIndex2[13] {
		new MagneticPuzzle.CellIndex2(0, 0),
		new MagneticPuzzle.CellIndex2(0, 1),
		new MagneticPuzzle.CellIndex2(0, 2),
		new MagneticPuzzle.CellIndex2(0, -1),
		new MagneticPuzzle.CellIndex2(0, -2),
		new MagneticPuzzle.CellIndex2(1, 0),
		new MagneticPuzzle.CellIndex2(2, 0),
		new MagneticPuzzle.CellIndex2(-1, 0),
		new MagneticPuzzle.CellIndex2(-2, 0),
		new MagneticPuzzle.CellIndex2(1, 1),
		new MagneticPuzzle.CellIndex2(1, -1),
		new MagneticPuzzle.CellIndex2(-1, -1),
		new MagneticPuzzle.CellIndex2(-1, 1),
	};

	protected override void OnInitInGameBooster()
	{
		m_isPlaying = false;
		m_time = 0.0f;
		m_boosterEffectName = "InGameBooster_3";
		// The base waits this long before the first UpdateExecuteBooster call, so with the
		// one-second wait below the booster ends a little over three seconds after the effect
		// spawns.
		m_boosterEffectTime = 2.0f;
		m_isBoosterEffectFixedPosition = true;
		m_boosterEffectFixedPosition = new Vector3(0.0f, -0.5f, 0.0f);
		m_boosterSoundName = "item_flush";
	}

	protected override void UpdateExecuteBooster()
	{
		if (!m_isPlaying)
		{
			for (int i = 0; i < m_effectCells.Length; ++i)
			{
				MagneticPuzzle.CellIndex2 index = m_effectCells[i] + this.CurCell;
				if (!XCSingleton<GameManager>.instance.IsValidTileXY(index))
				{
					continue;
				}

				BlockController block = XCSingleton<GameManager>.instance.GetBlockByIndex(index.Index);
				if (block == null)
				{
					continue;
				}

				if (block.GetBlockData().IsBlank)
				{
					continue;
				}

				// Each block in range takes one point of damage, but only normal blocks also get
				// the visual effect below.
				XCSingleton<GameManager>.instance.AddBombingBlock(new DamageToBlockInfo(null, block.CellIndex, 1, false, QUAD_8DIRECTION.CENTER, 0, 0));

				if (block.IsNormalBlock)
				{
					block.AddInGameBoosterEffect("Booster_3_Effect");
				}
			}
			m_isPlaying = true;
		}
		
		m_time += Time.deltaTime;
		if (m_time > 1.0f)
		{
			FinishBooster();
		}
	}

	public override void PlayGridEffect(MagneticPuzzle.CellIndex2 center)
	{
		for (int i = 0; i < m_effectCells.Length; ++i)
		{
			MagneticPuzzle.CellIndex2 index = m_effectCells[i] + center;
			if (!XCSingleton<GameManager>.instance.IsValidTileXY(index))
			{
				continue;
			}
			
			BlockController block = XCSingleton<GameManager>.instance.GetBlockByIndex(index.Index);
			if (block == null)
			{
				continue;
			}
			
			if (block.GetBlockData().IsBlank)
			{
				continue;
			}
			
			block.PlayGridEffect(false, QUAD_8DIRECTION.CENTER);
		}
	}

	public override bool IsValidTargetBlock(BlockController block)
	{
		if (block == null)
		{
			return false;
		}

		if (!block.IsNormalBlock)
		{
			return false;
		}

		return true;
	}
}
