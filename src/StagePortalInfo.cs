using System;
using UnityEngine;

/// <summary>
/// Serializable so the portal prefab and its theme names are set in the Inspector.
/// </summary>
[System.Serializable]
public struct StagePortalInfo {

    public GameObject stagePortalPrefab;	// 포탈 프리팹
	public string[] themeNames;				// 원하는 테마 이름
}
