using UnityEngine;

/// <summary>
/// 씬 로딩: 이름의 씬을 불러온다. 로딩 중에는 IsLoading 이 true
/// </summary>
public class GUILoadingCtrl : MonoBehaviour
{
	public static bool IsLoading
	{
		get { return Application.isLoadingLevel; }
	}

	public static void LoadLevel(string levelName)
	{
		Debug.Log("LoadLevel : " + levelName);
		Application.LoadLevel(levelName);
	}
}
