namespace MagneticPuzzle
{

	/// <summary>
	/// A bomb that goes off when the blocks have finished dropping: it breaks itself and hits the
	/// eight cells around it, once a turn, and holds the turn for that deletion as ExitFunction
	/// does.
	/// </summary>
	public class BlockEndDropBomb : BlockFunctionDelegate
	{

		private bool m_isExploded = false;

		public BlockEndDropBomb()
		{

		}

		public override void OnTurnStart()
		{
			m_isExploded = false;
		}

		public override bool OnFinishAfterDrop()
		{
			if( m_isExploded ) return true;
			m_isExploded = true;

			if( !this.blockController.DamageToBlockToDie() ) return true;
			XCSingleton<GameManager>.instance.AddDamagedBlock( this.blockController );

			CellIndex2[] nearCell = GameManager.Quad8Direction;
			for( int i = 0; i < nearCell.Length; ++i )
			{
				CellIndex2 cell = this.blockController.CellIndex + nearCell[i];
				if( !XCSingleton<GameManager>.instance.IsValidTileXY( cell ) ) continue;

				XCSingleton<GameManager>.instance.BombingBlock( this.blockController.GetBlockData(), 1, cell.Index, ( QUAD_8DIRECTION )i, this.blockController.DeletingTag, 1 );
			}

			return false;
		}

	}

}
