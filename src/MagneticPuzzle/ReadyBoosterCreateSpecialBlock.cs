/*
 * A ready booster that converts randomly chosen normal blocks into a named block. EffectParam
 * gives the block data name and then the count. Once this booster's GUI index is finished, each
 * target is selected and sent a flying effect. The conversion happens when the effect completes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{
	public class ReadyBoosterCreateSpecialBlock : BoosterDelegate
	{
		string m_specialBlockName;
		int m_number;
		List<BlockController> m_targetBlocks = new List<BlockController>();

		GUITurnMovingEffect m_guiTurnMovingEffect;

		int m_turn;
		bool m_isStartEffect;

		protected override void OnInitBooster()
		{
		}

		public override bool OnUpdateUseReadyBoosterPhase()
		{
			if (!m_isStartEffect)
			{
				string[] param = m_boosterData.EffectParam.Split(',');
				m_specialBlockName = param[0];
				m_number = ParseUtil.ConvertInt(param[1], 0);
				// Targets are picked again on every call until the start condition holds, and a
				// null result becomes an empty list.
				m_targetBlocks = XCSingleton<GameManager>.instance.GetRandomNormalBlocks(m_number) ?? new List<BlockController>();

				if (GUIReadyBoosterInfo.instance.IsFinishIndex(m_boosterData))
				{
					for (int i = 0; i < m_targetBlocks.Count; ++i)
					{
						XCSingleton<GameManager>.instance.AddSelectedBlock(m_targetBlocks[i]);

						var goGUITurnMovingEffect = XCSingleton<XCObjectPool>.instance.CreateNGUIObject("TurnMovingEffect", XCSingleton<GameGUIManager>.instance.gameObject);
						m_guiTurnMovingEffect = goGUITurnMovingEffect.GetComponent<GUITurnMovingEffect>();
						m_guiTurnMovingEffect.Init(GUIReadyBoosterInfo.instance.GetBoosterIconTransform(m_boosterData), m_targetBlocks[i], false);
					}

					m_isStartEffect = true;

					// With no targets there is no effect to wait for, so input finishes here.
					if (m_targetBlocks.Count == 0)
					{
						FinishInput();
					}
				}
			}
			else
			{
				if (m_guiTurnMovingEffect != null)
				{
					// Only the last-created effect is tracked, and its completion triggers the
					// conversion of every target.
					if (m_guiTurnMovingEffect.IsComplete)
					{
						for (int i = 0; i < m_targetBlocks.Count; ++i)
						{
							// Blocks that are no longer normal or now have an upper block are left
							// unchanged.
							if (m_targetBlocks[i] != null && m_targetBlocks[i].IsNormalBlock && m_targetBlocks[i].IsNoUpperBlock(false))
							{
								m_targetBlocks[i].ChangeBlockData(XCSingleton<ResourceManager>.instance.GetBlockData(m_specialBlockName));
							}
						}

						FinishInput();
					}
				}
			}

			return false;
		}
	}
}
