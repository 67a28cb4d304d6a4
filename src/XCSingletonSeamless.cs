using UnityEngine;

/// <summary>
/// 단일 포인트
/// 
/// 
/// ① XCSingletonSeamless
/// ② 장면을 유지 한 신체를 분실하지 자동으므로, 이중 구제를 방지하기 위해 파괴
/// ③ 개체 상당에 귀속, 이종 여러 Awake만 호출하면, 실례와 파괴하기
/// 
/// </summary>
public class XCSingletonSeamless<T> : XCSingleton<T> where T : Component
{
	/// <summary>
	/// Keeps the object across scene loads. Duplicates were already destroyed in Awake.
	/// </summary>
	public override void OnAwake()
	{
		// 風景を維持する
		Object.DontDestroyOnLoad(this.gameObject);
	}
}
