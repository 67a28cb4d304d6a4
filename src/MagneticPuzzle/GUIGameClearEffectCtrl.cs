/*
 * Shows the game clear effect, starts its animation and hides the object again once the current
 * animation state has played through once.
 */
using UnityEngine;

namespace MagneticPuzzle {
    public class GUIGameClearEffectCtrl : MonoBehaviour {
        public Animator m_animator;

        public GUIGameClearEffectCtrl() {
        }

        public void OpenGameClearEffect() {
            gameObject.SetActive(true);
            m_animator.Play(0);
        }

        void Start() {

        }

        void Update() {
            // A normalized time of 1.0 or more on layer 0 means the current state has completed a
            // full pass.
            if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
                gameObject.SetActive(false);
            }
        }
    }
}
