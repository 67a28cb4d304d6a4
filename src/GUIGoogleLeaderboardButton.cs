/*
 * Shows a Google Play leaderboard when connected. Otherwise it only starts a connection, so a
 * second press is needed afterwards.
 */
using UnityEngine;
using MagneticPuzzle;

using SA.Common.Pattern;

public class GUIGoogleLeaderboardButton : MonoBehaviour {

	#region MonoBehaviour

	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	#endregion

	#region Public Methods

	#endregion Public Methods

	#region Events
    public void OnOpen() {
        if (GooglePlayConnection.Instance.IsConnected)
        {
            // The leaderboard is requested by the fixed string "test_name".
            GooglePlayManager.Instance.ShowLeaderBoard("test_name");
        } else
        {
            GooglePlayConnection.Instance.Connect();
        }

    }
	#endregion Events


}
