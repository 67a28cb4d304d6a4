/*
 * Playback directions with explicit values: Reverse -1, Toggle 0, Forward 1.
 */
using UnityEngine;


namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
