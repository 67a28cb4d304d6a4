using UnityEngine;

/// <summary>
/// 캐릭터 애니메이션 이름
/// </summary>
public enum CHARACTER_ANIM_NAME
{
	/// <summary>
	/// Values count up from 0 in this order, so inserting a name shifts every later value.
	/// </summary>
	START = 0,		// 인게임 시작 시
	IDLE,			// 유휴
	WALK,			// 자리 이동
	BORING,			// 중간 중간 지루할때
	COMBO,			// 콤보 달성
	GAME_OVER,		// 게임 오버
	GAME_CLEAR,		// 게임 클리어
	STAR,			// 별(보스 미니게임 결과)
	BOSS_STAGE_IDLE,// 보스 아이들(몬스터 가까이 옴)
	ATTACK_BOSS,	// 보스 공격
	DAMAGE,			// 데미지
	ACTIVE_SKILL,	// 스킬 사용
	LAST_TURN,		// 최대 턴 부족 상황
}
