using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// The star that flies from a match (a point on the board) to the equipped card; when it
    /// lands, the card gets the match's skill essence.
    /// </summary>
    public class GUIGetNormalBlockEffectCtrl : MonoBehaviour
    {
        public float m_moveTime = 0.5f;

        int m_essence;
        float m_time;
        Vector3 m_from;
        Vector3 m_to;

        public void Init(Vector3 startPos, int count)
        {
            m_essence = count;
            m_time = 0f;

            // The board is seen by the game camera, the GUI by its own: go through viewport space.
            Camera gameCamera = XCSingleton<GameManager>.instance.GameCamera;
            Camera guiCamera = XCSingleton<GameGUIManager>.instance.GUICamera;
            m_from = guiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(startPos));
            m_from.z = 0f;

            Transform destination = XCSingleton<GameGUIManager>.instance.m_starEffectDestination;
            m_to = (destination != null) ? destination.position : m_from;

            transform.position = m_from;
        }

        void Update()
        {
            m_time += Time.deltaTime;
            transform.position = Vector3.Lerp(m_from, m_to, Mathf.Clamp01(m_time / m_moveTime));

            if (m_time >= m_moveTime)
            {
                XCSingleton<GameManager>.instance.AddSkillEssence(m_essence);
                XCSingleton<XCObjectPool>.instance.Destroy(gameObject);
            }
        }
    }
}
