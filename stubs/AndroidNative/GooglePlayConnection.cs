// Stands in for GooglePlayConnection of the Android plug-in: Connect signs in a local player at once (no Google
// account is reached) and announces the result and the new state a frame later.
using System;
using UnityEngine;

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public const string LocalPlayerId = "local-player";

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static event Action<GPConnectionState> ActionConnectionStateChanged;

    // a fresh engine (each test) starts with no subscribers, as a fresh process on the phone
    static GooglePlayConnection()
    {
        UnityEngine.Player.ResetStatics += () => { ActionConnectionResultReceived = null; ActionConnectionStateChanged = null; };
    }

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        if (IsConnected)
            return;
        IsConnected = true;
        Debug.Log("Google Play: connected as " + LocalPlayerId);
        AN_Java.Answer(this, () =>
        {
            if (ActionConnectionStateChanged != null)
                ActionConnectionStateChanged(GPConnectionState.STATE_CONNECTED);
            if (ActionConnectionResultReceived != null)
                ActionConnectionResultReceived(new GooglePlayConnectionResult(GP_ConnectionResultCode.SUCCESS));
        });
    }
}
