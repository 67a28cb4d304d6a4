namespace MagneticPuzzle
{

	/// <summary>
	/// A damaged block that is left alone for RestoreHPTurn turn starts gets RestoreHP back (never
	/// above its starting HP); any new damage starts the count again.
	/// </summary>
	public class RestoreHPFunction : BlockFunctionDelegate
	{

		private int m_turnCounter = 0;

		public RestoreHPFunction()
		{

		}

		public override void OnStartPhase( GAME_PHASE phase )
		{
			if( phase != GAME_PHASE.TURNSTART ) return;
			if( this.blockController.CurHP >= this.blockController.StartHP ) return;

			m_turnCounter++;
			if( m_turnCounter >= this.blockController.GetBlockData().RestoreHPTurn )
			{
				m_turnCounter = 0;
				this.blockController.RestoreHP( this.blockController.GetBlockData().RestoreHP );
			}
		}

		public override void OnDamageToBlock( BlockController block, DamageToBlockInfo dmg )
		{
			if( block != this.blockController ) return;
			m_turnCounter = 0;
		}

	}

}
