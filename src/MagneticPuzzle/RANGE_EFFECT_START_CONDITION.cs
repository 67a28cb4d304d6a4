using UnityEngine;

namespace MagneticPuzzle
{
public enum RANGE_EFFECT_START_CONDITION
{
	/// <summary>
	/// WAIT_TURN is 0, so an unset condition reads as WAIT_TURN.
	/// </summary>
	WAIT_TURN = 0,	// 턴 넘어갈 때 마다
	BLOCK_NUMBER = 1,	// 스킬 Ready상태에서 블록이 발동 조건 수치 충족시 한번만.. 뜸
	DAMAGED = 2,	// 대미지를 받는 동안만
};

}
