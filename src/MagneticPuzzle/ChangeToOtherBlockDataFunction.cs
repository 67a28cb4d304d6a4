/*
 * Counts the turn starts after the first in m_turnCounter and, once the count reaches
 * ChangeStartTurn, swaps the block's data for OtherBlockDataName on every later turn start.
 */
namespace MagneticPuzzle
{

	/// <summary>
	/// After ChangeStartTurn turn starts the block turns into OtherBlockDataName in place.
	/// </summary>
	public class ChangeToOtherBlockDataFunction : BlockFunctionDelegate
	{

		private int m_turnCounter = 0;

		public ChangeToOtherBlockDataFunction()
		{

		}

		public override void OnStartPhase( GAME_PHASE phase )
		{
			if( phase != GAME_PHASE.TURNSTART ) return;
			if( XCSingleton<GameManager>.instance.IsFirstTurn ) return;

			// With ChangeStartTurn 2 the counter is 1 at the second turn start and returns, then 2
			// at the third, which changes the block.
			m_turnCounter++;
			if( m_turnCounter < this.blockController.GetBlockData().ChangeStartTurn ) return;

			BlockData other = XCSingleton<ResourceManager>.instance.GetBlockData( this.blockController.GetBlockData().OtherBlockDataName );
			if( other != null )
				this.blockController.ChangeBlockData( other );
		}

	}

}
