/*
 * Single entry point for the app's social, advertising and analytics calls. OnAwake starts the
 * Igaworks plugin and session and AdMob, then sets the Igaworks user id; pause and resume end and
 * restart that session once the id is set. Google login goes through FirebaseManager: its token
 * callback subscribes this class's handlers, which forward the outcome to one-shot login events.
 * Logging out clears stage data, session, sync records, stored files and user data, then fires the
 * one-shot logout callback. Facebook login state is fixed to false, so login status follows Google
 * alone.
 */
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;
using IgaworksUnityAOS;

public class SocialManager : XCSingletonSeamless<SocialManager>
{
    /// <summary>
    /// Created by the first ShowBanner and nulled by HideBanner, so whether it is null decides
    /// which branch ShowBanner takes.
    /// </summary>
    private GoogleMobileAdBanner m_banner = null;
    /// <summary>
    /// Set once the Igaworks user id is sent; pause handling skips session calls until then.
    /// </summary>
    private bool m_isInitialized = false;
    private bool m_isActivatingFacebook = false;
    /// <summary>
    /// One-shot: LogoutComplete invokes it with the result and then clears it.
    /// </summary>
    public NetworkManager.LoadAllFinishedEvent onLogoutComplete;
	#region properties

    public string UserID
    {
        get
        {
            return string.Empty;
        }
    }

    public string UserName
    {
        get;
        private set;
    }

    #endregion

	#region events & delegates

	/// <summary>
	/// Both events are cleared after either outcome, so subscribers must register again for each
	/// login attempt.
	/// </summary>
	public event LoginSuccessEvent loginSuccessEvent;
	public event LoginFailedEvent loginFailedEvent;

    public delegate void LoginSuccessEvent();
    public delegate void LoginFailedEvent(string error);

	#endregion

	#region members

    private Texture2D m_profilePhoto;

	#endregion	
	
	#region methods

	public override void OnAwake()
	{
		base.OnAwake();
        // The plugin is initialised before its application and session calls.
        IgaworksUnityPluginAOS.InitPlugin();

        IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityPluginAOS.Common.startSession();

        AndroidAdMobController.Instance.Init("ADMOB_BANNER_UNIT_ID", "ADMOB_INTERSTITIAL_UNIT_ID");


        // The id read from PlayerPrefsData is written back unchanged before it becomes the
        // Igaworks user id.
        var id = PlayerPrefsData.PushUUID;
        PlayerPrefsData.PushUUID = id;
        InitiaizeIgaworks(id);
    }


    /// <summary>
    /// The first call creates a smart banner that shows itself once loaded; later calls show the
    /// existing one again.
    /// </summary>
    public void ShowBanner()
    {
        if (m_banner == null)
        {
            m_banner = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
            m_banner.ShowOnLoad = true;
        }
        else
        {
            m_banner.Show();
        }
    }

