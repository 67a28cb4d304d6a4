using UnityEngine;

namespace MagneticPuzzle
{
/// <summary>
/// When a tutorial item may begin. The in-game tutorial uses the game phase and game start/clear
/// conditions, the lobby tutorial NONE and WINDOW_OPEN.
/// </summary>
public enum TUTORIAL_ITEM_START_CONDITION
{
	NONE = 0,			// 조건 없음
	INSTANTLY,			// 바로 시작
	GAME_PHASE_START,	// 게임 페이즈 시작
	GAME_PHASE_END,		// 게임 페이즈 끝
	GAME_START,			// 게임 시작
	GAME_CLEAR,			// 게임 클리어
	WINDOW_OPEN,		// 창이 열렸을 때
}
}
