// Stands in for GooglePlaySavedGamesManager of the Android plug-in: saved games are files under persistentDataPath
// ("SavedGames/<name>" holds the data, "<name>.time" the played time); results come a frame later.
using System;
using System.IO;
using UnityEngine;

public class GooglePlaySavedGamesManager : SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>
{
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;

    // a fresh engine (each test) starts with no subscribers, as a fresh process on the phone
    static GooglePlaySavedGamesManager()
    {
        UnityEngine.Player.ResetStatics += () => { ActionGameSaveLoaded = null; ActionGameSaveResult = null; };
    }

    public static string SnapshotPath(string name)
    {
        return Path.Combine(Application.persistentDataPath, "SavedGames", name);
    }

    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, byte[] spanshotData, long PlayedTime)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SnapshotPath(name)));
        File.WriteAllBytes(SnapshotPath(name), spanshotData);
        File.WriteAllText(SnapshotPath(name) + ".time", PlayedTime.ToString());
        GP_SpanshotLoadResult result = new GP_SpanshotLoadResult(new GP_Snapshot(spanshotData, new GP_SnapshotMeta(name, PlayedTime)), "Saved");
        AN_Java.Answer(this, () => { if (ActionGameSaveResult != null) ActionGameSaveResult(result); });
    }

    public void LoadSpanshotByName(string name)
    {
        GP_SpanshotLoadResult result;
        if (File.Exists(SnapshotPath(name)))
        {
            long playedTime = long.Parse(File.ReadAllText(SnapshotPath(name) + ".time"));
            result = new GP_SpanshotLoadResult(new GP_Snapshot(File.ReadAllBytes(SnapshotPath(name)), new GP_SnapshotMeta(name, playedTime)), "Loaded");
        }
        else
        {
            result = new GP_SpanshotLoadResult(null, "Snapshot not found: " + name);
        }
        AN_Java.Answer(this, () => { if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(result); });
    }
}
