/*
 * A ready booster that adds turns. Once the ready booster GUI reports this booster's index
 * finished, it flies an effect from the booster icon to the turn counter. When that effect
 * completes, it adds the turns, calls PunchingTurnText and finishes input.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class ReadyBoosterAddTurn : BoosterDelegate
	{
		GUITurnMovingEffect m_guiTurnMovingEffect;

		int m_turn;
		bool m_isStartEffect;

		protected override void OnInitBooster()
		{
			string[] param = m_boosterData.EffectParam.Split(',');
			// The first comma-separated value of EffectParam is the number of turns to add.
			m_turn = ParseUtil.ConvertInt(param[0], 0);
			m_isStartEffect = false;
		}

		public override bool OnUpdateUseReadyBoosterPhase()
		{
			if (!m_isStartEffect)
			{
				if (GUIReadyBoosterInfo.instance.IsFinishIndex(m_boosterData))
				{
					var goGUITurnMovingEffect = XCSingleton<XCObjectPool>.instance.CreateNGUIObject("TurnMovingEffect", XCSingleton<GameGUIManager>.instance.gameObject);
					m_guiTurnMovingEffect = goGUITurnMovingEffect.GetComponent<GUITurnMovingEffect>();
					m_guiTurnMovingEffect.Init(GUIReadyBoosterInfo.instance.GetBoosterIconTransform(m_boosterData), XCSingleton<GameGUIManager>.instance.m_gameOverNumberText.transform);

					m_isStartEffect = true;
				}
			}
			else
			{
				if (m_guiTurnMovingEffect != null)
				{
					if (m_guiTurnMovingEffect.IsComplete)
					{
						XCSingleton<GameManager>.instance.gameCondition.AddBoosterTurn(m_turn);
						XCSingleton<GameManager>.instance.PunchingTurnText(true);
						FinishInput();
					}
				}
			}

			return false;
		}
	}
}
