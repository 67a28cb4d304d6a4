using System.Collections;

namespace MagneticPuzzle
{
    /// <summary>
    /// One limit of a stage, read from the stage file as {"Type", "Count"}: the moves (MOVE_LIMIT)
    /// or the seconds (TIME_LIMIT) the player has. The other kinds have no count in the game.
    /// </summary>
    public class GameOverCondition
    {
        public GAME_OVER_CONDITION Type;

        int m_count;
        GameCondition m_gameCondition;

        public GameOverCondition(GameCondition gameCondition, Hashtable table)
        {
            m_gameCondition = gameCondition;
            Type = (GAME_OVER_CONDITION)ParseUtil.ConvertInt(table["Type"], 0);
            m_count = ParseUtil.ConvertInt(table["Count"], 0);
        }

        public int GetMaxCount()
        {
            return m_count;
        }

        public int GetCurCount()
        {
            switch (Type)
            {
                case GAME_OVER_CONDITION.MOVE_LIMIT:
                    return m_gameCondition.CurrentTurn;
                case GAME_OVER_CONDITION.TIME_LIMIT:
                    return m_gameCondition.CurrentTime;
            }

            return 0;
        }
    }
}
