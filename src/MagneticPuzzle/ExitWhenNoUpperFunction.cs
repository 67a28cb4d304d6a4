/*
 * While blocks drop, this block kills itself and counts as exited once IsNoUpperBlock(false)
 * reports nothing above it.
 */
namespace MagneticPuzzle
{

	public class ExitWhenNoUpperFunction : BlockFunctionDelegate
	{

		public ExitWhenNoUpperFunction()
		{

		}

		public override void PlayingDropBlock()
		{
			ExitBlock();
		}

		private void ExitBlock()
		{
			if( this.blockController.IsNoUpperBlock( false ) ){
				// It is registered and reported only when the damage actually kills it.
				if( this.blockController.DamageToBlockToDie() ){
					XCSingleton<GameManager>.instance.AddDamagedBlock( this.blockController );// から当たり回避用におかないと、HPがすでに０で当たり判定してしまう
					XCSingleton<ObserverManager>.instance.OnExitBlock( this.blockController );
				}
			}
		}

	}

}
