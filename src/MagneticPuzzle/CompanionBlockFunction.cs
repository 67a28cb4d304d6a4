/*
 * When this block takes damage, the same damage is passed to each block in its own layer on the
 * cells given by the game manager's neighbour offsets around it.
 */
namespace MagneticPuzzle
{
	public class CompanionBlockFunction : BlockFunctionDelegate
	{

		public CompanionBlockFunction()
		{

		}

		public override void OnDamageToBlock( BlockController block, DamageToBlockInfo dmg )
		{
			// The handler is called for damage to any block, so only hits on this block spread.
			if( block != this.blockController ) return;

			CellIndex2[] nearCellArray = XCSingleton<GameManager>.instance.GetNearCellArray( this.blockController.CellIndex );
			for( int i=0; i<nearCellArray.Length; i++ )
			{
				CellIndex2 next = this.blockController.CellIndex + nearCellArray[i];
				BlockController nextBlock = XCSingleton<GameManager>.instance.GetBlockByXY( next.x, next.y, this.blockController.GetBlockData().BlockLayer );
				if( nextBlock == null ) continue;
				nextBlock.DamageToBlock( dmg, false, false );
			}

		}

	}

}
