/*
 * Counts turn starts since init and queues the block for forced breaking once the count reaches
 * AutoDestroyTurn minus one, for example at turn 2 when AutoDestroyTurn is 3, and again at every
 * turn start after that.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class AutoDestroyBlock : BlockFunctionDelegate
	{
		int m_turn;
		
		protected override void OnInit()
		{
			m_turn = 0;
		}

		public override void OnTurnStart()
		{
			m_turn++;
			if(m_turn >= blockController.GetBlockData().AutoDestroyTurn - 1)
			{
				XCSingleton<GameManager>.instance.AddForcedToBreakBlock(blockController);
			}

		}
	} // end of class AutoDestroyBlock
}
