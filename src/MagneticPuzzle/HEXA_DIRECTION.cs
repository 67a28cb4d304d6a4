/*
 * Six hexagonal directions, numbered from UP = 0 to LOWER_LEFT = 5.
 */
using UnityEngine;

namespace MagneticPuzzle
{
public enum HEXA_DIRECTION
{
	UP = 0,
	DOWN,
	UPPER_RIGHT,
	LOWER_RIGHT,
	UPPER_LEFT,
	LOWER_LEFT
}
}
