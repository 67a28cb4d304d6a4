using System;

namespace MagneticPuzzle
{

	/// <summary>
	/// Base of the boosters. A ready booster works through the ready-booster phase before the first
	/// turn; an in-game booster takes the board's input while it is aimed, goes off with
	/// ExecuteBooster and ends the move with FinishBooster. Either one is let go by FinishInput
	/// (GameManager calls it once the booster's move has ended; a ready booster calls it when its
	/// effect is done) or by DisableBooster (cancelled).
	/// </summary>
	public class BoosterDelegate : GameObserverInputDelegate
	{

		protected BoosterData	m_boosterData;
		protected int			m_btnIndex;

		private Action			m_finishDelegate;
		private Action			m_executeDelegate;
		private bool			m_isReleased;

		/// <summary>
		/// The in-game bombs are aimed on the board; the other effects are ready boosters.
		/// </summary>
		public bool IsInGameBooster
		{
			get { return m_boosterData.EffectType >= BoosterData.EFFECT_TYPE.BET_IN_GAME_BOMB_1; }
		}

		/// <summary>
		/// Picks the class by the booster's effect type, sets it up and registers it with
		/// GameManager and the observers. Effect types with no class give null.
		/// </summary>
		public static BoosterDelegate CreateBoosterDelegate( BoosterData boosterData, Action finishDelegate, int btnIndex )
		{
			BoosterDelegate boosterDelegate = null;
			switch( boosterData.EffectType )
			{
			case BoosterData.EFFECT_TYPE.BET_ADD_TURN:				boosterDelegate = new ReadyBoosterAddTurn(); break;
			case BoosterData.EFFECT_TYPE.BET_CREATE_SPECIAL_BLOCK:	boosterDelegate = new ReadyBoosterCreateSpecialBlock(); break;
			case BoosterData.EFFECT_TYPE.BET_DESTROY_BLOCK:			boosterDelegate = new ReadyBoosterDestroyBlock(); break;
			case BoosterData.EFFECT_TYPE.BET_RESPAWN_PROB:			boosterDelegate = new ReadyBoosterRespawnProb(); break;
			case BoosterData.EFFECT_TYPE.BET_IN_GAME_BOMB_3:		boosterDelegate = new InGameBomb3(); break;
			case BoosterData.EFFECT_TYPE.BET_IN_GAME_BOMB_4:		boosterDelegate = new InGameBomb4(); break;
			}

			if( boosterDelegate == null ) return null;

			boosterDelegate.m_boosterData = boosterData;
			boosterDelegate.m_finishDelegate = finishDelegate;
			boosterDelegate.m_btnIndex = btnIndex;
			boosterDelegate.Init( XCSingleton<GameManager>.instance );
			boosterDelegate.OnInitBooster();

			XCSingleton<GameManager>.instance.RegisterBoosterDelegate( boosterDelegate );
			XCSingleton<ObserverManager>.instance.AddGameObserver( boosterDelegate );

			return boosterDelegate;
		}

		public void SetExecuteDelegate( Action executeDelegate )
		{
			m_executeDelegate = executeDelegate;
		}

		protected virtual void OnInitBooster()
		{
		}

		protected virtual void OnExecuteBooster()
		{
		}

		public void ExecuteBooster()
		{
			OnExecuteBooster();

			if( m_executeDelegate != null )
				m_executeDelegate();
		}

		/// <summary>
		/// Ends the booster's move, so GameManager resolves what it hit and then calls FinishInput.
		/// </summary>
		public void FinishBooster()
		{
			SetEndInput( null, null );
		}

		public void DisableBooster()
		{
			Release();
		}

		public override void FinishInput()
		{
			base.FinishInput();
			Release();
		}

		private void Release()
		{
			if( m_isReleased ) return;
			m_isReleased = true;

			XCSingleton<GameManager>.instance.ClearBoosterDelegate( this );
			XCSingleton<ObserverManager>.instance.RemoveGameObserver( this );

			if( m_finishDelegate != null )
				m_finishDelegate();
		}

	}

}
