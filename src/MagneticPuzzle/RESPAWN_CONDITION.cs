namespace MagneticPuzzle
{
    /// <summary>
    /// When a respawn cell may drop a RespawnConditionInfo's block (GameManager's respawn pick);
    /// read from the stage file as a number ("type").
    /// </summary>
    public enum RESPAWN_CONDITION
    {
        NONE = 0,
        CURRENT_BLOCK_NUMBER,
        CURRENT_TURN_NUMBER,
        DAMAGED_BLOCK_NUMBER,
        DESTROYED_BLOCK_NUMBER,
        EXITED_BLOCK_NUMBER,
    }
}
