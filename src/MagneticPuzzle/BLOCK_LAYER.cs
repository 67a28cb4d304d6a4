/*
 * Block layers from DEEP_BOTTOM = 0 upward; MAX is 5, the count of layers before it.
 */
using UnityEngine;


namespace MagneticPuzzle
{

public enum BLOCK_LAYER 
{
	DEEP_BOTTOM = 0,
	BOTTOM,
	MIDDLE,
	UPPER,
	UPPER_UPPER,
	MAX
}

}
