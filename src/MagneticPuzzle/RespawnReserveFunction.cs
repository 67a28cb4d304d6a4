namespace MagneticPuzzle
{

	/// <summary>
	/// When this block is destroyed, a block of the same data is reserved to come back in place of
	/// a random normal block after RespawnReserveTurn turns (GameManager's respawn reservations).
	/// </summary>
	public class RespawnReserveFunction : BlockFunctionDelegate
	{

		public RespawnReserveFunction()
		{

		}

		public override void OnDestroyBlock( BlockController block )
		{
			if( block != this.blockController ) return;

			XCSingleton<GameManager>.instance.AddBlockRespawnReservation( new BlockRespawnReservation( this.blockController.GetBlockData() ) );
		}

	}

}
