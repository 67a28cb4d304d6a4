/*
 * Counts form blocks: each initialised instance adds one to the static MaxFormCount, and each adds
 * one to MakedFormNumber at every turn start, so three blocks add three per turn.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class FormFunction : BlockFunctionDelegate
	{

		public static int MaxFormCount = 0;
		
		public FormFunction()
		{

		}

		protected override void OnInit()
		{
			MaxFormCount++;
		}

		public override void OnStartPhase(GAME_PHASE phase)
		{
			if (phase == GAME_PHASE.TURNSTART)
			{
				this.UpdateFormCount();
			}
		}

		private void UpdateFormCount()
		{
			XCSingleton<GameManager>.instance.gameCondition.MakedFormNumber++;
		}
	}
}
