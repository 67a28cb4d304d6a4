/*
 * Shakes cameras with iTween, using the set offset and duration, when an animation event calls
 * ShakeCamera.
 */
using UnityEngine;

public class AnimationEventCameraShake : MonoBehaviour
{
    public Camera[] m_cameras;
    public Vector3 m_position;
    public float m_duration;

    public AnimationEventCameraShake()
    {
    }

    public void ShakeCamera()
    {
		bool isNull = true;
        for (int i = 0; i < m_cameras.Length; i++)
        {
            if (m_cameras[i] == null)
            {
                continue;
            }

			isNull = false;
            iTween.ShakePosition(m_cameras[i].gameObject, m_position, m_duration);
        }

		// An empty array, or one holding only null cameras, falls back to the main camera; if
		// there is no main camera, it only logs a warning.
		if (0 == m_cameras.Length || isNull)
		{
			if (null == Camera.main)
			{
				Debug.LogWarning("AnimationEventCameraShake : Main Camera is null!");
			}
			else
			{
				iTween.ShakePosition(Camera.main.gameObject, m_position, m_duration);
			}
		}
    }
}
