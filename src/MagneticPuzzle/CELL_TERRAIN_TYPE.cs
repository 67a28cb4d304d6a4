/*
 * Cell terrain kinds numbered from 0: normal, sea and warm sea.
 */
namespace MagneticPuzzle
{
    public enum CELL_TERRAIN_TYPE
    {
        CTT_NORMAL = 0,
        CTT_SEA,
        CTT_WARM_SEA,
    }
}
