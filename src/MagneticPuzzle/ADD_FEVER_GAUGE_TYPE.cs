/*
 * Sources that add to the fever gauge: matched blocks, completed combos, damaged blocks.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public enum ADD_FEVER_GAUGE_TYPE
    {
        MATCH_BLOCK = 0,
        COMPLETE_COMBO,
        BLOCK_DAMAGED,
    }
}
