using UnityEngine;

namespace MagneticPuzzle
{
/// <summary>
/// When a tutorial sequence may begin. The in-game tutorial uses INSTANTLY and TARGET_STAGE, the
/// lobby tutorial STAGE_OPEN.
/// </summary>
public enum TUTORIAL_SEQUENCE_START_CONDITION
{
	INSTANTLY = 0,		// 바로 시작
	TARGET_STAGE,		// 지정된 스테이지에서 시작
	STAGE_OPEN,			// 지정된 스테이지의 다음 스테이지가 열렸을 때
}
}
