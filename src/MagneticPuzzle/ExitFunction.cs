/*
 * Removes a middle-layer block sitting on this exit cell when its block data name is in the exit's
 * ExitBlockName list, and holds the after-drop finish while that block is handled.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class ExitFunction : BlockFunctionDelegate
	{

		public ExitFunction()
		{

		}

		public override bool OnFinishAfterDrop()
		{
			return this.ExitBlock();
		}

		private bool ExitBlock()
		{
			BlockController nextMiddle = XCSingleton<GameManager>.instance.GetBlockByXY( this.blockController.XPos, this.blockController.YPos, BLOCK_LAYER.MIDDLE );
			if( nextMiddle == null ) return true;

			for( int i=0; i<this.blockController.GetBlockData().ExitBlockName.Count; i++ )
			{
				if( this.blockController.GetBlockData().ExitBlockName[i] == nextMiddle.GetBlockData().BlockDataName )
				{
					if( nextMiddle.GetBlockData().IgnoreGetBlockWhenExit ) nextMiddle.CheckIgnoreGetBlockWhenExit( true );
					// If the damage does not kill it, the ignore flag set above is cleared again;
					// only the first matching name is handled, and either way false keeps the
					// finish waiting.
					if( nextMiddle.DamageToBlockToDie() ){
						XCSingleton<GameManager>.instance.AddDamagedBlock( nextMiddle );// から当たり回避用におかないと、HPがすでに０で当たり判定してしまう
						if( !nextMiddle.GetBlockData().IgnoreGetBlockWhenExit ){
							XCSingleton<ObserverManager>.instance.OnExitBlock( nextMiddle );
						}
					}else{
						nextMiddle.CheckIgnoreGetBlockWhenExit( false );
					}
					return false;// 終了し終わるまで待つ
				}
			}

			return true;// 対象以外はブロックダメージ待たなくていい
		}

	}

}
