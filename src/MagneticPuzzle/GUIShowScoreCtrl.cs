/*
 * Places a pooled label over the block in GUI space and writes the score in the block data's
 * ScoreColor. After m_showTime seconds it returns the object to XCObjectPool.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// The points a block scored, shown over the block for a moment.
    /// </summary>
    public class GUIShowScoreCtrl : MonoBehaviour
    {
        public UILabel m_scoreLabel;
        public float m_showTime = 0.8f;

        float m_time;

        public void Init(BlockController block, int score)
        {
            m_time = 0f;

            Camera gameCamera = XCSingleton<GameManager>.instance.GameCamera;
            Camera guiCamera = XCSingleton<GameGUIManager>.instance.GUICamera;
            // The position is mapped from the game camera to the GUI camera through viewport
            // space, so the label sits where the block is seen.
            Vector3 position = guiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(block.SelfTransform.position));
            position.z = 0f;
            transform.position = position;

            // The label is looked up among the children only when it isn't assigned, and without
            // one the object still appears and expires.
            if (m_scoreLabel == null)
                m_scoreLabel = GetComponentInChildren<UILabel>();
            if (m_scoreLabel != null)
            {
                m_scoreLabel.text = score.ToString();
                m_scoreLabel.color = block.GetBlockData().ScoreColor;
            }
        }

        void Update()
        {
            m_time += Time.deltaTime;
            if (m_time >= m_showTime)
                XCSingleton<XCObjectPool>.instance.Destroy(gameObject);
        }
    }
}
