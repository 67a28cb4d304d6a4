/*
 * Enable handling options numbered from 0: DoNothing, EnableThenPlay, IgnoreDisabledState.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum  EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
