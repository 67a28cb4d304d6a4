/*
 * A block behaviour that acts only in the turn-start phase: it gathers the qualifying neighbours,
 * picks one at random and replaces it, and does nothing when the changed data can't be found or no
 * neighbour qualifies.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{

	/// <summary>
	/// At each turn start after the first, devours one normal block next to it: that block breaks
	/// and ChangedBlockName takes its cell.
	/// </summary>
	public class BlockDevourerFunction : BlockFunctionDelegate
	{

		public BlockDevourerFunction()
		{

		}

		public override void OnStartPhase( GAME_PHASE phase )
		{
			if( phase != GAME_PHASE.TURNSTART ) return;
			if( XCSingleton<GameManager>.instance.IsFirstTurn ) return;

			// Without a BlockData for ChangedBlockName nothing is devoured, so a neighbour is
			// never broken without a replacement.
			BlockData changedData = XCSingleton<ResourceManager>.instance.GetBlockData( this.blockController.GetBlockData().ChangedBlockName );
			if( changedData == null ) return;

			List<BlockController> candidates = new List<BlockController>();
			CellIndex2[] nearCell = XCSingleton<GameManager>.instance.GetNearCellArray( this.blockController.CellIndex );
			for( int i = 0; i < nearCell.Length; ++i )
			{
				// Each near-cell entry is an offset that is added to this block's own cell, and
				// the lookup returns null where no middle-layer block stands.
				CellIndex2 cell = this.blockController.CellIndex + nearCell[i];
				BlockController block = XCSingleton<GameManager>.instance.GetBlockByXY( cell.x, cell.y, BLOCK_LAYER.MIDDLE );
				if( block != null && block.IsNormalBlock && !block.IsSpecial )
					candidates.Add( block );
			}

			if( candidates.Count == 0 ) return;

			// The int overload of Random.Range excludes its upper bound, so with 3 candidates the
			// index is 0, 1 or 2.
			BlockController target = candidates[ Random.Range( 0, candidates.Count ) ];
			// The cell is read before the block is removed, so the new block is created where the
			// old one stood.
			CellIndex2 targetCell = target.CellIndex;
			target.RemoveBlockWithExplosion( true );
			XCSingleton<GameManager>.instance.CreateBlock( changedData, targetCell,
				BlockDataInfo.CreateBlockDataInfo( targetCell.x, targetCell.y, changedData.BlockDataName, changedData.HP ) );
		}

	}

}
