namespace MagneticPuzzle
{
    /// <summary>
    /// The special blocks, named and ordered as the rows of Google2u.SpecialBlockEffectData:
    /// ToString() looks up the effect timings there, and the value indexes
    /// ResourceManager.m_specialBlockData.
    /// </summary>
    public enum SPECIAL_BLOCK_TYPE
    {
        BLOCK_NORMAL = 0,
        BLOCK_RAINBOW,
        BLOCK_BOMB,
        BLOCK_ROW_BOMB,
        BLOCK_COLUMN_BOMB,
        BLOCK_CROSS_BOMB,
        BLOCK_GUIDED_MISSILE,
        BLOCK_COLORING,
        MIX_BOMB_BOMB,
        MIX_BOMB_COLUMN,
        MIX_BOMB_ROW,
        MIX_BOMB_CROSS,
        MIX_COLUMN_ROW,
        MIX_CROSS_CORSS,
        MIX_RAINBOW_RAINBOW,
        MIX_RAINBOW_OTHERS,
    }
}
