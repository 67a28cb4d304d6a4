using UnityEngine;

namespace MagneticPuzzle
{

	/// <summary>
	/// A cell block that, at each turn start, gives the normal block standing on it a colour drawn
	/// from ChangeNormalBlockPool.
	/// </summary>
	public class ChangeNormalBlockInCellFunction : BlockFunctionDelegate
	{

		public ChangeNormalBlockInCellFunction()
		{

		}

		public override void OnStartPhase( GAME_PHASE phase )
		{
			if( phase != GAME_PHASE.TURNSTART ) return;
			if( XCSingleton<GameManager>.instance.IsFirstTurn ) return;

			BlockData blockData = this.blockController.GetBlockData();
			if( blockData.ChangeNormalBlockPool.Count == 0 ) return;

			BlockController middle = XCSingleton<GameManager>.instance.GetBlockByXY( this.blockController.XPos, this.blockController.YPos, BLOCK_LAYER.MIDDLE );
			if( middle == null || middle == this.blockController ) return;
			if( !middle.IsNormalBlock || middle.IsSpecial ) return;

			BLOCK_TYPE next = blockData.ChangeNormalBlockPool[ Random.Range( 0, blockData.ChangeNormalBlockPool.Count ) ];
			if( next != middle.BlockType )
				middle.ChangeDefaultBlockColor( next );
		}

	}

}
