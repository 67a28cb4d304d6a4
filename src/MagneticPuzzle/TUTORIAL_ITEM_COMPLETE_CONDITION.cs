using UnityEngine;

namespace MagneticPuzzle
{
/// <summary>
/// What completes a tutorial item. The in-game tutorial uses all but TOUCH_SCREEN, the lobby
/// tutorial PRESS_BUTTON and TOUCH_SCREEN.
/// </summary>
public enum TUTORIAL_ITEM_COMPLETE_CONDITION
{
	INPUT_START_DRAG = 0,	// 드래그 시작
	PRESS_BUTTON,		// 버튼 누름
	GAME_PHASE_START,	// 게임 페이즈 시작
	GAME_PHASE_END,		// 게임 페이즈 끝
	SCREEN,				// 화면 터치 (인게임)
	POPUP_CLOSE,		// 팝업 닫기
	TOUCH_SCREEN,		// 화면 터치 (로비)
}
}
