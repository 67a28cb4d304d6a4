/*
 * Groups the BackgroundObject components under one item. Init wires each of them to the prefab,
 * this item and a vanishing transform, and records the largest world z among them. UpdateScroll
 * then forwards the scroll values to each one, skipping null entries.
 */
using UnityEngine;

public class BackgroundItem : MonoBehaviour 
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

	private BackgroundObject[] m_backgroundObjects;
	/// <summary>
	/// This starts at 0 and only grows, so MaxZ is never below 0; if every child sits at a negative
	/// z, it stays 0.
	/// </summary>
	private float m_maxZ = 0;
	public float MaxZ { get { return m_maxZ; } }

	BackgroundPrefab m_backgroundPrefab;

	public void Init(BackgroundPrefab backgroundPrefab, Transform vanishingPosition)
	{		
		m_backgroundPrefab = backgroundPrefab;
		m_backgroundObjects = GetComponentsInChildren<BackgroundObject>();
		if(m_backgroundObjects == null)
			return;
		for(int i = 0; i < m_backgroundObjects.Length ; i++)
		{
			if(m_backgroundObjects[i] == null)
				continue;
			m_backgroundObjects[i].Init (m_backgroundPrefab,this, vanishingPosition);
			if(m_maxZ < m_backgroundObjects[i].SelfTransform.position.z)
			{
				m_maxZ = m_backgroundObjects[i].SelfTransform.position.z;
			}
		}
	}

	//스크롤
	public void UpdateScroll(float speed, float maxZ)
	{
		for(int i = 0; i < m_backgroundObjects.Length ; i++)
		{
			if(m_backgroundObjects[i] == null)
				continue;
			m_backgroundObjects [i].UpdateScroll (speed, maxZ);
		}
	}
}
