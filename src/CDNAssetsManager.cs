/*
 * Downloads sound assets from a remote address into Unity's asset cache, and can clear that cache.
 * A coroutine fetches a JSON index at m_networkAddress plus m_soundDataInfoName, builds a
 * SoundDataInfoPackage from it, then requests each listed sound by its name relative to the same
 * address.
 */
using UnityEngine;
using System.Text;
using System.Collections;

public class CDNAssetsManager : XCSingletonSeamless<CDNAssetsManager>
{
	public override void OnAwake()
	{
	}

	public string m_networkAddress;

	public void CleanCDNAssets()
	{
		Caching.CleanCache();
	}

	public void DownloadSoundsAssets()
	{
		this.StartCoroutine(OnDownloadSoundsAssets());
	}

	public static string m_soundDataInfoName;
	private IEnumerator OnDownloadSoundsAssets()
	{
		WWW soundDataInfoWWW = new WWW(m_networkAddress + m_soundDataInfoName);
		yield return soundDataInfoWWW;
		
		SoundDataInfoPackage package = new SoundDataInfoPackage(JsonManager.ReadJsonString(soundDataInfoWWW.text));
		
		for (int i = 0; i < package.SoundDataInfoes.Count; ++i)
		{
			// Each listed asset is cached under its URL with version 1. A different version number
			// forces a new download.
			WWW www = WWW.LoadFromCacheOrDownload(m_networkAddress + package.SoundDataInfoes[i].SoundName, 1);
			
			yield return www.isDone;
		}
	}

	public string pathForDocumentsFile( string filename )
	{
		// Joins the persistent data path and the filename as given, with no separator inserted
		// between them.
		return new StringBuilder().Append(Application.persistentDataPath).Append(filename).ToString();
	}

}
