/*
 * Init finds the goal's item and sets the two ends of the flight. Update moves the object in a
 * straight line over m_moveTime seconds, adds the damage count to the item on arrival and returns
 * the object to XCObjectPool.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// A block counted for a goal flies from the board to the goal's item, which counts it up
    /// when it lands.
    /// </summary>
    public class GUIGetBlockEffectCtl : MonoBehaviour
    {
        public float m_moveTime = 0.5f;

        GUIClearConditionItem m_item;
        int m_dmgCount;
        float m_time;
        Vector3 m_from;
        Vector3 m_to;

        public void Init(BlockController block, GameClearCondition condition, int dmgCount)
        {
            m_item = XCSingleton<GameGUIManager>.instance.GetGUIClearConditionItem(condition);
            m_dmgCount = dmgCount;
            m_time = 0f;

            Camera gameCamera = XCSingleton<GameManager>.instance.GameCamera;
            Camera guiCamera = XCSingleton<GameGUIManager>.instance.GUICamera;
            // The block's position goes to viewport space through the game camera and back to
            // world space through the GUI camera, so the effect starts where the block is seen,
            // and z is then zeroed.
            m_from = guiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(block.SelfTransform.position));
            m_from.z = 0f;
            // When the goal has no item the effect stays in place and only expires.
            m_to = (m_item != null) ? m_item.spriteTransform.position : m_from;

            transform.position = m_from;
        }

        void Update()
        {
            m_time += Time.deltaTime;
            // Clamp01 holds the object at m_to: 0.6 s of a 0.5 s flight gives 1.2, clamped to 1.
            transform.position = Vector3.Lerp(m_from, m_to, Mathf.Clamp01(m_time / m_moveTime));

            if (m_time >= m_moveTime)
            {
                if (m_item != null)
                    m_item.AddCurCountByEffect(m_dmgCount);

                XCSingleton<XCObjectPool>.instance.Destroy(gameObject);
            }
        }
    }
}
