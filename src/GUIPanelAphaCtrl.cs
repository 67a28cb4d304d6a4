/*
 * Dims m_targetPanel while this object is pressed and eases it back when released. OnPress sets
 * the alpha to aim for, and Update moves the panel's alpha toward it each frame.
 */
using UnityEngine;

public class GUIPanelAphaCtrl : MonoBehaviour {
	public UIPanel m_targetPanel;
	
	public float m_targetAlpha = 0.5f;
	private float m_originalAlpha = 1.0f;
	private float m_currentAlpha = 1.0f;
	public float m_alphaSpeedFactor = 16.0f;

	// Use this for initialization
	void Start () {
		m_originalAlpha = m_targetPanel.alpha;
		m_currentAlpha = m_targetPanel.alpha;


	}
	
	// Update is called once per frame
	void Update () {
		if(m_currentAlpha != m_targetPanel.alpha)
		{
			if(Mathf.Abs(m_currentAlpha - m_targetPanel.alpha) < 0.01f)
			{
				m_targetPanel.alpha = m_currentAlpha;
			}
			else
			{
				// Each frame closes 1/m_alphaSpeedFactor of the remaining gap, and the alpha snaps
				// to the target once it is within 0.01. For example, going from 1.0 to 0.5 with a
				// factor of 16, the first step gives 0.96875.
				m_targetPanel.alpha += (m_currentAlpha - m_targetPanel.alpha) / m_alphaSpeedFactor;
			}
		}	
	}

	private void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			m_currentAlpha = m_targetAlpha;
		}
		else
		{
			m_currentAlpha= m_originalAlpha;
		}
	}
}
