// Stands in for PermissionsManager of the Android plug-in: the player grants every permission asked for; the phone
// keeps the grants (a file under persistentDataPath), so they hold on the next start.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PermissionsManager : SA.Common.Pattern.Singleton<PermissionsManager>
{
    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

    // a fresh engine (each test) starts with no subscribers, as a fresh process on the phone
    static PermissionsManager()
    {
        UnityEngine.Player.ResetStatics += () => { ActionPermissionsRequestCompleted = null; };
    }

    private static string GrantsPath
    {
        get { return Path.Combine(Application.persistentDataPath, "AndroidPermissions.txt"); }
    }

    public static bool IsPermissionGranted(AN_Permission permission)
    {
        return File.Exists(GrantsPath) && Array.IndexOf(File.ReadAllLines(GrantsPath), permission.ToString()) >= 0;
    }

    public void RequestPermissions(params AN_Permission[] permissions)
    {
        var states = new Dictionary<AN_Permission, AN_PermissionState>();
        foreach (AN_Permission permission in permissions)
        {
            if (!IsPermissionGranted(permission))
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.AppendAllLines(GrantsPath, new[] { permission.ToString() });
            }
            states[permission] = AN_PermissionState.Granted;
            Debug.Log("Permission granted: " + permission);
        }
        AN_GrantPermissionsResult result = new AN_GrantPermissionsResult(states);
        AN_Java.Answer(this, () => { if (ActionPermissionsRequestCompleted != null) ActionPermissionsRequestCompleted(result); });
    }
}
