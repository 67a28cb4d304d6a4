/*
 * Each frame, fills the gauge with the character's current essence as a fraction of its max, and
 * shows the max effect once the fraction reaches 1; with 30 of 60 essence, the fill is 0.5 and the
 * effect is hidden.
 */
using UnityEngine;
using MagneticPuzzle;

public class GUICardSkillGauge : MonoBehaviour
{
	public UISprite m_gauge;
	public GameObject m_maxEffect;

	void Start()
	{

	}

	void Update()
	{
		if (GameManager.instance.characterController == null)
			return;

		m_gauge.fillAmount = (float)GameManager.instance.characterController.CurrentEssense / GameManager.instance.characterController.MaxEssense;
		float value = m_gauge.fillAmount;
		if (value >= 1.0f)
		{
			m_maxEffect.SetActive(true);
		}
		else
		{
			m_maxEffect.SetActive(false);
		}
	}
	
}
