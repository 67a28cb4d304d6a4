using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;
using GoSocial;
using UnityEngine.SocialPlatforms;
using IgaworksUnityAOS;
 
public class GUIStartScene : MonoBehaviour
{
	private Animator m_animator;
	public GUIiCloudWarning m_iCloudWarning;
	private bool m_startBtnClicked = false;
	public GameObject m_loadingText;
    public UILabel m_faceBookLabel;
	public UILabel m_googleLabel;
	public UILabel m_versionLabel;
    public UILabel m_firstLoadingLabel;
    private bool m_isLoadingFromServer = false;
    public GameObject m_termsOfService;
    public GameObject m_startGameButton;
    public GUICrossPromotion m_guiCrossPromotion;

    public static string CrossPromotionAppId = string.Empty;
    public static string CrossPromotionImgUrl = string.Empty;

    private GUITermsOfService m_guiTermOfService;
    private bool m_isCheckTermOfService = false;

    public static bool IsCrossPromotionAvailable;

    public GameObject m_facebookLogInButton;
    public GameObject m_googleLogInButton;
    public GameObject m_refreshSoundManagerFilesButton;

    MagneticPuzzle.SoundManager m_soundManager;
    public bool m_isPlayingPrologue = true;

	string localeString = "empty";


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
			if (!m_animator.GetCurrentAnimatorStateInfo(0).IsName("Scene_Logo"))
			{
				if (!m_animator.GetCurrentAnimatorStateInfo(0).IsName("Google_Splash"))
				{
					m_animator.Play("Scene_Title");
				}
			}
        }

        if (m_isLoadingFromServer)
        {
            m_loadingText.SetActive(true);
            m_facebookLogInButton.SetActive(false);
			m_googleLogInButton.SetActive(false);
            m_refreshSoundManagerFilesButton.SetActive(false);
            m_startGameButton.SetActive(false);
        }
        else
        {
            m_loadingText.SetActive(false);
            m_facebookLogInButton.SetActive(true);
            m_refreshSoundManagerFilesButton.SetActive(true);
            m_startGameButton.SetActive(true);
        }

		if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn || m_isLoadingFromServer)
        {
            m_faceBookLabel.text = "Facebook Logout";
            m_facebookLogInButton.SetActive(false);
        }
        else
        {
            m_faceBookLabel.text = DataManager.instance.String.Get("ui_social_login_btn");
            m_facebookLogInButton.SetActive(true);
        }

		#if UNITY_ANDROID
		if (XCSingleton<SocialManager>.instance.IsGoogleLoggedIn || m_isLoadingFromServer)
		{
			m_googleLogInButton.SetActive(false);
            }
            else
            {
			m_googleLabel.text = DataManager.instance.String.Get("ui_social_login1_btn");
			m_googleLogInButton.SetActive(true);
		}
		#endif

    }


    public void StartGame()
    {
        if (!m_isCheckTermOfService)
        {
            return;
        }
		StartLoading();
    }
    public void OpenTermsOfService()
    {
        m_guiTermOfService = m_termsOfService.GetComponent<GUITermsOfService>();
        StartCoroutine(OnCheckTermOfService(m_guiTermOfService.IsOpen));
    }

	IEnumerator OnCheckTermOfService(bool isOpen)
	{
        m_isCheckTermOfService = false;

        m_isLoadingFromServer = true;
        if (isOpen)
        {
            yield return null;

            m_guiTermOfService.Open();
            while (m_termsOfService.activeInHierarchy)
            {
                yield return null;
            }
        }
        m_isLoadingFromServer = false;

        m_isCheckTermOfService = true;

        // cross-promotion
        WWW www = new WWW("http://promo.example/ExtNotify/ExtNotify.aspx?os=aos&id=com.example.puzzle&country="+localeString+"&screen=col");
        while (!www.isDone)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error))
        {
            if (!string.IsNullOrEmpty(www.text))
            {
                var crossPromotionJson = JsonManager.ReadJsonString(www.text);
                var notiListCount = ParseUtil.ConvertInt(crossPromotionJson["notilistcnt"], 0);

                if (notiListCount > 0)
                {
                    var notilistArray = crossPromotionJson["notilist"] as System.Collections.ArrayList;

                    var target = string.Empty;
                    var imageURL = string.Empty;

                    foreach (System.Collections.Hashtable item in notilistArray)
                    {
                        target = item["id"] as string;
                        imageURL = item["url"] as string;
                    }

                    IsCrossPromotionAvailable = true;
                    CrossPromotionAppId = target;
                    CrossPromotionImgUrl = imageURL;

                }
            }
        }
    }

    public void FaceBookLogInOut()
    {
        if (!m_isCheckTermOfService)
        {
            return;
        }

		if (!XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
        {
			XCSingleton<NetworkManager>.instance.connectFinishedEvent += ConnectSocialFinished;
            XCSingleton<NetworkManager>.instance.ConnectSocial();

            m_isLoadingFromServer = true;
        }
    }

	public void GoogleLogInOut()
	{
        if (!m_isCheckTermOfService)
        {
            return;
        }

		if (!XCSingleton<SocialManager>.instance.IsGoogleLoggedIn)
        {
			XCSingleton<NetworkManager>.instance.connectFinishedEvent += ConnectSocialFinished;
			XCSingleton<NetworkManager>.instance.ConnectSocialGoogle();

            m_isLoadingFromServer = true;
        }
	}

    public void RefreshSoundManagerFiles()
    {
        Caching.CleanCache();
        XCSingleton<MagneticPuzzle.SoundManager>.instance.DownloadSoundAssets(DownloadingSoundFilesComplete);
        m_isLoadingFromServer = true;
    }

    public void DownloadingSoundFilesComplete()
    {
        m_isLoadingFromServer = false;
        MagneticPuzzle.SoundManager.s_defaultDownloadCompleteDel = null;

        if(m_isPlayingPrologue)
        {
            StartCoroutine(OnRequestPermissions());
            m_isPlayingPrologue = false;
        }
    }

    IEnumerator OnRequestPermissions()
    {
        AndroidPermissionManager.instance.RequestPermissions(AN_Permission.ACCESS_COARSE_LOCATION, AN_Permission.WRITE_EXTERNAL_STORAGE);
        while(AndroidPermissionManager.instance.IsPermissionManagerActive)
        {
            yield return null;
        }
        m_animator.enabled = true;
        m_firstLoadingLabel.enabled = false;
        yield return null;
    }

    void StartLoading()
    {
        if (m_isLoadingFromServer)
        {
            return;
        }

        if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected)
        {
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
            GooglePlayConnection.ActionConnectionStateChanged += ActionConnectionStageChanged;
            SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
        }
        else
        {
            XCSingleton<NetworkManager>.instance.loadAllFinishedEvent += LoadAllFromServerFinished;
            XCSingleton<NetworkManager>.instance.LoadAllFromServer();
        }

        m_animator.enabled = false;
        m_startBtnClicked = true;
        m_isLoadingFromServer = true;
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        if(result.IsSuccess)
        {
            Debug.Log("Connected!");
        }
        else
        {
            Debug.Log("Connection failed with code: " + result.code.ToString());
        }

		XCSingleton<NetworkManager>.instance.loadAllFinishedEvent += LoadAllFromServerFinished;
		XCSingleton<NetworkManager>.instance.LoadAllFromServer();
    }

    void ActionConnectionStageChanged(GPConnectionState connectionState)
    {
        GooglePlayConnection.ActionConnectionStateChanged -= ActionConnectionStageChanged;
    }

	void LocaleInfoLoaded(AN_Locale locale){
		if (!string.IsNullOrEmpty( locale.CountryCode )) {
			localeString = locale.CountryCode;
		}
		Debug.Log ("localeString : " + localeString);
	}


    void Awake()
    {
		AndroidNativeUtility.LocaleInfoLoaded += LocaleInfoLoaded;
		SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.LoadLocaleInfo();


		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		m_versionLabel.text = "Ver " + Application.version;

		Application.runInBackground = false;

        //GA 초기화
        SA.Analytics.Google.Manager.StartTracking();

        AndroidPermissionManager.instance.permissionStartTitle = DataManager.instance.String.Get("ui_permission_title");
        AndroidPermissionManager.instance.permissionStartDesc = DataManager.instance.String.Get("ui_permission_description1");
        AndroidPermissionManager.instance.permissionStartOK = DataManager.instance.String.Get("ui_permission_btn");
        AndroidPermissionManager.instance.permissionFailedTitle = DataManager.instance.String.Get("ui_permission_title");
        AndroidPermissionManager.instance.permissionFailedDesc = DataManager.instance.String.Get("ui_permission_description2");
        AndroidPermissionManager.instance.permissionFailedOK = DataManager.instance.String.Get("ui_permission_btn2");

        m_animator = GetComponent<Animator>();
        m_animator.enabled = false;

        m_firstLoadingLabel.enabled = true;

        // 최초 로딩시 유저 데이터 로드 & 생성
        XCSingleton<UserDataManager>.instance.GetHashCode(); // import data;

        MagneticPuzzle.SoundManager.s_defaultDownloadCompleteDel = DownloadingSoundFilesComplete;
        m_soundManager = XCSingleton<MagneticPuzzle.SoundManager>.instance;

        m_isLoadingFromServer = true;
		m_googleLogInButton.SetActive(false);

        SA.Analytics.Google.Manager.Client.SendScreenHit("StartScene");
    }
    
    void LoadAllFromServerFinished(bool success)
    {
        m_isLoadingFromServer = false;

        GoToLobby();
    }
    
    void GoToLobby()
    {
        GUILoadingCtrl.LoadLevel("LobbyScene");
    }

    void ConnectSocialFinished(bool success, int state, string error)
    {
        m_isLoadingFromServer = false;
    }
}
