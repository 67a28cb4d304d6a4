using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// Plays the object's animation from its start each time the object is shown, and stops it
    /// when hidden (the board's shuffle notice waits for it to end).
    /// </summary>
    public class XCAutoAnimatorEnabler : MonoBehaviour
    {
        public Animator animator;

        void OnEnable()
        {
            if (animator == null)
                animator = GetComponent<Animator>();

            animator.enabled = true;
            animator.Rebind();
        }

        void OnDisable()
        {
            if (animator != null)
                animator.enabled = false;
        }
    }
}
