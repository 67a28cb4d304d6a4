/*
 * Sets the orthographic camera size once at start to the screen's height-to-width ratio times a
 * tunable constant.
 */
using UnityEngine;

public class CameraSizeFitter : MonoBehaviour 
{
	public float constantSizeValue = 3.46f;
	public float constantSizeValue_under = 4f;
	
	void Start() 
	{
		float wantedConstantValue = constantSizeValue;

		float wantedAspect = (float)Screen.height / (float)Screen.width ;		
		Debug.Log("window aspect : " +wantedAspect);		
		
		// for ipad camera size
		if(wantedAspect <= 1.5f)  {
			wantedConstantValue = constantSizeValue_under;
		}
		
		Camera camera = GetComponent<Camera>();
		
		// For example, 1080x1920 gives 1.778 × 3.46 ≈ 6.15, and 1536x2048 gives 1.333, which is at
		// or below 1.5, so 1.333 × 4 ≈ 5.33.
		camera.orthographicSize = wantedAspect * wantedConstantValue;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
