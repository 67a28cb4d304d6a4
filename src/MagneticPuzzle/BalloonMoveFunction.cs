/*
 * After a drop, moves the block one cell up when that cell is empty, or swaps places with a
 * movable block there. It then drives both blocks' drop motion.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class BalloonMoveFunction : BlockFunctionDelegate
    {
		bool m_isInited;
		bool m_isMovable;
		BlockController m_targetBlock;

		public override void OnStartPhase( GAME_PHASE phase )
		{
			base.OnStartPhase(phase);
			if(phase == GAME_PHASE.AFTERDROP)
			{
				m_isInited = false;
				m_isMovable = false;
				m_targetBlock = null;
			}
		}

		/// <summary>
		/// Called repeatedly. The first call after the AFTERDROP phase does the one-time index
		/// change; every call returns true only when DropBlock returns true for the block and for
		/// any swapped partner.
		/// </summary>
		public override bool OnUpdateAfterDropMoving ()
		{
			if(!m_isInited)
			{
				m_isInited = true;
				CellIndex2 currentIndex = blockController.CellIndex;

				CellIndex2 upIndex = blockController.CellIndex;
				// The cell above is taken as y + 1 here.
				upIndex.y++;

				if(XCSingleton<GameManager>.instance.IsValidTileXY(upIndex))
				{
					var upBlock = XCSingleton<GameManager>.instance.GetBlockByXY(upIndex.x, upIndex.y, blockController.GetBlockData().BlockLayer);
                    if (upBlock == null)
                    {
                        m_isMovable = true;
                    }
					if(upBlock != null && upBlock.IsMovable)
					{
						m_targetBlock = upBlock;
						m_isMovable = true;
					}

					if(m_isMovable)
					{
						blockController.SetBlockIndex(upIndex);
						if(m_targetBlock != null)
							m_targetBlock.SetBlockIndex(currentIndex);
					}
				}
			}

			bool result = true;
			if(m_targetBlock != null && !m_targetBlock.DropBlock())
				result = false;
			if(!blockController.DropBlock())
				result = false;

			return result;
		}
	}
}
