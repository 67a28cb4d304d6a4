/*
 * Clears the attached trail whenever this object is disabled, so that no stale trail remains when
 * it is enabled again.
 */
using UnityEngine;

public class LineRendererCleaner : MonoBehaviour
{
    TrailRenderer m_trailRenderer;

    void Start ()
    {
        m_trailRenderer = GetComponent<TrailRenderer>();
    }

    void OnDisable()
    {
        m_trailRenderer.Clear();
    }
}
