/*
 * A ready booster that breaks random disturbing blocks. At init it takes the count from
 * EffectParam and keeps only non-normal results as targets. After this booster's GUI index
 * finishes, an effect flies to each target. When the last-created effect completes, all targets
 * are forced to break.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{
	public class ReadyBoosterDestroyBlock : BoosterDelegate
	{
		GUITurnMovingEffect m_guiTurnMovingEffect;
		
		int m_turn;
		int m_number;
		bool m_isStartEffect;

		List<BlockController> m_targetBlocks = new List<BlockController>();

		protected override void OnInitBooster()
		{
			string[] param = m_boosterData.EffectParam.Split(',');
			m_number = ParseUtil.ConvertInt(param[0], 0);

			for (int i = 0; i < m_number; ++i)
			{
				// Null and normal results are dropped, so fewer than m_number targets may be kept.
				BlockController block = XCSingleton<GameManager>.instance.GetRandomDisturbBlock();
				if (block == null)
				{
					continue;
				}

				if (!block.IsNormalBlock)
				{
					m_targetBlocks.Add(block);
				}
			}
		}
		
		public override bool OnUpdateUseReadyBoosterPhase()
		{
			if (m_targetBlocks.Count == 0)
			{
				// With no targets it returns true without spawning effects or calling FinishInput.
				return true;
			}

			if (!m_isStartEffect)
			{
				if (GUIReadyBoosterInfo.instance.IsFinishIndex(m_boosterData))
				{
					for (int i = 0; i < m_targetBlocks.Count; ++i)
					{
						var goGUITurnMovingEffect = XCSingleton<XCObjectPool>.instance.CreateNGUIObject("TurnMovingEffect", XCSingleton<GameGUIManager>.instance.gameObject);
						m_guiTurnMovingEffect = goGUITurnMovingEffect.GetComponent<GUITurnMovingEffect>();
						m_guiTurnMovingEffect.Init(GUIReadyBoosterInfo.instance.GetBoosterIconTransform(m_boosterData), m_targetBlocks[i], false);
					}

					m_isStartEffect = true;
				}
			}
			else
			{
				if (m_guiTurnMovingEffect != null)
				{
					if (m_guiTurnMovingEffect.IsComplete)
					{
						for (int i = 0; i < m_targetBlocks.Count; ++i)
						{
							XCSingleton<GameManager>.instance.AddForcedToBreakBlock(m_targetBlocks[i]);
						}

						FinishInput();
					}
				}
			}

			return false;
		}
	}
}