    /// <summary>
    /// Destroys rather than hides, so the next ShowBanner builds a fresh banner.
    /// </summary>
    public void HideBanner()
    {
        if (m_banner != null)
        {
            AndroidAdMobController.Instance.DestroyBanner(m_banner.id);
            m_banner = null;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // A pauseStatus of false means resume, and ActivateFacebook runs on each resume.
        if (pauseStatus == false)
        {
            ActivateFacebook();
        }

        // Ends the session on pause and starts it on resume, but only after InitiaizeIgaworks has
        // run.
        if(m_isInitialized)
        {
            if (pauseStatus)
            {
                IgaworksUnityPluginAOS.Common.endSession();
            }
            else
            {
                IgaworksUnityPluginAOS.Common.startSession();
            }
        }
    }

    private void InitiaizeIgaworks(string userId)
    {
        // The guard lets the user id be set only once per instance.
        if (m_isInitialized)
            return;

        IgaworksUnityPluginAOS.Common.setUserId(userId);

        m_isInitialized = true;
    }

	private void ActivateFacebook()
	{
    }

    
	#region login & logout

	public void Login()
	{
    }

    /// <summary>
    /// Invokes then clears both login events, so each subscriber hears at most one result per login
    /// attempt.
    /// </summary>
    void FirebaseLoginSuccess()
    {
		// event & delegate
        if (loginSuccessEvent != null)
            loginSuccessEvent();

        loginSuccessEvent = null;
        loginFailedEvent = null;
    }

	void FirebaseLoginFailed(string err)
	{
		// event & delegate
		if (loginFailedEvent != null)
			loginFailedEvent(err);

        loginSuccessEvent = null;
        loginFailedEvent = null;
    }

    void FirebaseLoginFailed_Google(string err)
    {
        // For a user-collision error the Google sign-in is logged out with no callback before the
        // failure is reported.
        if (err == "ERR_SIGN_IN_USER_COLLISION")
        {
            // 이메일 충돌 에러, 자동로그인 실패한 걸로 간주하고 로그아웃 
            FirebaseManager.instance.LogoutGoogle(null);
        }
        FirebaseLoginFailed(err);
    }
    void FirebaseLoginFailed_Facebook(string err)
    {
    }

	public void LogoutFacebook()
	{
    }
    /// <summary>
    /// Log Out to Google.
    /// </summary>
    public void LogoutGoogle()
    {
        // Starts the Google logout with a logging callback, but local data is cleared right after
        // without waiting for it.
        if (IsGoogleLoggedIn)
        {
            FirebaseManager.instance.LogoutGoogle(CallbackLogoutGoogle);
        }
        // IsFacebookLoggedIn always returns false, so Logout runs on every call.
        if (!IsFacebookLoggedIn)
        {
            Logout();
        }
    }
    private void Logout()
    {
        // Clears static stage data, session key, Firebase state, sync records, stored files,
        // network prefs and user data, then the friend and request lists, before reporting
        // success.
        MagneticPuzzle.GameManager.nextGameStageData = null;
        MagneticPuzzle.GameManager.gameStageData = null;
        SessionManager.instance.ClearSessionKey();
        FirebaseManager.instance.Logout();
        ServerSyncManager.DeleteAll();
        UserDataManager.DeleteAllFiles();
        PlayerPrefsData.ClearAllNetworkData();
        UserDataManager.instance.ClearAll();
        m_friends.Clear();
        m_requestList.Clear();
        LogoutComplete(true);
    }
    public void LogoutComplete(bool isSuccess)
    {
        if(onLogoutComplete != null)
        {
            onLogoutComplete(isSuccess);
            onLogoutComplete = null;
        }
    }

    #endregion

	#region facebook

	/// <summary>
	/// Since IsFacebookLoggedIn returns false, this equals IsGoogleLoggedIn.
	/// </summary>
	public bool IsLoggedIn
	{
        get
        {
            return IsGoogleLoggedIn || IsFacebookLoggedIn;
        }
	}
	public bool IsGoogleLoggedIn
	{
        get
        {
            return GoogleSignInManager.instance.IsLoggedIn;
        }
	}
    public bool IsFacebookLoggedIn
    {
        get
        {
            return false;
        }
    }


	public void AutoLoginGoogle()
	{
        // Auto and manual Google login share the same callbacks, so both continue into the
        // Firebase login the same way.
        FirebaseManager.instance.AutoLoginGoogle(CallbackLoginGoogleSuccess, CallbackLoginGoogleFailed);
    }
    public void LoginGoogle()
    {
        FirebaseManager.instance.LoginGoogle(CallbackLoginGoogleSuccess, CallbackLoginGoogleFailed);
    }
    public void CallbackLoginGoogleSuccess(string token)
    {
        // These handlers are added on every successful Google callback; FirebaseManager clears both
        // events once it reports the result.
        FirebaseManager.instance.loginSuccessEvent += FirebaseLoginSuccess;
        FirebaseManager.instance.loginFailedEvent += FirebaseLoginFailed_Google;
        FirebaseManager.instance.LoginWithGoogle(token);
    }
    public void CallbackLoginGoogleFailed(string err)
    {
        // A failure before the Firebase step skips the collision check and goes straight to the
        // login events.
        FirebaseLoginFailed(err);
    }

    public void CallbackLogoutGoogle(string err)
    {
        Debug.Log("CallbackLogoutGoogle: " + err);
    }
    
	#endregion

	#region public

	public void LoadMyInfo()
	{
        
	}
	
	public delegate void LoadPhotoEvent(Texture2D texture);
	public delegate void LoadFriendSuccessEvent();
	public delegate void LoadFriendFailedEvent();
	public delegate void SendAppRequestFinishEvent(bool success, string error);
    public delegate void GetAppRequestFinishEvent(bool success, string error);
	public delegate void DeleteAppRequestFinishEvent(bool success, string error);

	public void LoadProfilePhoto(LoadPhotoEvent callback)
	{

	}

	#endregion

	#region events & delegates

	protected event LoadPhotoEvent loadPhotoEvent;

	#endregion

	#endregion

    #region Friend

	public class SocialFriend
	{
		#region properties

		public string UserID
		{
			get
			{ 
				// UserID adds an "fb_" prefix to the raw id that SocialID returns.
				return "fb_" + m_userID;
			}
		}
		public string SocialID
		{
			get
			{ 
				return m_userID;
			}
		}
		public string Name
		{
			get
			{
				return m_name;
			}
		}

		#endregion

		#region members

		protected string m_userID;
		protected string m_name;
		protected Texture2D m_profilePhoto;
		
		#endregion

		#region events & delegates

		#endregion

		#region methods

		public SocialFriend(string userID, string name)
		{
			this.m_userID = userID;
			this.m_name = name;
		}
	
		#region public

		public void LoadProfilePhoto(LoadPhotoEvent callback)
		{
	
		}
	
		#endregion

		#region events & delegates

		private event LoadPhotoEvent loadPhotoEvent;

        #endregion

		#endregion
    }
    private const int FRIEND_LIMIT_ONCE = 25;

    protected Dictionary<string, SocialFriend> m_friends = new Dictionary<string, SocialFriend>();

    public ICollection<SocialFriend> FriendList
    {
        get
        {
            return m_friends.Values;
        }
    }

	/// <summary>
	/// Matches on the prefixed UserID, so callers must pass the "fb_" form; returns the first match
	/// or null.
	/// </summary>
	public SocialFriend GetFriend(string userID)
	{
		foreach(SocialFriend friend in FriendList)
		{
			if (friend.UserID == userID)
				return friend;
		}

		return null;
	}

	/// <summary>
	/// Empties the list before paging from offset 0, so a reload never keeps old entries.
	/// </summary>
	public void LoadFriendList()
	{
		m_friends.Clear();

        LoadFriendList(0);
    }

    private void LoadFriendList(int offset)
    {
        // With Facebook off there are no friends to page through: the load ends here, empty.
        if (loadFriendSuccessEvent != null)
            loadFriendSuccessEvent();
    }

    public void InviteFriends()
    {
	}

	public LoadFriendSuccessEvent loadFriendSuccessEvent = null;
	public LoadFriendFailedEvent loadFriendFailedEvent = null;

    #endregion

    #region APP REQUEST

	public class AppRequest
	{
		#region properties

		public string ID
		{
			get 
			{
				return m_id;
			}
		}
		public string Message
		{
			get 
			{
				return m_message;
			}
		}
		public string Data
		{
			get 
			{
				return m_data;
			}
		}
		public string FromID
		{
			get 
			{
				return m_fromID;
			}
		}
		public string FromName
		{
			get 
			{
				return m_fromName;
			}
		}

		#endregion
		 
		#region members
		protected string m_id;
		protected string m_message;
		protected string m_data;
		protected string m_fromID;
		protected string m_fromName;
		 
		#endregion
		
		#region events & delegates
		
		#endregion
		 
		#region methods
		
		/// <summary>
		/// Reads the top-level id, message and data, and the id and name of the nested from object;
		/// any value that is not a string becomes null through as.
		/// </summary>
		public AppRequest(System.Collections.IDictionary dic)
		{
			m_id = dic["id"] as string;
			m_message = dic["message"] as string;
			m_data = dic["data"] as string;
			IDictionary fromInfo = dic["from"] as IDictionary;
			m_fromID = fromInfo["id"] as string;
			m_fromName = fromInfo["name"] as string;
		}
		
		#endregion
	}

	protected List<AppRequest> m_requestList = new List<AppRequest>();

    public ICollection<AppRequest> RequestList
    {
        get
        {
            // Returns a read-only wrapper, so callers can't alter the list that logout clears.
            return m_requestList.AsReadOnly();
        }
    }
    public int RequestCount
    {
        get
        {
            return m_requestList.Count;
        }
    }

	public SendAppRequestFinishEvent sendAppRequestFinishEvent;
	public GetAppRequestFinishEvent getAppRequestFinishEvent;

	public void SendRequest(string message, List<string> friendList, string data, string title)
	{
	}

	public void LoadAppRequest()
	{
	}

	public DeleteAppRequestFinishEvent deleteAppRequestFinishEvent;

	public void DeleteRequest(string requestID)
	{
	}

	/// <summary>
	/// Linear scan that returns the first request with that ID, or null.
	/// </summary>
	public AppRequest GetAppRequest(string id)
	{
		foreach(AppRequest request in m_requestList)
		{
			if (request.ID == id)
				return request;
		}
		return null;
	}

    #endregion
}
