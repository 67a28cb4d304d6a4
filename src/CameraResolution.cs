/*
 * Letterboxes or pillarboxes the camera viewport to a centered 9:16 area once at start.
 */
using UnityEngine;

public class CameraResolution : MonoBehaviour 
{
	void Start()
	{
		// wanted aspect
		float wantedAspect = 9f/16f;
		// For example, 1536x2048 gives 0.75 / 0.5625 ≈ 1.33, so the pillar-box branch uses width
		// 0.75 at x 0.125.
		float value = (float)Screen.width / (float)Screen.height / wantedAspect;
		Camera camera = GetComponent<Camera>();
		
		if (value < 1f)
		{
			// letter box in
			Rect rect = camera.rect;
			rect.width = 1f;
			rect.height = value;
			rect.x = 0f;
			rect.y = (1f - value)/2f;
			
			camera.rect = rect;
		}
		
		else
		{
			// pillar box in
			float width = 1f / value;
			Rect rect = camera.rect;
			rect.width = width;
			rect.height = 1f;
			rect.x = (1f - width)/2f;
			rect.y = 0f;
			
			camera.rect = rect;
		}
	}
}
