/*
 * Pairs a block awaiting respawn with its delay from RespawnReserveTurn and a counter that
 * AddCurrentTurn raises from zero.
 */
namespace MagneticPuzzle
{
	public class BlockRespawnReservation
	{
		public BlockData BlockData;
		public int Turn;
		public int CurTurn;

		public BlockRespawnReservation (BlockData blockData)
		{
			BlockData = blockData;
			Turn = blockData.RespawnReserveTurn;
			CurTurn = 0;
		}

		public void AddCurrentTurn ()
		{
			CurTurn++;
		}
	}
}
