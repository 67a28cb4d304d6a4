/*
 * Shows the Google Play achievements screen when connected. Otherwise it only starts connecting,
 * so the player must press again once the connection is made.
 */
using UnityEngine;
using MagneticPuzzle;

using SA.Common.Pattern;

public class GUIGoogleAchievementButton : MonoBehaviour {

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
        if(GooglePlayConnection.Instance.IsConnected) {
            GooglePlayManager.Instance.ShowAchievementsUI();
        } else {
            GooglePlayConnection.Instance.Connect();
        }

    }
	#endregion Events


}
