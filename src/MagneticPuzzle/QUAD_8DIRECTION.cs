/*
 * Eight grid directions numbered from UP = 0, plus CENTER with value 8.
 */
using UnityEngine;

namespace MagneticPuzzle
{
public enum QUAD_8DIRECTION
{
	UP = 0,
	DOWN,
	LEFT,
	RIGHT,
	UPPER_RIGHT,
    UPPER_LEFT,
    DOWN_RIGHT,
	DOWN_LEFT,
	CENTER,
}
}
