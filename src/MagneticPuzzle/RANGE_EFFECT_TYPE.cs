/*
 * Range effect kinds: none 0, make block 1, delete block 2.
 */
using UnityEngine;

namespace MagneticPuzzle
{
public enum RANGE_EFFECT_TYPE
{
	NO_RANGE_EFFECT = 0,
	MAKE_BLOCK = 1,
	DELETE_BLOCK = 2,
}
}
