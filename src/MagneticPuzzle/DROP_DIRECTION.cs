/*
 * Drop directions numbered from 0: DOWN, then RIGHT and LEFT.
 */
using UnityEngine;

namespace MagneticPuzzle
{
public enum DROP_DIRECTION
{
	DOWN = 0,
	RIGHT,
	LEFT
}
}
