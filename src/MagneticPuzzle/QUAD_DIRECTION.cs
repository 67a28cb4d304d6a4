/*
 * Four grid directions numbered from UP = 0, plus CENTER with value 4.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public enum QUAD_DIRECTION
	{
		UP = 0,
		DOWN,
		LEFT,
		RIGHT,
		CENTER,
	}
}
