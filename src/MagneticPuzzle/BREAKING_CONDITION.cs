/*
 * Two sets of block breaking conditions, a general one and a special one, each starting at NORMAL
 * = 0.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public enum BREAKING_CONDITION
    {
        NORMAL = 0,
        NEAR_ONLY_DEFAULT,
        NEAR_BOMB_AVAILABLE,
        UPPER,
        NEAR_ONLY_COLOR,
        NEAR_ONLY_SAME_COLOR,
    };

    public enum BREAKING_CONDITION_SPECIAL
    {
        NORMAL = 0,
        BOMB_ONLY,
        BOMB_DIRECTION_ONLY,
    }
}
