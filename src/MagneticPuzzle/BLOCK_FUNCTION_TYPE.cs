/*
 * Block function kinds with explicit values: normal 0, special 1, mixed special 2.
 */
namespace MagneticPuzzle
{
    public enum BLOCK_FUNCTION_TYPE
    {
        NORMAL = 0,
        SPECIAL = 1,
        MIX_SPECIAL = 2,
    }
}
