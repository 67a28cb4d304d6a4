using UnityEngine;

/// <summary>
/// Restricts the attached camera's rendering to the screen area between two corner transforms,
/// as seen by the source camera. The camera is disabled while the top-left corner is inactive.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera whose view the corner transforms are projected through; Start falls back to
	/// Camera.main when unset.
	/// </summary>
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	private Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>(); 
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// The camera is re-enabled every frame once the corner is active again, so only
			// activeInHierarchy controls visibility.
			if(!topLeft.gameObject.activeInHierarchy)
			{
				mCam.enabled = false;
				return;
			}
			// Convert Top-Left (-1, 1) and Bottom-Right (1, -1) positions into the screen coordinates
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// And now their normalized [0-1] version
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Calculate the camera's orthographic size, fit for displaying everything expected if the window height is '1'
			float size = fullSize * rect.height;
			
			// Properties are assigned only when they differ, so unchanged frames write nothing.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
			mCam.enabled = true;
		}
	}
}
