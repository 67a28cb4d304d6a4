/*
 * Gives a block a hidden block beneath it: at init a child block is built from either a weighted
 * pick of the block data's DedicatedHiddenBlock entries or the game manager's current hidden
 * block, and it is hidden unless IsHiddenBlockDisplayed. When this block is destroyed during play,
 * a real block with the hidden block's data and info is created in its cell.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class HiddenBlockFunction : BlockFunctionDelegate
	{

		private BlockController m_hiddenBlock;

		public HiddenBlockFunction()
		{

		}

		protected override void OnInit()
		{
			if( this.blockController.GetBlockData().IsDedicatedHiddenBlock )
			{
				// Weighted pick: with weights 2 and 3, r is 0–4; r 0–1 takes the first entry and
				// 2–4 the second.
				int totalProb = 0;
				for( int i=0; i<this.blockController.GetBlockData().DedicatedHiddenBlock.Count; i++ ) totalProb += this.blockController.GetBlockData().DedicatedHiddenBlock[i].respawnProb;

				int r = Random.Range( 0, totalProb );
				int checkProb = 0;
				// With no entries, or no block data found for the name, nothing is built and
				// m_hiddenBlock stays null, which the checks below and in OnDestroy expect.
				for( int i=0; i<this.blockController.GetBlockData().DedicatedHiddenBlock.Count; i++ )
				{
					checkProb += this.blockController.GetBlockData().DedicatedHiddenBlock[i].respawnProb;
					if( r < checkProb )
					{
						BlockDataInfo info = this.blockController.GetBlockData().DedicatedHiddenBlock[i].blockDataInfo;
						// The chosen entry is placed at this block's cell.
						info.X = this.blockController.XPos;
						info.Y = this.blockController.YPos;
						this.CreateHiddenBlock( this.blockController.GetBlockData().DedicatedHiddenBlock[i].blockDataName, info );
						break;
					}
				}

			}else{
				HiddenBlockInfo hiddenBlockInfo = XCSingleton<GameManager>.instance.GetCurrentHiddenBlock();
				this.CreateHiddenBlock( hiddenBlockInfo.blockDataName, hiddenBlockInfo.blockDataInfo );
			}

			if( this.m_hiddenBlock != null && !this.blockController.GetBlockData().IsHiddenBlockDisplayed )
			{
				this.m_hiddenBlock.SelfGameObject.SetActive( false );
			}
		}

		private void CreateHiddenBlock( string blockDataName, BlockDataInfo blockDataInfo )
		{
			BlockData blockData = XCSingleton<ResourceManager>.instance.GetBlockData( blockDataName );
			if( blockData == null )return;
			
			// ブロック生成
			this.m_hiddenBlock = XCSingleton<GameManager>.instance.CreateBlockObject( blockData, this.blockController.CellIndex, blockDataInfo );
			this.m_hiddenBlock.RemoveAllGameObserver();// 隠しブロックはチェインの対象にならない
			// Parenting makes the hidden block follow this block when it moves.
			this.m_hiddenBlock.SelfTransform.parent = this.blockController.SelfTransform;
			this.m_hiddenBlock.SelfTransform.localPosition = new Vector3( 0f, 0f, -0.162f );// 後ろに表示したいので手前へオフセット
		}

		public override void OnDestroy()
		{
			// 生成できてなかったらなにもしない
			if( this.m_hiddenBlock == null )return;

			// ゲーム終了時には取得できないので
			if( XCSingleton<GameManager>.instance.gamePhase != GAME_PHASE.NOT_AVAILABLE )
			{
				// The replacement takes this block's get sound, so collecting it plays the
				// covering block's sound.
				BlockController block = XCSingleton<GameManager>.instance.CreateBlock( this.m_hiddenBlock.GetBlockData(), this.blockController.CellIndex, this.m_hiddenBlock.GetBlockDataInfo() );
				if( block != null )
				{
					block.blockGetSoundName = this.blockController.GetBlockData().BlockGetSoundName;
				}
			}
			// The child copy is destroyed whether or not a replacement was made.
			this.m_hiddenBlock.Destroy();
		}

	}

}
