/*
 * Fans game events out to a list of registered IGameObserver objects, and is itself an
 * IGameObserver so the game loop can drive every listener through one object. Each notification
 * walks the list in registration order and skips null entries. The bool methods combine the
 * observers' answers with a logical AND, so they return true only when every non-null observer
 * returns true. EndGame and ClearGame empty the list, so listeners have to register again
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle
{
    public class ObserverManager : XCSingleton<ObserverManager>, IGameObserver
    {
        /// <summary>
        /// Registration order is call order, and the list may hold duplicates and nulls.
        /// </summary>
        List<IGameObserver> m_gameObservers = new List<IGameObserver>();

        /// <summary>
        /// There is no duplicate check, so an observer added twice is called twice per event.
        /// </summary>
        public void AddGameObserver(IGameObserver observer)
        {
            m_gameObservers.Add(observer);
        }

        public void RemoveGameObserver(IGameObserver observer)
        {
             // List.Remove drops only the first matching entry, so an observer added twice stays
             // registered once.
             m_gameObservers.Remove(observer);
        }

        public void InitGame()
        {
            // The loop re-reads Count on each pass, so an observer added during a broadcast is
            // also called in it. Removing the current observer shifts the next one into index i,
            // and that one is skipped.
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                // This compares the interface reference, so it skips only entries that are truly
                // null, not Unity objects that were destroyed but left in the list.
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].InitGame();
            }
        }

        public bool OnUpdateUseReadyBoosterPhase()
        {
            // Starts true, so with no observers the check passes at once.
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                // &= does not short-circuit, so every observer is still called after one returns
                // false. For answers true, false, true the result goes true, false, false, and
                // false is returned.
                ret &= m_gameObservers[i].OnUpdateUseReadyBoosterPhase();
            }

            return ret;
        }

        public bool OnUpdateWaitForStartPhase()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateWaitForStartPhase();
            }

            return ret;
        }

        public void OnStartPhase(GAME_PHASE gamePhase)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnStartPhase(gamePhase);
            }
        }

        /// <summary>
        /// Virtual, as are OnExitBlock, OnUpdateCharacterSkillPhase and OnUpdateDeleteBlocksPhase,
        /// so a subclass may change how just these are dispatched.
        /// </summary>
        public virtual void OnUpdatePhae(GAME_PHASE gamePhase)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnUpdatePhae(gamePhase);
            }
        }

        public void OnEndPhase(GAME_PHASE gamePhase)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnEndPhase(gamePhase);
            }
        }

        public void OnDamageToBlock(BlockController block, DamageToBlockInfo dmg)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnDamageToBlock(block, dmg);
            }
        }

        public void OnExplosionBlock(BlockController block)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnExplosionBlock(block);
            }
        }

        public void OnDestroyBlock(BlockController block)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnDestroyBlock(block);
            }
        }

        public void OnBlockLosing(BlockController block)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnBlockLosing(block);
            }
        }

        public virtual void OnExitBlock(BlockController block)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnExitBlock(block);
            }
        }

        /// <summary>
        /// Unlike the other events, this is not forwarded to observers. It only empties the list,
        /// the same as ClearGame.
        /// </summary>
        public void EndGame()
        {
            m_gameObservers.Clear();
        }

        public void ClearGame()
        {
            // After clearing, every broadcast does nothing and every bool method returns true
            // until observers are added again.
            m_gameObservers.Clear();
        }

        public void OnTurnStart()
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnTurnStart();
            }
        }

        public bool OnUpdateTurnStartPhase()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateTurnStartPhase();
            }

            return ret;
        }

        public virtual bool OnUpdateCharacterSkillPhase()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateCharacterSkillPhase();
            }

            return ret;
        }

        public virtual bool OnUpdateDeleteBlocksPhase()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateDeleteBlocksPhase();
            }

            return ret;
        }


        public void OnTurnEnd()
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnTurnEnd();
            }
        }

        public bool OnUpdateTurnEndPhase()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateTurnEndPhase();
            }

            return ret;
        }

        /// <summary>
        /// addTurn is passed through unchanged, and this class keeps no turn count of its own.
        /// </summary>
        public void OnContinueGame(int addTurn)
        {
            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                m_gameObservers[i].OnContinueGame(addTurn);
            }
        }

        public bool OnUpdateGameClear()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateGameClear();
            }

            return ret;
        }


        public bool OnUpdateAfterDrop()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateAfterDrop();
            }

            return ret;
        }

        public bool OnUpdateAfterDropMoving()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                ret &= m_gameObservers[i].OnUpdateAfterDropMoving();
            }

            return ret;
        }

        public bool OnFinishAfterDrop()
        {
            bool ret = true;

            for (int i = 0; i < m_gameObservers.Count; i++)
            {
                if (m_gameObservers[i] == null) { continue; }

                // As in the other bool methods, all observers run before the combined answer is
                // returned.
                ret &= m_gameObservers[i].OnFinishAfterDrop();
            }

            return ret;
        }
    }
}
