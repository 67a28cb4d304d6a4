using System.Collections;

namespace MagneticPuzzle
{
    /// <summary>
    /// One goal of a stage, read from the stage file as {"Type", "BlockName", "Count"}: a count
    /// of a block's damage (BLOCK_REQUIRED), of a block destroyed (DESTROY_REQUIRED) or of a goal
    /// tag destroyed (TAG_REQUIRED), a score, switches hit, forms made, or the boss beaten.
    /// </summary>
    public class GameClearCondition
    {
        public GAME_CLEAR_CONDITION Type;
        public string BlockName = string.Empty;

        int m_count;
        GameCondition m_gameCondition;

        public GameClearCondition(GameCondition gameCondition, Hashtable table)
        {
            m_gameCondition = gameCondition;
            Type = (GAME_CLEAR_CONDITION)ParseUtil.ConvertInt(table["Type"], 0);
            if (table["BlockName"] != null)
                BlockName = table["BlockName"].ToString();
            m_count = ParseUtil.ConvertInt(table["Count"], 0);
        }

        public int GetMaxCount()
        {
            if (Type == GAME_CLEAR_CONDITION.HP_REQUIRED)
                return 1;

            return m_count;
        }

        public int GetCurCount()
        {
            switch (Type)
            {
                case GAME_CLEAR_CONDITION.BLOCK_REQUIRED:
                    return m_gameCondition.GetBreakedBlockCount(BlockName);
                case GAME_CLEAR_CONDITION.DESTROY_REQUIRED:
                    return m_gameCondition.GetDestroyedBlockCount(BlockName);
                case GAME_CLEAR_CONDITION.TAG_REQUIRED:
                    return m_gameCondition.GetDestroyedTagCount(BlockName);
                case GAME_CLEAR_CONDITION.SCORE_REQUIRED:
                    return XCSingleton<GameManager>.instance.Score;
                case GAME_CLEAR_CONDITION.ONOFF_REQUIRED:
                    return m_gameCondition.GetBreakedBlockCount("Switch");
                case GAME_CLEAR_CONDITION.FORM_REQUIRED:
                    return m_gameCondition.MakedFormNumber;
                case GAME_CLEAR_CONDITION.HP_REQUIRED:
                    BossBase boss = XCSingleton<GameManager>.instance.bossController;
                    return (boss != null && boss.IsDead) ? 1 : 0;
            }

            return 0;
        }

        /// <summary>
        /// Goals counted block by block: their GUI item counts up as each block's effect arrives
        /// (GUIClearConditionItem.AddCurCountByEffect) instead of reading GetCurCount.
        /// </summary>
        public bool HasClearConditionEffect()
        {
            return Type == GAME_CLEAR_CONDITION.BLOCK_REQUIRED || Type == GAME_CLEAR_CONDITION.DESTROY_REQUIRED || Type == GAME_CLEAR_CONDITION.TAG_REQUIRED;
        }

        /// <summary>
        /// The boss goal shows as the boss's HP bar, not as a goal item.
        /// </summary>
        public bool CanShowClearConditionGUI()
        {
            return Type != GAME_CLEAR_CONDITION.HP_REQUIRED;
        }

        /// <summary>
        /// Whether a block damaged (isDamage) or destroyed (isDestroy) counts toward this goal.
        /// </summary>
        public bool IsMatchedWithBlockData(bool isDamage, bool isDestroy, BlockData blockData)
        {
            if (blockData == null)
                return false;

            switch (Type)
            {
                case GAME_CLEAR_CONDITION.BLOCK_REQUIRED:
                    return isDamage && blockData.BlockDataName == BlockName;
                case GAME_CLEAR_CONDITION.DESTROY_REQUIRED:
                    return isDestroy && blockData.BlockDataName == BlockName;
                case GAME_CLEAR_CONDITION.TAG_REQUIRED:
                    return isDestroy && blockData.GameConditionTagWhenDestroyed == BlockName;
            }

            return false;
        }
    }
}
