/*
 * Controls the slide-in menu with message, settings and navigation tabs, plus Google Play cloud
 * save, achievements, leaderboard and Facebook or Google account linking. Opening and closing play
 * every child UITweener forward or in reverse, and a coroutine holds m_isPlaying until they finish
 * so tab clicks are ignored mid-animation. Update refreshes the social labels, request badge, user
 * id and save timestamp each frame. Account actions subscribe handlers to NetworkManager, the
 * Google Play connection or the yes/no dialog, and successful links or logouts reload LobbyScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Events;

public class GUIMenuPanel : MonoBehaviour
{
	public static GUIMenuPanel s_instance;
	/// <summary>
	/// Every UITweener under the panel, collected once in Awake and driven together on open and
	/// close.
	/// </summary>
	private UITweener[] m_tweens;

	public UIButton m_messageTabBtn;
	public UIButton m_settingTabBtn;
	public UIButton m_navigationTabBtn;

	public GameObject m_messageObject;

	public GameObject m_messageNumObject;
	public UILabel m_messageNumLabel;

	public UILabel m_socialDescriptionLabel;
	public UILabel m_socialBtnLabel;
	public UILabel m_socialConnectBtnLabel;

	public GameObject[] m_socialConnectObjects;

	public GameObject m_socialConnectObject_Facebook;
	
	public UILabel m_socialConnectBtnLabel_Google;
	
	public GameObject m_socialConnectObject_Google;

	public UILabel m_languageText;

	public UILabel m_userIdLabel;
	public GameObject m_userIdRoot;

	public GameObject m_listItemPrefab;
	public GameObject m_settingObject;
	public GameObject m_navigationObject;

	public GameObject m_facebookLogInBtn;
	public GameObject m_iosNoFacebookEnabled;

	public GameObject m_googleLogInBtn;
    
    public UIToggle m_pushNotificationToggle;

	public GameObject m_couponBtn;

	public UISprite m_playIcon;
	public UISprite m_achievementIcon;
	public UISprite m_leaderboardIcon;

	public GameObject m_supportObject;

	public Collider m_gamecenterButton;
	public UISprite m_gamecenterLoginBg;

    public UILabel m_versionLabel;
    
	/// <summary>
	/// False until the first OnChangeNotificationToggle call, which is then ignored.
	/// </summary>
	private bool m_isStarted;

	public Texture2D m_saveScreenShot;

	public GameObject m_googlePlayLoginButton;                              // GPGS.UI.login.widget
	public GameObject m_googlePlayAchievementButton;                        // GPGS.UI.achievement
	public GameObject m_googlePlayLeaderboardButton;                        // GPGS.UI.leader
	private UIButton m_googlePlayLoginUIButton;
	private UIButton m_googlePlayAchievementUIButton;
	private UIButton m_googlePlayLeaderboardUIButton;

	public UIButton m_saveUIButton;
	public UIButton m_loadUIButton;

	public UILabel m_loadInfoLabel;
	/// <summary>
	/// True while open or close tweens run; the tab click handlers return early during that time.
	/// </summary>
	private bool m_isPlaying = false;

	public GameObject m_languageObject;

	private List<GUIMessageListItem> m_itemList = new List<GUIMessageListItem>();

	public GUICouponPanel m_couponPanel;
	public GUISupportPanel m_supportPanel;

	public static GUIMenuPanel instance
	{
		get { return s_instance; }
	}

	/// <summary>
	/// Opens the panel when closed, then shows the message tab; the settings and navigation
	/// handlers follow the same steps with tab 1 and tab 2.
	/// </summary>
	public void MessageBtnClicked()
	{
		if(m_isPlaying)
			return;

		if(!IsOpen)
			OpenPanel();
		ActiveTabIndex(0);
	}

	public void SettingBtnClicked()
	{
		if(m_isPlaying)
			return;
		
		if(!IsOpen)
			OpenPanel();
		
		ActiveTabIndex(1);
	}

	public void NavigationBtnClicked()
	{
		if(m_isPlaying)
			return;

		if(!IsOpen)
			OpenPanel();
		
		ActiveTabIndex(2);
	}

	/// <summary>
	/// Shows exactly one of the three tab contents; an index outside 0–2 hides all three.
	/// </summary>
	private void ActiveTabIndex(int index)
	{
		ActiveTabBtn(m_messageTabBtn, index == 0);
		ActiveTabBtn(m_settingTabBtn, index == 1);
		ActiveTabBtn(m_navigationTabBtn, index == 2);

		m_messageObject.SetActive(index == 0);
		m_settingObject.SetActive(index == 1);
		m_navigationObject.SetActive(index == 2);
	}

	private void ActiveTabBtn(UIButton btn, bool active)
	{
	}
	
	private void ResetTabBtn(UIButton btn)
	{
	}

	private void ResetAllTabBtns()
	{
		ResetTabBtn(m_messageTabBtn);
		ResetTabBtn(m_settingTabBtn);
		ResetTabBtn(m_navigationTabBtn);
	}

	public bool IsOpen
	{
		get;
		protected set;
	}
	
	void Awake()
	{
		m_versionLabel.text = "Ver " + Application.version;

		m_tweens = GetComponentsInChildren<UITweener>();

        // A missing preference defaults to 1, so notifications start enabled; any stored value
        // other than 1 counts as off.
        int _pushNotiToggle = PlayerPrefs.GetInt("push_notification_enabled", 1);
        if (_pushNotiToggle == 1)
        {
            m_pushNotificationToggle.value = true;
        }
        else {
            m_pushNotificationToggle.value = false;
        }

		// The static accessor points at whichever panel ran Awake last.
		s_instance = this;

		m_googlePlayLoginUIButton = m_googlePlayLoginButton.GetComponent<UIButton>();
		m_googlePlayAchievementUIButton = m_googlePlayAchievementButton.GetComponent<UIButton>();
		m_googlePlayLeaderboardUIButton = m_googlePlayLeaderboardButton.GetComponent<UIButton>();

		m_playIcon.spriteName = "google_branding_icon";
		m_achievementIcon.spriteName = "achievements_icon";
	}

	public void OnChangeNotificationToggle()
	{
		// The first call is consumed without saving or showing a dialog, so the toggle's initial
		// state is not treated as a user change.
		if(!m_isStarted)
		{
			m_isStarted = true;
			return;
		}

        if (m_pushNotificationToggle.value)
        {
            PlayerPrefs.SetInt("push_notification_enabled", 1);
		    // %y, %m and %d are replaced with today's year, month and day as plain numbers,
		    // without zero padding.
		    GUISystemPanel.instance.OpenWithString(DataManager.instance.String.Get("ui_check_notifications"), DataManager.instance.String.Get("ui_push_description").Replace("%y", System.DateTime.Now.Year.ToString()).Replace("%m", System.DateTime.Now.Month.ToString()).Replace("%d", System.DateTime.Now.Day.ToString()));
        }
        else {
            PlayerPrefs.SetInt("push_notification_enabled", 0);
            GUISystemPanel.instance.OpenWithString(DataManager.instance.String.Get("ui_check_notifications"), DataManager.instance.String.Get("ui_push_description1").Replace("%y", System.DateTime.Now.Year.ToString()).Replace("%m", System.DateTime.Now.Month.ToString()).Replace("%d", System.DateTime.Now.Day.ToString()));
            // Turning notifications off also cancels every scheduled local notification; turning
            // them on schedules nothing here.
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
        }
	}
	
	void Update()
	{
		SetSocialInfo();
		
		int requestCount = SocialManager.instance.RequestCount;
		// The badge is hidden at zero requests; the label still receives the number.
		m_messageNumObject.SetActive(requestCount > 0);
		m_messageNumLabel.text = requestCount.ToString();

		// A Firebase user with a non-empty UID shows that UID; otherwise the locally stored
		// VelrovoUUID is shown.
		if((XCSingleton<FirebaseManager>.instance).IsLoggedIn && !string.IsNullOrEmpty((XCSingleton<FirebaseManager>.instance).FirebaseUserUID))
		{
			m_userIdLabel.text = (XCSingleton<FirebaseManager>.instance).FirebaseUserUID;
			m_userIdRoot.SetActive(true);
		} else {
			m_userIdLabel.text = PlayerPrefsData.VelrovoUUID;
			m_userIdRoot.SetActive(true);

			// Without a Firebase login, a Facebook or Google login hides the Facebook connect
			// object and the Google login button.
			if((XCSingleton<SocialManager>.instance).IsFacebookLoggedIn || (XCSingleton<SocialManager>.instance).IsGoogleLoggedIn)
			{
				m_socialConnectObject_Facebook.SetActive(false);
				m_googleLogInBtn.SetActive(false);
			}
		}

		m_loadInfoLabel.text = XCSingleton<UserDataManager>.instance.gameSaveModifiedTimestamp;
	}

	void OnDestroy()
	{
		// Handlers are removed only if the NetworkManager singleton exists; removing one that was
		// never added has no effect.
		if(!XCSingleton<NetworkManager>.isNull)
		{
			XCSingleton<NetworkManager>.instance.loadAllFinishedEvent -= LoadAllFinishedEvent;
			XCSingleton<NetworkManager>.instance.loadAllFinishedEvent -= LoadSocialFriendsFinishedEvent;
		}
	}

	public void SetInfo()
	{
		SetMessageInfo();
	}

	private void SetMessageInfo()
	{
		SetList();
		
		SetSocialInfo();
	}

	private void SetSocialInfo()
	{
		// Facebook counts as linked only when both Facebook and Firebase report a login; otherwise
		// the connect texts and the Facebook login button are shown.
		if((XCSingleton<SocialManager>.instance).IsFacebookLoggedIn && (XCSingleton<FirebaseManager>.instance).IsLoggedIn)
		{
			m_socialDescriptionLabel.text = DataManager.instance.String.Get("ui_invite_friends_description");
			m_socialBtnLabel.text = DataManager.instance.String.Get("ui_invite");
			m_socialConnectBtnLabel.text = DataManager.instance.String.Get("ui_social_logout_btn");

			m_facebookLogInBtn.SetActive(false);

			for(int i = 0; i < m_socialConnectObjects.Length; i++)
			{
				m_socialConnectObjects[i].SetActive(true);
			}
		}
		else
		{
			m_socialDescriptionLabel.text = DataManager.instance.String.Get("ui_connect_social_description");
			m_socialBtnLabel.text = DataManager.instance.String.Get("ui_connect");
			m_socialConnectBtnLabel.text = DataManager.instance.String.Get("ui_social_login_btn");

			m_facebookLogInBtn.SetActive(true);

			for(int i = 0; i < m_socialConnectObjects.Length; i++)
			{
				m_socialConnectObjects[i].SetActive(false);
			}
		}

		// The Google button label follows the same rule, using the Google login.
		if ((XCSingleton<SocialManager>.instance).IsGoogleLoggedIn && (XCSingleton<FirebaseManager>.instance).IsLoggedIn)
		{
			m_socialConnectBtnLabel_Google.text = DataManager.instance.String.Get("ui_social_logout1_btn");
		} 
		else 
		{
			m_socialConnectBtnLabel_Google.text = DataManager.instance.String.Get("ui_social_login1_btn");
		}
        m_languageText.text = DataManager.instance.String.Get("ui_language_selection_contents");
	}
    public void GooglePlayLoginBtnClicked() 
	{
		// Does nothing when already connected. Both connection events are subscribed before
		// Connect, and the loading panel stays open until ActionConnectionResultReceived closes
		// it.
		if(!SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) 
		{
			//Subscribe for the connection events 
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			GooglePlayConnection.ActionConnectionStateChanged += ActionConnectionStageChanged;

			//Connect to the Google service
			SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();

			//Show the Connection Request Pop-up
			GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting);
		} 
	}

	//Send this event when the connection process is completed.
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) 
	{
		//Hide The Connection Request Pop-up
		GUIServerLoadingPanel.instance.ClosePanel();

		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

		// Success and failure are only logged; in both cases the saved-game list is reloaded,
		// which happens only while a connection exists.
		if(result.IsSuccess) 
		{
			Debug.Log("Connected!");
		} else 
		{
			Debug.Log("Connection failed with code: " + result.code.ToString());
		}

		SetList();
	}
	//Send this event when the connection state is changed
	void ActionConnectionStageChanged (GPConnectionState connectionState) 
	{
		GooglePlayConnection.ActionConnectionStateChanged -= ActionConnectionStageChanged;
	}

	public void SaveButtonClicked()
	{
		// When not connected, only a connection attempt starts; the user must press again to get
		// the confirmation dialog.
		if(SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected)
		{
			GUIYesOrNoPanel.instance.windowBtnEvent += OnSaveButton;
			// Button labels are passed as no then yes, and OnSaveButton treats index 1 as
			// confirmation.
			GUIYesOrNoPanel.instance.OpenPanel(DataManager.instance.String.Get("ui_system_message_title"), DataManager.instance.String.Get("cloud_save_discription"), DataManager.instance.String.Get("ui_gameover_no_btn"), DataManager.instance.String.Get("ui_gameover_yes_btn"));
		}
		else
		{
			SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
		}
	}
	
	void OnSaveButton(GUIYesOrNoPanel panel, int index)
	{
		panel.ClosePanel();
		// Any other index only closes the dialog.
		if(index == 1)
		{
			XCSingleton<UserDataManager>.instance.SaveGameToCloud(m_saveScreenShot);
		}
	}

	public void LoadButtonClicked()
	{
		if(SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected)
		{
			GUIYesOrNoPanel.instance.windowBtnEvent += OnLoadButton;
			GUIYesOrNoPanel.instance.OpenPanel(DataManager.instance.String.Get("ui_system_message_title"), DataManager.instance.String.Get("cloud_load_discription"), DataManager.instance.String.Get("ui_gameover_no_btn"), DataManager.instance.String.Get("ui_gameover_yes_btn"));
		}
		else
		{
			SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
		}
	}
	
	void OnLoadButton(GUIYesOrNoPanel panel, int index)
	{
		panel.ClosePanel();
		if(index == 1)
			XCSingleton<UserDataManager>.instance.LoadGameFromCloud();
	}

	public void GooglePlayAchievementBtnClicked()
	{
		if(SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) 
		{
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
		} else {
			// Without a connection, starts the same login flow as the Google Play login button.
			GooglePlayLoginBtnClicked();
		}
	}

	public void GoogleLeaderboardBtnClicked()
	{
        if (SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected)
        {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoard("test_name");
        }
        else
        {
			GooglePlayLoginBtnClicked();
		}
	}

	public void VelrovoMoreBtnClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void VelrovoFacebookBtnClicked()
	{
		Application.OpenURL("https://www.facebook.com/examplepublisher");
	}

	public void SocialBtnClicked()
	{
		// A linked Facebook account gets a logout confirmation; otherwise a connect starts and the
		// connecting panel stays open until ConnectSocialFinished reports back.
		if(XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
		{
			GUIYesOrNoPanel.instance.windowBtnEvent += OnLogoutFacebook;
			GUIYesOrNoPanel.instance.OpenPanel(DataManager.instance.String.Get("ui_social_logout_popup_title"), DataManager.instance.String.Get("ui_social_logout_popup_description2"), DataManager.instance.String.Get("ui_gameover_no_btn"), DataManager.instance.String.Get("ui_gameover_yes_btn"));
		}
		else
		{
			XCSingleton<NetworkManager>.instance.connectFinishedEvent += ConnectSocialFinished;
			XCSingleton<NetworkManager>.instance.ConnectSocial();

			XCSingleton<LobbyGUIManager>.instance.SetSocialConnectState(GUISocialConnectPanel.SocialState.Facebook);
			XCSingleton<LobbyGUIManager>.instance.OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState.Connecting);
		}
	}
	
	public void OnLogoutFacebook(GUIYesOrNoPanel panel, int index)
	{
		panel.ClosePanel();
		// On confirmation the account is logged out and the lobby scene is reloaded.
		if(index == 1)
		{
			(XCSingleton<SocialManager>.instance).LogoutFacebook();
			GUILoadingCtrl.LoadLevel("LobbyScene");
		}
	}

	/// <summary>
	/// Closes the server loading panel and reloads the lobby whatever isSuccess is.
	/// </summary>
	public void OnLogoutComplete(bool isSuccess)
	{
		GUIServerLoadingPanel.instance.ClosePanel();
		
		GUILoadingCtrl.LoadLevel("LobbyScene");
	}

	public void SocialGoogleBtnClicked()
	{
		if((XCSingleton<SocialManager>.instance).IsGoogleLoggedIn) 
		{
			GUIYesOrNoPanel.instance.windowBtnEvent += OnLogoutGoogle;
			GUIYesOrNoPanel.instance.OpenPanel(DataManager.instance.String.Get("ui_social_logout_popup_title"), DataManager.instance.String.Get("ui_social_logout_popup_description2"), DataManager.instance.String.Get("ui_gameover_no_btn"), DataManager.instance.String.Get("ui_gameover_yes_btn"));
		} 
		else 
		{
			XCSingleton<NetworkManager>.instance.connectFinishedEvent += ConnectSocialFinished;
			XCSingleton<NetworkManager>.instance.ConnectSocialGoogle();

			XCSingleton<LobbyGUIManager>.instance.SetSocialConnectState(GUISocialConnectPanel.SocialState.Google);
			XCSingleton<LobbyGUIManager>.instance.OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState.Connecting);
		}
	}

	public void OnLogoutGoogle(GUIYesOrNoPanel panel, int index)
	{
		panel.ClosePanel();
		if(index == 1)
		{
			(XCSingleton<SocialManager>.instance).LogoutGoogle();
			GUILoadingCtrl.LoadLevel("LobbyScene");
		}
	}

	public void InviteBtnClicked()
	{
		(XCSingleton<SocialManager>.instance).InviteFriends();
	}

	/// <summary>
	/// Refreshes the labels first, then on success chooses by state: 2 loads all server data, any
	/// other value loads the friend list. Both handlers go on loadAllFinishedEvent, each removed
	/// before being added, so repeated connects leave a single subscription.
	/// </summary>
	void ConnectSocialFinished(bool success, int state, string error)
	{
		SetSocialInfo();

		if(success)
		{
			if(state == 2)
			{
				(XCSingleton<NetworkManager>.instance).loadAllFinishedEvent -= LoadAllFinishedEvent;
				(XCSingleton<NetworkManager>.instance).loadAllFinishedEvent += LoadAllFinishedEvent;
				(XCSingleton<NetworkManager>.instance).LoadAllFromServer();
			}
			else
			{
				(XCSingleton<NetworkManager>.instance).loadAllFinishedEvent -= LoadSocialFriendsFinishedEvent;
				(XCSingleton<NetworkManager>.instance).loadAllFinishedEvent += LoadSocialFriendsFinishedEvent;
				(XCSingleton<NetworkManager>.instance).LoadSocialFriends();
			}
		}
		else
		{
			// On failure the connect panel switches to its fail state with an empty message.
			XCSingleton<LobbyGUIManager>.instance.OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState.Fail, string.Empty);
		}
	}

	void LoadAllFinishedEvent (bool success)
	{
		if(!success)
		{
			XCSingleton<LobbyGUIManager>.instance.OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState.Fail, string.Empty);
			return;
		}
		// On success the panel's OK button is wired to reload LobbyScene.
		XCSingleton<LobbyGUIManager>.instance.m_socialConnectPanel.okBtnEvent += ReloadScene;
		XCSingleton<LobbyGUIManager>.instance.OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState.Success);
	}

	void ReloadScene ()
	{
		GUILoadingCtrl.LoadLevel("LobbyScene");
	}

	void LoadSocialFriendsFinishedEvent (bool success)
	{
		if(!success)
		{
			XCSingleton<LobbyGUIManager>.instance.OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState.Fail, string.Empty);
			return;
		}
		XCSingleton<LobbyGUIManager>.instance.m_socialConnectPanel.okBtnEvent += ReloadScene;
		XCSingleton<LobbyGUIManager>.instance.OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState.Success);

		// The friend path also refreshes this panel's message info.
		SetInfo();
	}
	
	/// <summary>
	/// Saved games are requested only while Google Play is connected; otherwise nothing happens.
	/// </summary>
	private void SetList()
	{
		if(SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) 
			XCSingleton<UserDataManager>.instance.LoadAvailableSavedGames();
	}

	public void MessageListItemBtnClicked(GUIMessageListItem listItem)
	{
		SetList();
	}

	public void OpenPanel()
	{
		if(IsOpen)
			return;

		// The object is activated before the tweens and StartCoroutine, since Unity cannot start a
		// coroutine on an inactive GameObject.
		gameObject.SetActive(true);
		IsOpen = true;
		foreach(UITweener tween in m_tweens)
		{
			tween.PlayForward();
		}
		
		SetInfo();

		StartCoroutine(OnOpenCloseAnimation(false));
	}

	public void ClosePanel()
	{
		if(!IsOpen)
			return;
		
		IsOpen = false;
		foreach(UITweener tween in m_tweens)
		{
			tween.PlayReverse();
		}
		
		ResetAllTabBtns();
		
		// The panel stays active until the coroutine sees the reverse tweens finish, and only then
		// is it deactivated.
		StartCoroutine(OnOpenCloseAnimation(true));
	}

	private IEnumerator OnOpenCloseAnimation(bool closePanel)
	{
		m_isPlaying = true;

		while(true)
		{
			// A tweener that is still enabled is treated as running; once every one is disabled
			// the wait ends. With no tweeners the loop exits on the first pass.
			bool isComplete = true;
			foreach(UITweener tween in m_tweens)
			{
				if(tween.enabled)
					isComplete = false;
			}

			if(isComplete)
				break;

			yield return null;
		}

		// Closing hides all tab contents, so the next open shows only the tab chosen by the click
		// handler.
		if(closePanel)
		{
			m_messageObject.SetActive(false);
			m_settingObject.SetActive(false);
			m_navigationObject.SetActive(false);

			gameObject.SetActive(false);
		}

		m_isPlaying = false;
	}

	public void OpenLanguageSetting()
	{
		m_languageObject.SetActive(true);
	}
	public void CloseLanguageSetting()
	{
		m_languageObject.SetActive(false);
	}
	public void OnCouponPanel()
	{
		m_couponPanel.Open();
	}

	public void OnSupportPanel()
	{
		m_supportPanel.Open();
	}
}
