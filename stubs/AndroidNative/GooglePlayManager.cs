// Stands in for GooglePlayManager of the Android plug-in: unlocked achievements are recorded in a file under
// persistentDataPath; the achievements screen prints the achievements recorded, the leaderboard screen the board's id.
using System;
using System.IO;
using UnityEngine;

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    public static string AchievementsPath
    {
        get { return Path.Combine(Application.persistentDataPath, "GooglePlayAchievements.txt"); }
    }

    public void UnlockAchievementById(string achievementId)
    {
        if (File.Exists(AchievementsPath) && Array.IndexOf(File.ReadAllLines(AchievementsPath), achievementId) >= 0)
            return;
        Directory.CreateDirectory(Application.persistentDataPath);
        File.AppendAllLines(AchievementsPath, new[] { achievementId });
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("Google Play achievements: " + (File.Exists(AchievementsPath) ? string.Join(", ", File.ReadAllLines(AchievementsPath)) : "none"));
    }

    public void ShowLeaderBoard(string leaderboardName)
    {
        Debug.Log("Google Play leaderboard: " + leaderboardName);
    }
}
