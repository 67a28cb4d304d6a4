/*
 * Every so often at turn start, swaps this block with a random normal block, keeping only swaps
 * that leave no match, and animates the pair: this block jumps while the other slides, and
 * OnUpdateTurnStartPhase holds the phase until both finish. The static s_currentTargetList keeps
 * two random movers from taking the same cell in one turn start.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{

	public class RandomMoveFunction : BlockFunctionDelegate
	{

		public static float		s_randomMovingTime = 1f;
		/// <summary>
		/// Cell indexes already taken this turn start; emptied when any other phase starts.
		/// </summary>
		public static List<int>	s_currentTargetList = new List<int>();

		private int						m_moveCounter = 0;
		private List<BlockController>	m_movingBlocks = new List<BlockController>();
		private bool					m_isRandomMoving;
		private bool					m_isFinished;

		public RandomMoveFunction()
		{

		}

		public override void OnStartPhase(GAME_PHASE phase)
		{
			if( phase != GAME_PHASE.TURNSTART )
			{
				s_currentTargetList.Clear();
				return;
			}

			this.m_movingBlocks.Clear();
			this.m_isRandomMoving = false;
			this.m_isFinished = false;

			this.m_moveCounter++;
			// The counter must pass RandomMoveTurn: with 2, moves happen on every third turn
			// start.
			if( this.m_moveCounter > this.blockController.GetBlockData().RandomMoveTurn )
			{
				this.m_moveCounter = 0;

				bool okFlag = false;
				int failCount = 0;
				while( !okFlag )
				{
					failCount++;
					// At most ten attempts, counting those skipped for a taken cell.
					if( failCount > 10 )break;
					
					BlockController chooseBlock = XCSingleton<GameManager>.instance.GetRandomNormalBlocks();
					if( chooseBlock == null )break;
					XCSingleton<GameManager>.instance.AddSelectedBlock( chooseBlock );

					if( s_currentTargetList.Contains( chooseBlock.CellIndex.Index ) )continue;
					
					XCSingleton<GameManager>.instance.SwapBlock( this.blockController.CellIndex, chooseBlock.CellIndex );
					// A swap that creates a match is undone and another block is tried.
					if( !XCSingleton<GameManager>.instance.IsExistsMatchedBlock(null) ){
						okFlag = true;
					}else{
						XCSingleton<GameManager>.instance.SwapBlock( this.blockController.CellIndex, chooseBlock.CellIndex );
					}

					if( okFlag ){
						s_currentTargetList.Add( chooseBlock.CellIndex.Index );
						this.m_movingBlocks.Add( this.blockController );
						this.m_movingBlocks.Add( chooseBlock );
						this.blockController.InitJumpBlock( chooseBlock.CellIndex, this.blockController.CellIndex, s_randomMovingTime );
						chooseBlock.InitMoveBlock( chooseBlock.SelfTransform.position, XCSingleton<GameManager>.instance.GetBlockPosition( chooseBlock.CellIndex.x, chooseBlock.CellIndex.y, BLOCK_LAYER.MIDDLE ), s_randomMovingTime );
						this.m_isRandomMoving = true;
						this.m_isFinished = false;
						break;
					}
				}
			}
		}

		public override bool OnUpdateTurnStartPhase()
		{
			if( !this.m_isRandomMoving )return true;// 対象外はここで終わり

			if( this.m_isFinished )return true;// 移動終わり

			this.m_isFinished = true;
			for( int i=0; i<this.m_movingBlocks.Count; i++ )
			{
				if( this.m_movingBlocks[i] == null )continue;

				// Entry 0 is this block, added first, so it uses the jump motion.
				if( i == 0 ){
					if( !this.m_movingBlocks[i].JumpBlock() )this.m_isFinished = false;
				}else{
					if( !this.m_movingBlocks[i].MoveBlock() )this.m_isFinished = false;
				}
			}
			return this.m_isFinished;// 移動終わっていないブロックがあれば待機
		}

	}

}
