namespace MagneticPuzzle
{

	/// <summary>
	/// A bomb worn down one HP a hit (BlockController caps its damage at 1), also by the switch
	/// connected to it. When its HP runs out it blows up the eight cells around it.
	/// </summary>
	public class SwitchBombFunction : BlockFunctionDelegate
	{

		public SwitchBombFunction()
		{

		}

		public override void DoConnectionAction()
		{
			this.blockController.DamageToBlock( new DamageToBlockInfo( null, this.blockController.CellIndex, 1, false, QUAD_8DIRECTION.CENTER, 0, 0 ) );
		}

		public override void DoSpecialBlockAction( bool isBomb, QUAD_8DIRECTION direction )
		{
			if( this.blockController.CurHP > 0 ) return;

			CellIndex2[] nearCell = GameManager.Quad8Direction;
			for( int i = 0; i < nearCell.Length; ++i )
			{
				CellIndex2 cell = this.blockController.CellIndex + nearCell[i];
				if( !XCSingleton<GameManager>.instance.IsValidTileXY( cell ) ) continue;

				XCSingleton<GameManager>.instance.BombingBlock( this.blockController.GetBlockData(), 1, cell.Index, ( QUAD_8DIRECTION )i, this.blockController.DeletingTag, 1 );
			}
		}

	}

}
