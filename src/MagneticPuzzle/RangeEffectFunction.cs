/*
 * OnStartPhase arms the effect by setting m_isWaiting and resetting m_time. OnUpdateTurnStartPhase
 * then counts seconds and runs DoRangeEffect once the delay has passed, while OnDamageToBlock runs
 * it at once. DoRangeEffect gathers the target cells, each with a direction, then breaks or makes
 * a block in each.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{

	/// <summary>
	/// Makes blocks (MAKE_BLOCK: RangeEffectStringParam, or the block RangeEffectRespawnCondition
	/// picks) or breaks them (DELETE_BLOCK) in a range around the block: RangeEffectIntParam cells
	/// along the four lines from it (LINEAR_DIRECTION) or RangeEffectRandomSelectNumber random
	/// cells (RANDOM_POSITION). It goes off every RangeEffectStartingDelay + 1 turn starts
	/// (WAIT_TURN), once when the respawn conditions first hold (BLOCK_NUMBER), or whenever the
	/// block is damaged (DAMAGED); a turn-start effect waits RangeEffectStartingTimeDelay seconds.
	/// </summary>
	public class RangeEffectFunction : BlockFunctionDelegate
	{

		/// <summary>
		/// Counts turn starts toward RangeEffectStartingDelay. With a delay of 2 it reaches 3 on
		/// the third counted turn start, which arms the effect and sets it back to 0.
		/// </summary>
		private int		m_turnCounter = 0;
		private bool	m_isWaiting = false;
		/// <summary>
		/// Set when the BLOCK_NUMBER condition first holds and never cleared, so that start
		/// condition fires only once for this block.
		/// </summary>
		private bool	m_isFiredOnce = false;
		private float	m_time = 0.0f;

		public RangeEffectFunction()
		{

		}

		public override void OnStartPhase( GAME_PHASE phase )
		{
			if( phase != GAME_PHASE.TURNSTART ) return;
			// The first turn start is not counted, so both countdowns begin from the second one.
			if( XCSingleton<GameManager>.instance.IsFirstTurn ) return;

			BlockData blockData = this.blockController.GetBlockData();
			if( blockData.RangeEffectStartCondition == RANGE_EFFECT_START_CONDITION.WAIT_TURN )
			{
				m_turnCounter++;
				if( m_turnCounter > blockData.RangeEffectStartingDelay )
				{
					m_turnCounter = 0;
					m_isWaiting = true;
				}
			}
			else if( blockData.RangeEffectStartCondition == RANGE_EFFECT_START_CONDITION.BLOCK_NUMBER && !m_isFiredOnce )
			{
				if( XCSingleton<GameManager>.instance.GetRespawnBlockData( blockData.RangeEffectRespawnCondition ) != null )
				{
					m_isFiredOnce = true;
					m_isWaiting = true;
				}
			}
			// Restarting the clock here makes the seconds delay count from this turn start.
			m_time = 0.0f;
		}

		public override bool OnUpdateTurnStartPhase()
		{
			if( !m_isWaiting ) return true;

			m_time += Time.deltaTime;
			// It answers false while still inside the delay, and true when nothing is armed or
			// once the effect has run.
			if( m_time < this.blockController.GetBlockData().RangeEffectStartingTimeDelay ) return false;

			m_isWaiting = false;
			DoRangeEffect();
			return true;
		}

		public override void OnDamageToBlock( BlockController block, DamageToBlockInfo dmg )
		{
			// Damage to every block arrives here, so only damage to this block counts.
			if( block != this.blockController ) return;
			if( this.blockController.GetBlockData().RangeEffectStartCondition != RANGE_EFFECT_START_CONDITION.DAMAGED ) return;

			DoRangeEffect();
		}

		private void DoRangeEffect()
		{
			GameManager gameManager = XCSingleton<GameManager>.instance;
			BlockData blockData = this.blockController.GetBlockData();

			// The cells and directions lists stay the same length, and entry i of one matches
			// entry i of the other.
			List<CellIndex2> cells = new List<CellIndex2>();
			List<QUAD_8DIRECTION> directions = new List<QUAD_8DIRECTION>();
			if( blockData.RangeEffectRangeType == RANGE_EFFECT_RANGE_TYPE.LINEAR_DIRECTION )
			{
				for( int d = 0; d < 4; ++d )
				{
					CellIndex2 cell = this.blockController.CellIndex;
					for( int n = 0; n < blockData.RangeEffectIntParam; ++n )
					{
						// Each of the first four Quad8Direction steps is walked outward, and a
						// line stops at the first cell off the board. A block by an edge therefore
						// gets fewer cells on that side.
						cell = cell + GameManager.Quad8Direction[d];
						if( !gameManager.IsValidTileXY( cell ) ) break;
						cells.Add( cell );
						directions.Add( ( QUAD_8DIRECTION )d );
					}
				}
			}
			else
			{
				List<BlockController> blocks = gameManager.GetRandomNormalBlocks( blockData.RangeEffectRandomSelectNumber );
				// A null list means no cells. Each random cell gets CENTER as its direction.
				for( int i = 0; blocks != null && i < blocks.Count; ++i )
				{
					cells.Add( blocks[i].CellIndex );
					directions.Add( QUAD_8DIRECTION.CENTER );
				}
			}

			for( int i = 0; i < cells.Count; ++i )
			{
				if( blockData.RangeEffectType == RANGE_EFFECT_TYPE.DELETE_BLOCK )
				{
					gameManager.BombingBlock( blockData, 1, cells[i].Index, directions[i], this.blockController.DeletingTag, i + 1 );
					continue;
				}

				string blockName = blockData.RangeEffectStringParam;
				// With respawn conditions, the block to make is asked for again for each cell, and
				// a cell is skipped when none qualifies.
				if( blockData.RangeEffectRespawnCondition.Count > 0 )
				{
					RespawnConditionInfo respawn = gameManager.GetRespawnBlockData( blockData.RangeEffectRespawnCondition );
					if( respawn == null ) continue;
					blockName = respawn.BlockDataInfo.BlockDataName;
				}

				BlockData makeData = XCSingleton<ResourceManager>.instance.GetBlockData( blockName );
				if( makeData == null ) continue;

				BlockController old = gameManager.GetBlockByXY( cells[i].x, cells[i].y, makeData.BlockLayer );
				if( old != null )
				{
					// An occupied cell is replaced only when the new block is on the MIDDLE layer
					// and the old one is a normal block. Any other occupant keeps its cell.
					if( makeData.BlockLayer != BLOCK_LAYER.MIDDLE || !old.IsNormalBlock ) continue;
					old.RemoveBlock( false );
				}
				gameManager.CreateBlock( makeData, cells[i], BlockDataInfo.CreateBlockDataInfo( cells[i].x, cells[i].y, blockName, makeData.HP ) );
			}
		}

	}

}
