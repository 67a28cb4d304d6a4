/*
 * A ready booster that passes the block name from EffectParam to AddDefaultBlockProbDouble at
 * init, then finishes input on its first update.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class ReadyBoosterRespawnProb : BoosterDelegate
	{
		string m_blockName;
		int m_number;
		
		protected override void OnInitBooster()
		{
			string[] param = m_boosterData.EffectParam.Split(',');
			m_blockName = param[0];
			XCSingleton<GameManager>.instance.AddDefaultBlockProbDouble(m_blockName);
		}
		
		public override bool OnUpdateUseReadyBoosterPhase()
		{
			FinishInput();
			return base.OnUpdateUseReadyBoosterPhase();
		}
	}
}
