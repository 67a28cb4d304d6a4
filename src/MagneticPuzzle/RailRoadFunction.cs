/*
 * A rail cell that carries blocks along its RailRoadDirection in the after-drop phase. At
 * AFTERDROP start each rail records the middle block on it and adds its destination, if on the
 * board, to the static m_railedCells; OnUpdateAfterDrop then slides that block one cell on,
 * removing it with an explosion if the rail points off the board, and a rail no other rail feeds
 * spawns a random block that slides in from outside. The list and m_isInited reset at TURNEND.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{
	/// <summary>
	/// レールブロック
	/// </summary>
	public class RailRoadFunction : BlockFunctionDelegate
	{
		/// <summary>
		/// Destination cells of every rail this turn; all rails must fill it at AFTERDROP start
		/// before any update reads it.
		/// </summary>
		public static List<CellIndex2> m_railedCells = new List<CellIndex2>();
		private bool m_isTurnEnd;
		private bool m_isInited;
		private BlockController m_targetBlock;
		private BlockController m_newBlock;
		private CellIndex2 m_direction;
		private CellIndex2 m_nextIndex;
		private QUAD_8DIRECTION[] m_checkDirection = new QUAD_8DIRECTION[4]
		{
			QUAD_8DIRECTION.UP,
			QUAD_8DIRECTION.LEFT,
			QUAD_8DIRECTION.RIGHT,
			QUAD_8DIRECTION.DOWN
		};

		public RailRoadFunction()
		{
		}

		protected override void OnInit()
		{
			base.OnInit();
		}

		public override void OnStartPhase(GAME_PHASE phase)
		{
			base.OnStartPhase(phase);

			if (phase == GAME_PHASE.TURNSTART)
			{
				this.m_isTurnEnd = false;
			}
			else if (phase == GAME_PHASE.AFTERDROP)
			{
				this.m_targetBlock = XCSingleton<GameManager>.instance.GetBlockByXY(this.blockController.XPos, this.blockController.YPos, BLOCK_LAYER.MIDDLE);
				this.m_direction = GameManager.Quad8Direction[(int)this.blockController.GetBlockData().RailRoadDirection];
				this.m_nextIndex = this.m_direction + this.blockController.CellIndex;
				if(XCSingleton<GameManager>.instance.IsValidTileXY(this.m_nextIndex))
					m_railedCells.Add(this.m_nextIndex);
			}
			else if (phase == GAME_PHASE.TURNEND)
			{
				m_railedCells.Clear();
				this.m_isInited = false;
			}
		}

		public override bool OnUpdateAfterDrop()
		{
			if (this.m_targetBlock == null)
				return true;

			if (!this.m_isInited)
			{
				this.m_isInited = true;
				this.m_newBlock = null;
				// A cell that another rail feeds gets its block from that rail, so only unfed
				// cells spawn one.
				if(!m_railedCells.Contains(this.blockController.CellIndex))
				{
					CellIndex2 nextCell = this.blockController.CellIndex;
					// Ends on the first neighbour, in up, left, right, down order, that is off the
					// board, or on the down neighbour if all four are on it; the new block starts
					// there.
					for(int i = 0; i < this.m_checkDirection.Length; i++)
					{
						nextCell = this.blockController.CellIndex + GameManager.Quad8Direction[(int)this.m_checkDirection[i]];
						if(!XCSingleton<GameManager>.instance.IsValidTileXY(nextCell))
							break;
					}

					this.m_newBlock = XCSingleton<GameManager>.instance.CreateRandomDefaultBlock(this.blockController.CellIndex);
					this.m_newBlock.SelfTransform.position = XCSingleton<GameManager>.instance.GetBlockPosition(nextCell.x, nextCell.y, BLOCK_LAYER.MIDDLE);
				}
			}

			bool isNewBlockArrived = true;
			if(this.m_newBlock != null)
			{
				Vector3 blockPosition = XCSingleton<GameManager>.instance.GetBlockPosition(this.blockController.XPos, this.blockController.YPos, BLOCK_LAYER.MIDDLE);
				Vector3 diff = blockPosition - this.m_newBlock.SelfTransform.position;
				// Within 0.1 units it snaps into place; otherwise it moves 5 units per second,
				// about 0.083 per frame at 60 fps.
				if(diff.sqrMagnitude < 0.01f)
				{
					this.m_newBlock.SelfTransform.position = blockPosition;
				}
				else
				{
					isNewBlockArrived = false;
					this.m_newBlock.SelfTransform.Translate(diff.normalized * 5 * Time.deltaTime);
				}
			}

			Vector3 nextPosition = XCSingleton<GameManager>.instance.GetBlockPosition(this.m_nextIndex.x, this.m_nextIndex.y, BLOCK_LAYER.MIDDLE);
			Vector3 diff2 = nextPosition - this.m_targetBlock.SelfTransform.position;
			if (diff2.sqrMagnitude < 0.01f)
			{
				this.m_targetBlock.SelfTransform.position = nextPosition;
				if(XCSingleton<GameManager>.instance.IsValidTileXY(this.m_nextIndex))
					this.m_targetBlock.SetBlockIndex(this.m_nextIndex.x, this.m_nextIndex.y);
				else if(this.m_targetBlock.SelfGameObject.activeSelf)
					// Once only: a removed block goes back to the pool, inactive, while this waits on the others.
					this.m_targetBlock.RemoveBlockWithExplosion(false);

				// True only once the spawned block has also arrived, so the phase waits for both.
				return isNewBlockArrived;
			}
			this.m_targetBlock.SelfTransform.Translate(diff2.normalized * 5 * Time.deltaTime);
			return false;
		}
	}
}
