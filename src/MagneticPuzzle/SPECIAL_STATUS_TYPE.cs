namespace MagneticPuzzle
{
    /// <summary>
    /// Statuses a boss skill lays on a block for some turns (BlockSpecialStatus); the skill data
    /// names them "unpickable", "unmovable", "blocking_normal_attack", "blocking_special_attack".
    /// </summary>
    public enum SPECIAL_STATUS_TYPE
    {
        UNPICKABLE = 0,
        UNMOVABLE,
        BLOCKING_NORMAL_ATTACK,
        BLOCKING_SPECIAL_ATTACK,
    }
}
