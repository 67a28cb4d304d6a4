/*
 * When OnAnimationCreateEffect is called, asks XCObjectPool for an object keyed by
 * m_effectPrefab's name and moves it to this transform's position.
 */
using UnityEngine;

public class AnimationCreateEffect : MonoBehaviour
{
	Transform m_selfTransform = null;
	public Transform SelfTransform {
		get {
			if (m_selfTransform == null) {
				m_selfTransform = transform;
			}
			return m_selfTransform;
		}
	}

	public GameObject m_effectPrefab;
	
	public void OnAnimationCreateEffect()
	{
		GameObject go = XCSingleton<XCObjectPool>.instance.CreateObject (m_effectPrefab.name, string.Empty);
		
		go.transform.position = SelfTransform.position;
	}
}
