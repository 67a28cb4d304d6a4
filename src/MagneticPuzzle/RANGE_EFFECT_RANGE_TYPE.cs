using UnityEngine;

namespace MagneticPuzzle
{

public enum RANGE_EFFECT_RANGE_TYPE
{
	/// <summary>
	/// Explicit values keep stored numbers stable if entries are moved.
	/// </summary>
	LINEAR_DIRECTION = 0,	// 선형방향
	RANDOM_POSITION = 1, // 랜덤 포지션
}

}
