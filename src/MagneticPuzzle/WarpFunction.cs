using System.Collections.Generic;

namespace MagneticPuzzle
{

	/// <summary>
	/// A warp cell linked (its BlockDataInfo's Connection) to another: at each turn start after the
	/// first the movable blocks standing on the two cells trade places. A pair trades once a turn.
	/// </summary>
	public class WarpFunction : BlockFunctionDelegate
	{

		public static List<int> s_warpedCells = new List<int>();

		public WarpFunction()
		{

		}

		public override void OnStartPhase( GAME_PHASE phase )
		{
			if( phase != GAME_PHASE.TURNSTART )
			{
				s_warpedCells.Clear();
				return;
			}

			if( XCSingleton<GameManager>.instance.IsFirstTurn ) return;
			if( this.blockController.GetBlockDataInfo() == null ) return;

			CellIndex2 from = this.blockController.CellIndex;
			CellIndex2 to = this.blockController.GetBlockDataInfo().Connection;
			if( from == to || !XCSingleton<GameManager>.instance.IsValidTileXY( to ) ) return;
			if( s_warpedCells.Contains( from.Index ) || s_warpedCells.Contains( to.Index ) ) return;

			BlockController fromBlock = XCSingleton<GameManager>.instance.GetBlockByXY( from.x, from.y, BLOCK_LAYER.MIDDLE );
			BlockController toBlock = XCSingleton<GameManager>.instance.GetBlockByXY( to.x, to.y, BLOCK_LAYER.MIDDLE );
			if( fromBlock == null || toBlock == null ) return;
			if( !fromBlock.IsMovable || !toBlock.IsMovable ) return;

			s_warpedCells.Add( from.Index );
			s_warpedCells.Add( to.Index );

			XCSingleton<GameManager>.instance.SwapBlock( from, to );
			fromBlock.RefreshBlockPosition();
			toBlock.RefreshBlockPosition();
		}

	}

}
