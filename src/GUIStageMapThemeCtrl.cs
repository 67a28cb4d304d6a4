/*
 * Holds one theme section of the stage map. Init collects every child Animator, including inactive
 * ones, looks up the theme data and marks the theme open if the player has cleared it.
 * PlayThemeOpenEffect plays the cloud effect, IsPlayingThemeOpenEffect polls it and
 * EndThemeOpenEffect hides it. PlayStageMapAnimator plays a named clip on a child Animator found
 * by its object name.
 */
using UnityEngine;
using System;

public class GUIStageMapThemeCtrl : MonoBehaviour {

	public string m_themeInternalName;
	public Animator m_moveToNextThemeEffect;

	public Animator m_themeOpenEffect;

	private Animator[] m_stageMapAnimator;

	public Transform cameraFollowTransform;

	private GUIStageMapCtrl m_guiStageMapCtrl;
	private GameThemeData m_gameThemeData;
	public GameThemeData gameThemeData { get { return m_gameThemeData; } }

	public Transform m_centerTransform;
	/// <summary>
	/// Falls back to this object's own transform when no center is assigned.
	/// </summary>
	public Transform centerTransform { get { if (m_centerTransform == null) { return transform; } return m_centerTransform; } }

	private GUIStageMapStarboxCtrl m_guiStageMapStarboxCtrl;
	public GUIStageMapStarboxCtrl starboxCtrl { get { return m_guiStageMapStarboxCtrl; } }

	private bool m_isOpen = false;
	private bool m_isNew = false;
	
	public bool IsOpen { get { return m_isOpen; } }
	public bool IsNew { get { return m_isNew; } }

	/// <summary>
	/// Takes the first GUIStageMapStarboxCtrl found among this object and its children.
	/// </summary>
	void Awake()
	{
		m_guiStageMapStarboxCtrl = GetComponentInChildren<GUIStageMapStarboxCtrl>();
	}

	public void Init(GUIStageMapCtrl guiStageMapCtrl)
	{
		m_stageMapAnimator = GetComponentsInChildren<Animator>( true );
		m_guiStageMapCtrl = guiStageMapCtrl;
		m_gameThemeData = DataManager.instance.GameTheme.GetThemeData(m_themeInternalName);

		if (m_gameThemeData != null && XCSingleton<UserDataManager>.instance.StageClearData.IsClearedTheme(m_gameThemeData.InternalName ))
		{
			m_isOpen = true; 
		}
	}

	public void DisableThemeCloud()
	{
		if (m_themeOpenEffect != null)
		{
			m_themeOpenEffect.gameObject.SetActive(false);
		}
	}

	public void PlayThemeOpenEffect()
	{
		if (m_themeOpenEffect != null)
		{
			m_themeOpenEffect.gameObject.SetActive(true);
			m_themeOpenEffect.enabled = true;
			// Rebind resets the animator, so each call starts the effect from its beginning rather
			// than where it last stopped.
			m_themeOpenEffect.Rebind();
			m_themeOpenEffect.Play(0);
		}
	}

	public void EndThemeOpenEffect()
	{
		DisableThemeCloud();
	}

	public bool IsPlayingThemeOpenEffect
	{
		get {
			if (m_themeOpenEffect == null) return false;

			// Reports playing until layer 0's normalized time reaches 1.
			if (m_themeOpenEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f )
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Relies on Init having filled m_stageMapAnimator. Returns the first Animator whose GameObject
	/// name matches, or null if none does.
	/// </summary>
	private Animator FindAnimator(string name )
	{
		foreach( Animator animator in m_stageMapAnimator )
		{
			if ( animator == null )
				continue;

			if ( animator.name.Equals( name ) )
			{
				return animator;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the Animator it played on, or null when no child matches, in which case nothing is
	/// played.
	/// </summary>
	public Animator PlayStageMapAnimator( string animatorName, string animationName )
	{
		Animator animator = FindAnimator( animatorName );
		if ( animator != null )
		{
			animator.Play( animationName );
			return animator;
		}
		return null;
	}
}
