using UnityEngine;

namespace MagneticPuzzle
{
/// <summary>
/// What happens once an in-game tutorial sequence ends. NONE is 0, so an unset value does nothing.
/// </summary>
public enum TUTORIAL_SEQUENCE_END_BEHAVIOUR
{
	NONE = 0,				// 없음
	ACTIVE_INGAME_BOOSTER,	// 인게임 부스터 활성화
}
}
