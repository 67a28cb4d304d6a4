/*
 * A countdown block that ends the game: it counts turn starts after the first, shows the turns
 * left as block text, and on reaching its random target plays an explosion and sets m_isGameOver.
 * OnUpdateTurnStartPhase holds the turn start until the explosion effect ends, and the next
 * INPUTABLE phase calls GameOver. A continue winds the count back.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class GameOverBombFunction : BlockFunctionDelegate
	{

		private int						curTurn;
		private int						targetTurn;
		private GameObject				m_explosionEffect;
		private bool					m_isGameOver;

		public GameOverBombFunction()
		{

		}

		public override void OnStartPhase(GAME_PHASE phase)
		{
			if (phase == GAME_PHASE.TURNSTART)
			{
				if (!XCSingleton<GameManager>.instance.IsFirstTurn)
				{
					this.curTurn++;
					this.blockController.SetBlockText((this.targetTurn - this.curTurn).ToString());
					// Only exact equality fires, so the text reads 0 at the blast.
					if (this.curTurn == this.targetTurn)
					{
						this.blockController.HideBlockText();
						this.blockController.BlockAnimation.PlayExplosion();
						this.m_explosionEffect = XCSingleton<XCObjectPool>.instance.CreateObject("eff_StoneBall", string.Empty);
						this.m_explosionEffect.transform.position = this.blockController.BlockAnimation.SelfTransform.position;
						this.blockController.PlayExplosionEffect(0);
						this.m_isGameOver = true;
					}
				}
			}
			else if (phase == GAME_PHASE.INPUTABLE)
			{
				if (this.m_isGameOver)
				{
					this.GameOver();
				}
			}
		}

		public override bool OnUpdateTurnStartPhase()
		{
			if (!this.m_isGameOver)
			{
				return true;
			}
			if (this.m_explosionEffect == null || !this.m_explosionEffect.activeSelf)
			{
				this.m_explosionEffect = null;
				return true;
			}
			return false;
		}

		protected override void OnInit()
		{
			// Unity's integer Random.Range excludes the maximum, so BombMinTurnNumber 3 and
			// BombMaxTurnNumber 6 give 3, 4 or 5 turns.
			this.targetTurn = Random.Range(XCSingleton<GameManager>.instance.CurrentStageData.BombMinTurnNumber, XCSingleton<GameManager>.instance.CurrentStageData.BombMaxTurnNumber);
			this.blockController.SetBlockText((this.targetTurn - this.curTurn).ToString());
		}

		private void GameOver()
		{
			this.m_isGameOver = false;
			XCSingleton<GameManager>.instance.GameOver();
		}

		public override void OnContinueGame( int addTurn )
		{
			this.blockController.ShowBlockText();
			this.blockController.BlockAnimation.ClearAllAnimation();
			this.blockController.PlayIdleAnim();
			this.m_isGameOver = false;
			// Example: target 5, curTurn 5 and addTurn 3 give curTurn 2 and the text 3; the floor
			// of 0 keeps the shown count from rising above the target.
			this.curTurn -= addTurn;
			this.curTurn = Mathf.Max( this.curTurn, 0 );
			this.blockController.SetBlockText((this.targetTurn - this.curTurn).ToString());
		}

	}

}
