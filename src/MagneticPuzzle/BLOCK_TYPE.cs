/*
 * Block colors BLOCK_1 to BLOCK_7 as 0 to 6; BLOCK_TYPE_MAX is 7, BLOCK_NO_COLOR -1.
 */
using UnityEngine;

namespace MagneticPuzzle
{

	public enum BLOCK_TYPE
	{
		BLOCK_NO_COLOR = -1,
		BLOCK_1 = 0,
		BLOCK_2,
		BLOCK_3,
		BLOCK_4,
		BLOCK_5,
		BLOCK_6,
		BLOCK_7,

		BLOCK_TYPE_MAX,
	};

}
