/*
 * Plays a window's open and close animations on its Animator with matching sound clips, and hides
 * the window once closing ends. CloseAnimation starts a coroutine that plays "Close", waits a set
 * time, sends OnCloseAnimationEnd to any receiver and deactivates the GameObject. OpenAnimation
 * can cancel a close that is still waiting. The m_isCloseAnimation flag and the stored coroutine
 * handle are shared between these paths, so a repeated close is ignored and a reopen stops the
 * pending deactivation.
 */
using UnityEngine;
using System.Collections.Generic;
using MagneticPuzzle;

public class GUICloseWindowAnim : MonoBehaviour {

    #region Public Properties
    
    // Self GameObject
    public GameObject SelfGameObject {
        get {
            if (m_selfGameObject == null) {
		        m_selfGameObject = gameObject;
            }
            return m_selfGameObject;
        }
    }

    #endregion Public Properties

    #region Private Fields
    private GameObject m_selfGameObject = null;
	private Animator m_animator = null;

    private bool m_isCloseAnimation = false;
    private Coroutine m_closeCoroutine = null;
    #endregion Private Fields

	private void Awake() {
		m_animator = GetComponent<Animator>();
	}

    #region Public Methods
    public void OpenAnimation() {
        // Stopping the pending close coroutine here keeps it from deactivating the window right
        // after it reopens.
        if(m_isCloseAnimation) {
            m_isCloseAnimation = false;
            if (m_closeCoroutine != null) {
                StopCoroutine(m_closeCoroutine);
                m_closeCoroutine = null;
            }
        }
        if(m_animator != null) {
			m_animator.Play("Open");
		}

        XCSingleton<SoundManager>.instance.PlaySoundClip(windowOpenSoundName, string.Empty);
    }
    #endregion Public Methods

    public float m_closeWindowAnimationLength = 0.5f;

	public string windowOpenSoundName = "infowindow_in";
    public string windowCloseSoundName = "infowindow_out";
    

    #region Public Methods
    public void CloseAnimation() {
        // A second call during a running close returns early, so the close sound and timer start
        // only once.
        if (m_isCloseAnimation) {
            return;
        }

        m_closeCoroutine = StartCoroutine(OnCloseAnimation());
    }

    #endregion Public Methods

    #region Private Method
    private System.Collections.IEnumerator OnCloseAnimation() {

        XCSingleton<SoundManager>.instance.PlaySoundClip(windowCloseSoundName, string.Empty);

        m_isCloseAnimation = true;
        if(m_animator != null) {
			m_animator.Play("Close");
		}
        // The wait uses the configured length, not the duration of the Close clip itself.
        yield return new WaitForSeconds(m_closeWindowAnimationLength);
        m_isCloseAnimation = false;
        m_closeCoroutine = null;
        SendMessage("OnCloseAnimationEnd", SendMessageOptions.DontRequireReceiver);
        SelfGameObject.SetActive(false);
    }
    #endregion Private Method
}
