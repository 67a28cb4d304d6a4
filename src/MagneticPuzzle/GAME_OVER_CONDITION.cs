/*
 * Kinds of game-over limits, from MOVE_LIMIT = 0 to HP_LIMIT = 5.
 */
using UnityEngine;

namespace MagneticPuzzle
{
public enum GAME_OVER_CONDITION
{
    MOVE_LIMIT = 0,
	TIME_LIMIT,
	BLOCK_LIMIT,
	BALANCE_LIMIT,
	LOSE_LIMIT,
    HP_LIMIT,
};

}
