// Stands in for AndroidMessage of the Android plug-in: the dialog prints its text and, a frame later, answers as
// closed by its one button.
using System;
using UnityEngine;

public class AndroidMessage : MonoBehaviour
{
    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidMessage Create(string title, string message, string ok)
    {
        Debug.Log("[" + title + "] " + message + " [" + ok + "]");
        GameObject go = new GameObject("AndroidMessage");
        DontDestroyOnLoad(go);
        AndroidMessage popup = go.AddComponent<AndroidMessage>();
        AN_Java.Answer(popup, popup.Close);
        return popup;
    }

    private void Close()
    {
        if (ActionComplete != null)
            ActionComplete(AndroidDialogResult.CLOSED);
        Destroy(gameObject);
    }
}
