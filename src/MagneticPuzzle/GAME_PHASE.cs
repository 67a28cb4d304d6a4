using UnityEngine;

namespace MagneticPuzzle
{
/// <summary>
/// Numbering follows declaration order, so inserting a phase shifts every later phase.
/// </summary>
public enum GAME_PHASE
{
	WAITFORSTART = 0,		// 게임 시작 후 대기 상태
	TURNSTART,		// 턴 시작
	INPUTABLE,		// 입력 가능
	PROGRESSTURN,	// 진행중
	DELETEDECISION,	// 삭제 결정
    DELETEBLOCKS,   // 블록들 하나씩 지우기 진행
	AFTERDROP,		// 낙하 후 처리
	TURNEND,		// 턴 종료
    WAITFOREND,		// 모든 조건 중지
	GAMEEND,		// 게임 종료
    NOT_AVAILABLE,  // 사용 불가
}
}
