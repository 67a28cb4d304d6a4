/*
 * At each turn start, if the middle-layer block in this block's cell has the data name
 * From_MiddleBlockDataName, its data is replaced with the block data loaded under
 * To_OtherBlockDataName.
 */
using UnityEngine;

public class MakeMiddleBlockToOtherFunction : MagneticPuzzle.BlockFunctionDelegate
{

	public MakeMiddleBlockToOtherFunction()
	{

	}

	public override void OnStartPhase(MagneticPuzzle.GAME_PHASE phase)
	{
		if( phase == MagneticPuzzle.GAME_PHASE.TURNSTART )
		{
			this.MakeMiddleBlockToOther();
		}
	}

	public void MakeMiddleBlockToOther()
	{
		MagneticPuzzle.BlockController middleBlock = XCSingleton<MagneticPuzzle.GameManager>.instance.GetBlockByXY( this.blockController.XPos, this.blockController.YPos, MagneticPuzzle.BLOCK_LAYER.MIDDLE );
		// An empty middle cell leaves nothing to convert.
		if( middleBlock == null ) return;

		if( middleBlock.GetBlockData().BlockDataName == this.blockController.GetBlockData().From_MiddleBlockDataName ){
			middleBlock.ChangeBlockData( XCSingleton<MagneticPuzzle.ResourceManager>.instance.GetBlockData( this.blockController.GetBlockData().To_OtherBlockDataName ) );
		}
	}

}
