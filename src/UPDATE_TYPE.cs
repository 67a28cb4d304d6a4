using UnityEngine;

/// <summary>
/// 업데이트 타입
/// </summary>
public enum UPDATE_TYPE
{
	/// <summary>
	/// ENTER is 0, so an uninitialised value reads as ENTER.
	/// </summary>
	ENTER = 0,
	EXIT,
}
