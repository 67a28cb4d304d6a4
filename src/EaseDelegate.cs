using UnityEngine;

/// <summary>
/// Grouped as In, Out and InOut triples per curve family. FixPos is 0, so it is the default of an
/// unset field.
/// </summary>
public enum EaseType
{
	FixPos = 0, // 가격이 동적 프로세스의 모든 순간에, 초기 값이 일정하게 유지됩니다.
	LinearTween, // 선형 모션
	EaseInQuad, // 가속도, 가속도 2 0은
	EaseOutQuad, // 가속, 가속은 2 점 0
	EaseInOutQuad, // 1 초 0과 0을, 즉 + 가속 입자 것, 그리고 1 가속과 가속 점 2
	EaseInCubic, // 가속도는 3 0 점이다
	EaseOutCubic, // 3 도에 가속도 0이다
	EaseInOutCubic, // 1 초 0과 0을, 즉, + 가속 입자 것, 그리고 1 가속과 가속 점 3
	EaseInQuart, // 가속도, 가속도 4의 0은
	EaseOutQuart, // 4 도에 가속도 0이다
	EaseInOutQuart, // 1 초 0과 0을, 즉, + 가속 입자 것, 그리고 1 가속과 가속 점 4
	EaseInQuint, // 가속도, 가속도 5의 0은
	EaseOutQuint, // 5도는 제로 가속도이다
	EaseInOutQuint, // 1 초 0과 0을, 즉 + 가속 입자 것, 그리고 1 가속과 가속 점 5
	EaseInSine, // 사인 함수
	EaseOutSine, // 역 사인 함수
	EaseInOutSine, // 1 초 0과 0, 즉 세타 (1 + 역 사인 사인)를 / 2는
	EaseInExpo, // 지수 함수와 2의 거듭
	EaseOutExpo, // 역지수 함수 곱하기 2의
	EaseInOutExpo, // 1 초 0과 0을, 즉 세타 (1 + 역지수 지수 함수)를 / 2는
	EaseInCirc, // 원주
	EaseOutCirc, // 역원주
	EaseInOutCirc, // 즉, 1 초 0과 0을 세타 {2 * (1 + 역원주 원주)}이다

};

/// <summary>
/// Every ease curve shares this four-float signature, so curves can be swapped through one
/// delegate.
/// </summary>
public delegate float EaseDelegate(float t, float b, float c, float d);
