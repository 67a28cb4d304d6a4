using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// The rules of one play: the stage's goals (GameClearCondition) and limits (GameOverCondition),
    /// and the counts they are measured on. As an observer it counts the moves, and the blocks
    /// damaged, destroyed and exited by name (and destroyed by goal tag); UpdateGameCondition, run
    /// each frame by GameManager, ends the game once a turn is over: clear when every goal is met,
    /// else fail when a limit is used up.
    /// </summary>
    public class GameCondition : GameObserverNormalClass, IAutoAddingObserverManager
    {
        public List<GameClearCondition> gameClearConditions = new List<GameClearCondition>();
        public List<GameOverCondition> gameOverConditions = new List<GameOverCondition>();

        /// <summary>
        /// Moves used. Turns given back by a booster or a continue are taken off here, so it may go
        /// below zero.
        /// </summary>
        public int CurrentTurn;

        /// <summary>
        /// Whole seconds the board has been open to input.
        /// </summary>
        public int CurrentTime;

        public int MakedFormNumber;

        float m_time;

        Dictionary<string, int> m_breakedBlockCount = new Dictionary<string, int>();
        Dictionary<string, int> m_destroyedBlockCount = new Dictionary<string, int>();
        Dictionary<string, int> m_exitedBlockCount = new Dictionary<string, int>();
        Dictionary<string, int> m_destroyedTagCount = new Dictionary<string, int>();

        public void Init(StageData stageData)
        {
            gameClearConditions.Clear();
            gameOverConditions.Clear();
            CurrentTurn = 0;
            CurrentTime = 0;
            MakedFormNumber = 0;
            m_time = 0f;
            m_breakedBlockCount.Clear();
            m_destroyedBlockCount.Clear();
            m_exitedBlockCount.Clear();
            m_destroyedTagCount.Clear();

            if (stageData == null)
                return;

            for (int i = 0; i < stageData.GameClearConditions.Count; ++i)
                gameClearConditions.Add(new GameClearCondition(this, stageData.GameClearConditions[i]));

            for (int i = 0; i < stageData.GameOverConditions.Count; ++i)
                gameOverConditions.Add(new GameOverCondition(this, stageData.GameOverConditions[i]));
        }

        public void AddToObserverManager()
        {
            XCSingleton<ObserverManager>.instance.AddGameObserver(this);
        }

        /// <summary>
        /// Turns left under the move limit; 0 without one.
        /// </summary>
        public int GetGameClearRemainTurn()
        {
            for (int i = 0; i < gameOverConditions.Count; ++i)
            {
                if (gameOverConditions[i].Type == GAME_OVER_CONDITION.MOVE_LIMIT)
                    return Mathf.Max(0, gameOverConditions[i].GetMaxCount() - CurrentTurn);
            }

            return 0;
        }

        public int GetBreakedBlockCount(string blockName)
        {
            return GetCount(m_breakedBlockCount, blockName);
        }

        public int GetDestroyedBlockCount(string blockName)
        {
            return GetCount(m_destroyedBlockCount, blockName);
        }

        public int GetExitedBlockCount(string blockName)
        {
            return GetCount(m_exitedBlockCount, blockName);
        }

        public int GetDestroyedTagCount(string tag)
        {
            return GetCount(m_destroyedTagCount, tag);
        }

        static int GetCount(Dictionary<string, int> counts, string name)
        {
            int count;
            if (name != null && counts.TryGetValue(name, out count))
                return count;

            return 0;
        }

        static void AddCount(Dictionary<string, int> counts, string name, int value)
        {
            if (string.IsNullOrEmpty(name))
                return;

            counts[name] = GetCount(counts, name) + value;
        }

        /// <summary>
        /// The last turns, spent one by one after a clear.
        /// </summary>
        public void RemoveTurn(int turn)
        {
            CurrentTurn += turn;
        }

        public void AddBoosterTurn(int turn)
        {
            CurrentTurn -= turn;
        }

        public bool IsAllClearConditionCompleted()
        {
            if (gameClearConditions.Count == 0)
                return false;

            for (int i = 0; i < gameClearConditions.Count; ++i)
            {
                if (gameClearConditions[i].GetCurCount() < gameClearConditions[i].GetMaxCount())
                    return false;
            }

            return true;
        }

        public bool IsAnyGameOverConditionReached()
        {
            for (int i = 0; i < gameOverConditions.Count; ++i)
            {
                if (gameOverConditions[i].Type != GAME_OVER_CONDITION.MOVE_LIMIT && gameOverConditions[i].Type != GAME_OVER_CONDITION.TIME_LIMIT)
                    continue;

                if (gameOverConditions[i].GetCurCount() >= gameOverConditions[i].GetMaxCount())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The goals are judged when a turn has ended (the board is still); a time limit also ends
        /// the game while the player is choosing a move.
        /// </summary>
        public void UpdateGameCondition()
        {
            GameManager gameManager = XCSingleton<GameManager>.instance;
            GAME_PHASE phase = gameManager.gamePhase;

            if (phase == GAME_PHASE.INPUTABLE)
            {
                m_time += Time.deltaTime;
                CurrentTime = (int)m_time;

                for (int i = 0; i < gameOverConditions.Count; ++i)
                {
                    if (gameOverConditions[i].Type == GAME_OVER_CONDITION.TIME_LIMIT && gameOverConditions[i].GetCurCount() >= gameOverConditions[i].GetMaxCount())
                    {
                        gameManager.GameOver();
                        return;
                    }
                }
            }

            if (phase != GAME_PHASE.TURNEND)
                return;

            if (IsAllClearConditionCompleted())
                gameManager.GameClear();
            else if (IsAnyGameOverConditionReached())
                gameManager.GameOver();
        }

        /// <summary>
        /// A move is made when the board goes from input to resolving it.
        /// </summary>
        public override void OnStartPhase(GAME_PHASE gamePhase)
        {
            if (gamePhase == GAME_PHASE.DELETEDECISION && XCSingleton<GameManager>.instance.PrevGamePhase == GAME_PHASE.INPUTABLE)
                CurrentTurn++;
        }

        public override void OnDamageToBlock(BlockController block, DamageToBlockInfo dmg)
        {
            AddCount(m_breakedBlockCount, block.GetBlockData().BlockDataName, dmg.Damage);
        }

        public override void OnDestroyBlock(BlockController block)
        {
            BlockData blockData = block.GetBlockData();
            AddCount(m_destroyedBlockCount, blockData.BlockDataName, 1);
            AddCount(m_destroyedTagCount, blockData.GameConditionTagWhenDestroyed, blockData.GameConditionValueWhenDestroyed);
        }

        public override void OnExitBlock(BlockController block)
        {
            AddCount(m_exitedBlockCount, block.GetBlockData().BlockDataName, 1);
        }
    }
}
