/*
 * Stores a block controller together with a from cell and a to cell, kept as one value for a swap.
 */
using UnityEngine;


namespace MagneticPuzzle
{
    public struct SwapCacheInfo
    {
        public BlockController blockController;
        public CellIndex2 from;
        public CellIndex2 to;
        public SwapCacheInfo(BlockController block, CellIndex2 f, CellIndex2 t)
        {
            blockController = block;
            from = f;
            to = t;
        }
    }
}
