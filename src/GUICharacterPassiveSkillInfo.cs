/*
 * Plays a one-shot animation on this object, reports whether it has finished, and switches the
 * Animator off once it ends. The scene instance is reached through GameGUIManager, and
 * DoPassiveSkill forwards to the character controller when one exists.
 */
using UnityEngine;
using MagneticPuzzle;

public class GUICharacterPassiveSkillInfo : MonoBehaviour {

    #region Animation
    Animator m_animator;
    #endregion

    public static GUICharacterPassiveSkillInfo instance
    {
        get { return XCSingleton<GameGUIManager>.instance.guiCharacterPassiveSkillInfo; }
    }

    public void Init()
    {
        // setting animation
        m_animator = GetComponent<Animator>();
        m_animator.enabled = true;

        // Rebind is called only when the Animator is not yet initialised, such as on first use.
        if (false == m_animator.isInitialized)
            m_animator.Rebind();
        m_animator.Play(0);
    }

    #region Animation
    public bool IsFinished
    {
        get 
        {
            if (null == m_animator)
                return true;

            // A normalizedTime of 1 or more means the current state on layer 0 has played through
            // at least once.
            if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 || !m_animator.enabled)
                return true;
            return false;
        }
    }

    void Update()
    {
        if (null == m_animator)
            return;

        if (true == IsFinished)
        {
            // Disabling the Animator stops it from evaluating further. Init enables it again.
            m_animator.enabled = false;
        }
    }
    #endregion Animation

    public void DoPassiveSkill()
    {
        if (null == GameManager.instance.characterController)
            return;

        GameManager.instance.characterController.DoPassiveSkill();
    }
}
