/*
 * Plays a celebration for large matches: ShowMatchSpecialEffects picks a tier from the matched
 * block count, plays that tier's voice clip and shows one effect object for m_effectTime seconds.
 * While an effect shows, further calls are ignored and the turn-end check reports that this
 * observer is not finished.
 */
using UnityEngine;
using System.Collections;

public class GUIMatchSpecialEffect : MagneticPuzzle.GameObserverMonobehaviourClass 
{
	public GameObject[] m_matchSpecialEffects;
	public bool m_isPlaying;
	public float m_effectTime = 3f;

	/// <summary>
	/// Registers with the observer manager so the manager can call OnUpdateTurnEndPhase.
	/// </summary>
	void Awake()
	{
		XCSingleton<MagneticPuzzle.ObserverManager>.instance.AddGameObserver(this);
	}
	
	public override bool OnUpdateTurnEndPhase()
	{
		return !m_isPlaying;
	}

	public void ShowMatchSpecialEffects(int blockNumber)
	{
		if(m_isPlaying)
			return;

		int effectIndex = 0;
		
		// Tiers: below 12 nothing plays; 12–19 is tier 1, 20–26 tier 2, 27–33 tier 3, 34 and up
		// tier 4. For example 25 blocks gives tier 2, the awesome voice, and
		// m_matchSpecialEffects[1].
		if(blockNumber < 12)
		{
			effectIndex = 0;
		}
		else if(blockNumber < 20)
		{
			effectIndex = 1;
			XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("voice_great", string.Empty, false, 0, 1f);
		}
		else if(blockNumber < 27)
		{
			effectIndex = 2;
			XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("voice_awesome", string.Empty, false, 0, 1f);
		}
		else if(blockNumber < 34)
		{
			effectIndex = 3;
			XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("voice_fantastic", string.Empty, false, 0, 1f);
		}
		else
		{
			effectIndex = 4;
			XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("voice_incredible", string.Empty, false, 0, 1f);
		}

		// Tier n uses array element n-1; when the array is shorter than the tier, the voice still
		// plays but no object is shown.
		if(effectIndex > 0 && effectIndex <= m_matchSpecialEffects.Length)
			StartCoroutine(ShowGUIEffect(effectIndex-1));
	}

	IEnumerator ShowGUIEffect(int index)
	{
		m_isPlaying = true;
		m_matchSpecialEffects[index].SetActive(true);
		yield return new WaitForSeconds(m_effectTime);
		m_matchSpecialEffects[index].SetActive(false);
		m_isPlaying = false;
	}
}
