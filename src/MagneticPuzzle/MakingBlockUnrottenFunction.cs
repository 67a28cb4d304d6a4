/*
 * At each turn start, makes the middle-layer block in this block's cell unrotten; the check
 * against this block keeps a middle-layer function block from acting on itself.
 */
namespace MagneticPuzzle
{

	public class MakingBlockUnrottenFunction : BlockFunctionDelegate
	{

		public MakingBlockUnrottenFunction()
		{

		}

		public override void OnStartPhase(GAME_PHASE phase)
		{
			if (phase == GAME_PHASE.TURNSTART)
			{
				BlockController blockByXY = XCSingleton<GameManager>.instance.GetBlockByXY(this.blockController.XPos, this.blockController.YPos, BLOCK_LAYER.MIDDLE);
				if (blockByXY != null && blockByXY != this.blockController)
				{
					blockByXY.MakeBlockUnrotten();
				}
			}
		}
	}

}
