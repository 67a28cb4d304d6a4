/*
 * Spreads a block type across the board. At each turn start after the first, the first instance of
 * a block data name to run acts for every block with that name, turning up to
 * InfectBlockNumberAtOnce neighbouring cells into new copies, then restoring HP on up to
 * InfectBlockNumberToRestore damaged copies. The static name list, emptied when the turn-start
 * phase ends, makes the other instances skip; damage to a copy during the turn adds the name
 * early, so that type does not spread next turn start.
 */
using System.Collections.Generic;

namespace MagneticPuzzle
{

	public class InfectFunction : BlockFunctionDelegate
	{

		/// <summary>
		/// Names that have already acted, or been hit, since the last turn-start phase ended;
		/// shared by all instances.
		/// </summary>
		public static List<string> infectedBlockNames = new List<string>();

		public InfectFunction()
		{

		}

		public override void OnStartPhase(GAME_PHASE phase)
		{
			if( phase == GAME_PHASE.TURNSTART )
			{
				if( XCSingleton<GameManager>.instance.IsFirstTurn ) return;
				if( !infectedBlockNames.Exists( x=>x == this.blockController.GetBlockData().BlockDataName ) ){
					infectedBlockNames.Add( this.blockController.GetBlockData().BlockDataName );
					this.InfectBlock();
				}
			}
		}

		public override void OnEndPhase(GAME_PHASE phase)
		{
			if( phase == GAME_PHASE.TURNSTART )
			{
				if( infectedBlockNames.Count != 0 ){
					infectedBlockNames.Clear();
				}
			}
		}

		public override void OnDamageToBlock( BlockController block, DamageToBlockInfo dmg )
		{
			if( block != this.blockController ) return;

			if( !infectedBlockNames.Exists( x=>x == this.blockController.GetBlockData().BlockDataName ) ){
				infectedBlockNames.Add( this.blockController.GetBlockData().BlockDataName );
			}
		}

		public void InfectBlock()
		{
			List<BlockController> targetBlocks = XCSingleton<GameManager>.instance.FindAllBlocksByBlockDataName( this.blockController.GetBlockData().BlockDataName );
			List<CellIndex2> nextCells = new List<CellIndex2>();
			int i;
			int j;

			if( targetBlocks.Count == 0 ) return;

			for( i=0; i<targetBlocks.Count; i++ )
			{
				if( targetBlocks[i] == null ) continue;
				
				CellIndex2[] nearCellArray = XCSingleton<GameManager>.instance.GetNearCellArray( targetBlocks[i].CellIndex );
				for( j=0; j<nearCellArray.Length; j++ )
				{
					CellIndex2 next = targetBlocks[i].CellIndex + nearCellArray[j];

					// Outside the middle layer, a cell qualifies only when it holds a normal
					// middle-layer block.
					if( this.blockController.GetBlockData().BlockLayer != BLOCK_LAYER.MIDDLE )
					{
						BlockController middle = XCSingleton<GameManager>.instance.GetBlockByXY( next.x, next.y, BLOCK_LAYER.MIDDLE );
						if( middle == null )continue;
						if( !middle.IsNormalBlock )continue;// この任意レイヤーは床タイプ
					}
					BlockController nextBlock = XCSingleton<GameManager>.instance.GetBlockByXY( next.x, next.y, this.blockController.GetBlockData().BlockLayer );
					// An empty cell qualifies if it is on the board and not blank; an occupied one
					// if it is not blank, holds another type and is a normal block.
					if( nextBlock == null ){
						if( !XCSingleton<GameManager>.instance.IsValidTileXY(next) )continue;// Invasionでブロック置いてあり枠外のとき
						if( XCSingleton<GameManager>.instance.IsBlankTileXY(next) )continue;// Floorタイプだと空きマス
						nextCells.Add( next );
					}else{
						if( XCSingleton<GameManager>.instance.IsBlankTileXY(next) )continue;//（BlockTypeがFloorのときは空きマス除外）
						if( nextBlock.GetBlockData().BlockDataName == targetBlocks[i].GetBlockData().BlockDataName )continue;
						if( !nextBlock.IsNormalBlock ) continue;
						// A cell next to two infected blocks is added twice, which raises its
						// chance of being picked.
						nextCells.Add( next );
					}
				}
			}

			for( i=0; i<this.blockController.GetBlockData().InfectBlockNumberAtOnce; i++ )
			{
				if( nextCells.Count == 0 )break;

				// Picked entries are removed from the list; with 5 candidates and
				// InfectBlockNumberAtOnce 2, two random entries are taken.
				int r = UnityEngine.Random.Range( 0, nextCells.Count );
				CellIndex2 idx = nextCells[r];
				nextCells.RemoveAt( r );

				// 既存に存在すれば消す
				BlockController targetBlock = XCSingleton<GameManager>.instance.GetBlockByXY( idx.x, idx.y, this.blockController.GetBlockData().BlockLayer );
				if( targetBlock != null ){
					targetBlock.RemoveBlock( false );// マッチしなくするため、消しフラグだけON
				}

				// The copy starts at this block's StartHP.
				BlockDataInfo blockDataInfo = BlockDataInfo.CreateBlockDataInfo(idx.x, idx.y, this.blockController.GetBlockData().BlockDataName, this.blockController.StartHP, false, new CellIndex2(), BLOCK_LAYER.MIDDLE);
				XCSingleton<GameManager>.instance.CreateBlock(this.blockController.GetBlockData(), idx, blockDataInfo);
			}

			if( this.blockController.GetBlockData().InfectBlockNumberToRestore > 0 )
			{
				List<BlockController> restoreBlocks = new List<BlockController>();
				// Searched again so the copies just made are included; only copies whose CurHP
				// differs from StartHP count.
				targetBlocks = XCSingleton<GameManager>.instance.FindAllBlocksByBlockDataName( this.blockController.GetBlockData().BlockDataName );
				for( i=0; i<targetBlocks.Count; i++ )
				{
					if( targetBlocks[i] == null ) continue;
					if( targetBlocks[i].StartHP == targetBlocks[i].CurHP )continue;
					restoreBlocks.Add( targetBlocks[i] );
				}

				if( restoreBlocks.Count > 0 ){
					for( i=0; i<this.blockController.GetBlockData().InfectBlockNumberToRestore; i++ )
					{
						if( restoreBlocks.Count == 0 )break;
	
						int r = UnityEngine.Random.Range( 0, restoreBlocks.Count );
						// Each restore uses the picked block's own InfectBlockRestoreValue, and
						// removal keeps one block from being restored twice in a turn.
						restoreBlocks[r].RestoreHP( restoreBlocks[r].GetBlockData().InfectBlockRestoreValue );
						restoreBlocks.RemoveAt( r );
					}
				}
			}
		}

	}

}
