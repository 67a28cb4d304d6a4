/*
 * Moves and tints the fever gauge sprite to show the fever state of the current game. While
 * waiting for fever it shows how full the fever gauge is. During fever it shows the share of fever
 * turns left and shows the fever background. The sprite eases toward its target height each frame
 * instead of jumping there.
 */
using def;
using UnityEngine;

namespace MagneticPuzzle {
    public class GUIFeverGaugeCtrl : MonoBehaviour {
        public float m_minYPosition;
        public float m_maxYPosition;

        public Color m_normalColor;
        public Color m_maxColor;
        public Color m_feverColor;

        private SpriteRenderer m_spriteRenderer;
        private Transform m_selfTransform;

        public GameObject m_feverBg;

        public GUIFeverGaugeCtrl() {
        }

        /// <summary>
        /// Update reads the cached transform and renderer, so Start must have run first.
        /// </summary>
        void Start() {
            m_selfTransform = transform;
            m_spriteRenderer = GetComponent<SpriteRenderer>();
        }

        void Update() {
            float amount = 0.0f;

            // In any phase other than the two handled below the amount stays 0, so the gauge sinks
            // to the bottom and keeps its last color.
            if (XCSingleton<GameManager>.instance.feverPhase == FEVER_PHASE.FEVER_WAIT) {
                m_spriteRenderer.color = m_normalColor;
                amount = (float)XCSingleton<GameManager>.instance.feverGauge / (float)XCSingleton<GameManager>.instance.feverGaugeMax;
                m_feverBg.SetActive(false);
            }
            else if (XCSingleton<GameManager>.instance.feverPhase == FEVER_PHASE.FEVER_PLAYING) {
                // With s_feverModeTurn at 5, turn 1 gives 1.0 and the max color, and turn 3 gives
                // 1 - 2/5 = 0.6 and the fever color.
                amount = 1.0f - ((float)(XCSingleton<GameManager>.instance.feverModeTurn - 1) / (float)GameManager.s_feverModeTurn);

                if (amount >= 1.0f) {
                    m_spriteRenderer.color = m_maxColor;
                }
                else {
                    m_spriteRenderer.color = m_feverColor;
                }

                m_feverBg.SetActive(true);
            }

            amount = Mathf.Clamp(amount, 0.0f, 1.0f);

            Vector3 newPosition = m_selfTransform.localPosition;
            // The target height lies between the two limits: with a minimum of -2, a maximum of 2
            // and an amount of 0.5 it is 0.
            newPosition.y = m_minYPosition + ((m_maxYPosition - m_minYPosition) * amount);
            // Moves an eighth of the remaining distance each frame: from -2 toward 0 the next
            // frame sits at -1.75. Only y changes, since x and z match the current position.
            m_selfTransform.localPosition = m_selfTransform.localPosition + ((newPosition - m_selfTransform.localPosition) / 8.0f);
        }
    }
}
