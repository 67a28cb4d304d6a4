namespace MagneticPuzzle
{

	/// <summary>
	/// A respawnable block broken to 0 HP stays in its cell (BlockController keeps it) and comes
	/// back with full HP after RespawnTurn turn starts; with IsRespawnMove it comes back in the cell
	/// of a random normal block, which takes its old cell.
	/// </summary>
	public class RespawnFunction : BlockFunctionDelegate
	{

		private int m_turnCounter = 0;

		public RespawnFunction()
		{

		}

		public override void OnStartPhase( GAME_PHASE phase )
		{
			if( phase != GAME_PHASE.TURNSTART ) return;
			if( !this.blockController.IsRespawnTime ) return;

			m_turnCounter++;
			if( m_turnCounter < this.blockController.GetBlockData().RespawnTurn ) return;

			m_turnCounter = 0;
			this.blockController.RespawnBlock();

			if( this.blockController.GetBlockData().IsRespawnMove )
			{
				BlockController target = XCSingleton<GameManager>.instance.GetRandomNormalBlocks();
				if( target == null ) return;

				XCSingleton<GameManager>.instance.SwapBlock( this.blockController.CellIndex, target.CellIndex );
				this.blockController.RefreshBlockPosition();
				target.RefreshBlockPosition();
			}
		}

	}

}
