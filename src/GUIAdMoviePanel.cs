/*
 * Plays the opening animation whenever the panel is enabled and switches to the closing animation
 * on the first press. OnClose then calls Continue on the game manager and hides the panel.
 */
using UnityEngine;
using MagneticPuzzle;

public class GUIAdMoviePanel : MonoBehaviour
{
    private Animator m_animator;

    private bool m_isTouched;

    public GUIAdMoviePanel()
    { 
    
    }

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        m_isTouched = false;
        m_animator.Play("game_start_quest_info");
    }


    public void Update()
    {
        // The flag is reset in OnEnable, so later presses can't restart the closing animation
        // until the panel is shown again.
        if (m_isTouched == true)
        {
            return;
        }

        // 터치하면 끝나도록
        if (Input.GetMouseButtonDown(0))
        {
            m_isTouched = true;
            m_animator.Play("game_start_quest_close");
        }
    }

    public void OnClose()
    {
        XCSingleton<MagneticPuzzle.GameManager>.instance.Continue(2, -1);
        gameObject.SetActive(false);
    }
}
