/*
 * Supplies four ready-made IGameObserver bases that differ only in what they derive from:
 * InputDelegate, no base, MonoBehaviour, and XCSingleton<T>. In each one, every void callback does
 * nothing and every bool callback returns true. A subclass overrides just the events it needs, and
 * the bool callbacks it leaves alone never make ObserverManager's combined AND false.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// Base for an observer that also takes input through InputDelegate. C# allows only one base
    /// class, so each base type needs its own copy of these defaults.
    /// </summary>
    public class GameObserverInputDelegate : InputDelegate, IGameObserver
    {
        public virtual void InitGame() { }
        public virtual bool OnUpdateUseReadyBoosterPhase() { return true; }
        public virtual bool OnUpdateWaitForStartPhase() { return true; }
        public virtual void OnStartPhase(GAME_PHASE gamePhase) { }
        /// <summary>
        /// Keeps the OnUpdatePhae spelling from IGameObserver, and an override must use the same
        /// name to replace this default.
        /// </summary>
        public virtual void OnUpdatePhae(GAME_PHASE gamePhase) { }
        public virtual void OnEndPhase(GAME_PHASE gamePhase) { }

        public virtual void OnDamageToBlock(BlockController block, DamageToBlockInfo dmg) { }
        public virtual void OnExplosionBlock(BlockController block) { }
        public virtual void OnDestroyBlock(BlockController block) { }
        public virtual void OnBlockLosing(BlockController block) { }
        public virtual void OnExitBlock(BlockController block) { }
        /// <summary>
        /// ObserverManager.EndGame clears its list instead of forwarding this call, so an override
        /// here is not reached through that manager's broadcast.
        /// </summary>
        public virtual void EndGame() { }

        public virtual void OnTurnStart() { }
        public virtual bool OnUpdateTurnStartPhase() { return true; }

        public virtual bool OnUpdateCharacterSkillPhase() { return true; }

        /// <summary>
        /// A false return from an override makes ObserverManager.OnUpdateDeleteBlocksPhase return
        /// false for that call.
        /// </summary>
        public virtual bool OnUpdateDeleteBlocksPhase() { return true; }

        public virtual void OnTurnEnd() { }
        public virtual bool OnUpdateTurnEndPhase() { return true; }

        /// <summary>
        /// The default ignores addTurn, which arrives exactly as ObserverManager received it.
        /// </summary>
        public virtual void OnContinueGame(int addTurn) { }

        public virtual bool OnUpdateGameClear() { return true; }


        public virtual bool OnUpdateAfterDrop() { return true; }
        public virtual bool OnUpdateAfterDropMoving() { return true; }
        /// <summary>
        /// A subclass overriding this must return true to keep the combined result true.
        /// </summary>
        public virtual bool OnFinishAfterDrop() { return true; }

    }

    /// <summary>
    /// Base for a plain C# observer. It is not a Unity object, so it is created with new and has to
    /// be passed to ObserverManager.AddGameObserver to receive events.
    /// </summary>
    public class GameObserverNormalClass : IGameObserver
    {
        public virtual void InitGame() { }
        public virtual bool OnUpdateUseReadyBoosterPhase() { return true; }
        public virtual bool OnUpdateWaitForStartPhase() { return true; }
        /// <summary>
        /// Each phase callback receives the GAME_PHASE value given to the matching ObserverManager
        /// method.
        /// </summary>
        public virtual void OnStartPhase(GAME_PHASE gamePhase) { }
        public virtual void OnUpdatePhae(GAME_PHASE gamePhase) { }
        public virtual void OnEndPhase(GAME_PHASE gamePhase) { }

        public virtual void OnDamageToBlock(BlockController block, DamageToBlockInfo dmg) { }
        public virtual void OnExplosionBlock(BlockController block) { }
        public virtual void OnDestroyBlock(BlockController block) { }
        public virtual void OnBlockLosing(BlockController block) { }
        public virtual void OnExitBlock(BlockController block) { }
        public virtual void EndGame() { }

        public virtual void OnTurnStart() { }
        public virtual bool OnUpdateTurnStartPhase() { return true; }

        public virtual bool OnUpdateCharacterSkillPhase() { return true; }

        public virtual bool OnUpdateDeleteBlocksPhase() { return true; }

        public virtual void OnTurnEnd() { }
        public virtual bool OnUpdateTurnEndPhase() { return true; }

        public virtual void OnContinueGame(int addTurn) { }

        public virtual bool OnUpdateGameClear() { return true; }


        public virtual bool OnUpdateAfterDrop() { return true; }
        public virtual bool OnUpdateAfterDropMoving() { return true; }
        public virtual bool OnFinishAfterDrop() { return true; }
    }

    /// <summary>
    /// Base for a component observer. None of these defaults registers or unregisters the component
    /// with ObserverManager, so a subclass has to call AddGameObserver itself.
    /// </summary>
    public class GameObserverMonobehaviourClass : MonoBehaviour, IGameObserver
    {
        public virtual void InitGame() { }
        public virtual bool OnUpdateUseReadyBoosterPhase() { return true; }
        public virtual bool OnUpdateWaitForStartPhase() { return true; }
        public virtual void OnStartPhase(GAME_PHASE gamePhase) { }
        public virtual void OnUpdatePhae(GAME_PHASE gamePhase) { }
        public virtual void OnEndPhase(GAME_PHASE gamePhase) { }

        public virtual void OnDamageToBlock(BlockController block, DamageToBlockInfo dmg) { }
        public virtual void OnExplosionBlock(BlockController block) { }
        public virtual void OnDestroyBlock(BlockController block) { }
        public virtual void OnBlockLosing(BlockController block) { }
        public virtual void OnExitBlock(BlockController block) { }
        public virtual void EndGame() { }

        public virtual void OnTurnStart() { }
        public virtual bool OnUpdateTurnStartPhase() { return true; }

        public virtual bool OnUpdateCharacterSkillPhase() { return true; }

        public virtual bool OnUpdateDeleteBlocksPhase() { return true; }

        public virtual void OnTurnEnd() { }
        public virtual bool OnUpdateTurnEndPhase() { return true; }

        public virtual void OnContinueGame(int addTurn) { }

        public virtual bool OnUpdateGameClear() { return true; }


        public virtual bool OnUpdateAfterDrop() { return true; }
        public virtual bool OnUpdateAfterDropMoving() { return true; }
        public virtual bool OnFinishAfterDrop() { return true; }
    }

    /// <summary>
    /// Base for a singleton observer, where T is the concrete type handed to XCSingleton and is
    /// constrained to Component.
    /// </summary>
    public class GameObserverSingletonClass<T> : XCSingleton<T>, IGameObserver where T : Component
    {
        public virtual void InitGame() { }
        public virtual bool OnUpdateUseReadyBoosterPhase() { return true; }
        public virtual bool OnUpdateWaitForStartPhase() { return true; }
        public virtual void OnStartPhase(GAME_PHASE gamePhase) { }
        public virtual void OnUpdatePhae(GAME_PHASE gamePhase) { }
        public virtual void OnEndPhase(GAME_PHASE gamePhase) { }

        public virtual void OnDamageToBlock(BlockController block, DamageToBlockInfo dmg) { }
        public virtual void OnExplosionBlock(BlockController block) { }
        public virtual void OnDestroyBlock(BlockController block) { }
        public virtual void OnBlockLosing(BlockController block) { }
        public virtual void OnExitBlock(BlockController block) { }
        public virtual void EndGame() { }

        public virtual void OnTurnStart() { }
        public virtual bool OnUpdateTurnStartPhase() { return true; }

        public virtual bool OnUpdateCharacterSkillPhase() { return true; }

        public virtual bool OnUpdateDeleteBlocksPhase() { return true; }

        public virtual void OnTurnEnd() { }
        public virtual bool OnUpdateTurnEndPhase() { return true; }

        public virtual void OnContinueGame(int addTurn) { }

        public virtual bool OnUpdateGameClear() { return true; }


        public virtual bool OnUpdateAfterDrop() { return true; }
        public virtual bool OnUpdateAfterDropMoving() { return true; }
        public virtual bool OnFinishAfterDrop() { return true; }
    }
}
