/*
 * Runs the startup screen: it requests the device locale, keeps the screen awake, shows the
 * version, then starts a coroutine that walks through the sign-in steps and finally loads the
 * puzzle scene. The coroutine waits for the terms-of-service window to close, asks for a silent
 * Google sign-in, fetches a cross-promotion list for the country code and hands one entry to
 * GUICrossPromotion. Then, outside the editor, it starts a Google Play connection when none
 * exists. The locale callback and the connection callback arrive on their own schedule, so the
 * country code may still hold its default when the request is built.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Events;
public class GUILogoScene : MonoBehaviour
{
	private MagneticPuzzle.SoundManager m_soundManager;

    public UILabel m_versionLabel;

	public GUITermsOfService m_guiTermsOfService;
	public GUIiCloudWarning m_iCloudWarning;

	/// <summary>
	/// Flag the coroutine waits on before loading the next scene; LoadAllFromServerFinished clears
	/// it.
	/// </summary>
	private bool m_isWaitingiCloudLoading;
    /// <summary>
    /// Country code sent with the cross-promotion request; keeps "empty" until LocaleInfoLoaded
    /// reports a non-empty code, and the coroutine does not wait for that callback.
    /// </summary>
    private string localeString = "empty";
	void Awake()
	{
        // Subscribed before LoadLocaleInfo is called, so a result delivered straight away still
        // reaches the handler.
        AndroidNativeUtility.LocaleInfoLoaded += LocaleInfoLoaded;
        SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.LoadLocaleInfo();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = false;
        
		// The return value is discarded; the call only evaluates the singleton's instance getter
		// before the sign-in steps run.
		XCSingleton<UserDataManager>.instance.GetHashCode();
		m_soundManager = XCSingleton<MagneticPuzzle.SoundManager>.instance;

        m_versionLabel.text = "Ver " + Application.version;
		LoginProcess();
	}
	public void OnAnimationEnd()
	{
		
	}
    
    void LocaleInfoLoaded(AN_Locale locale)
    {
        if (!string.IsNullOrEmpty(locale.CountryCode))
        {
            localeString = locale.CountryCode;
        }
        Debug.Log("localeString : " + localeString);
    }
    
	public void LoginProcess()
	{
		StartCoroutine(OnLoginProcess());
	}

	IEnumerator OnLoginProcess()
	{
		if(m_guiTermsOfService.IsOpen)
		{
			yield return null;
			m_guiTermsOfService.Open();

			while(m_guiTermsOfService.isActiveAndEnabled)
				yield return null;
		}

        // A player who was signed in to Google is signed in again, silently.
        XCSingleton<SocialManager>.instance.AutoLoginGoogle();

        yield return null;

        WWW crossPromotionWWW = new WWW("https://crosspromo.example/ExtNotify/ExtNotify.aspx?os=aos&id=com.example.magneticpuzzle&country=" + WWW.EscapeURL(localeString) + "&screen=col");
        while (!crossPromotionWWW.isDone)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(crossPromotionWWW.error) && !string.IsNullOrEmpty(crossPromotionWWW.text))
        {
            Hashtable crossPromotionJson = JsonManager.ReadJsonString(crossPromotionWWW.text);
            // notilistcnt is parsed with 0 as fallback, so a missing or unparseable count, like a
            // null parse result, skips the list entirely.
            int cnt = crossPromotionJson != null ? ParseUtil.ConvertInt(crossPromotionJson["notilistcnt"], 0) : 0;
            ArrayList _arrayList = (crossPromotionJson != null && cnt > 0) ? crossPromotionJson["notilist"] as ArrayList : null;
            if (_arrayList != null)
            {
                string _crossAppId = string.Empty;
                string _crossAppUrl = string.Empty;
                // Each usable entry overwrites the previous id and url, so only the last Hashtable
                // entry reaches SetAppIdAndImageUrl; non-Hashtable entries are skipped, and if
                // none qualify both values stay empty.
                foreach (object _item in _arrayList)
                {
                    Hashtable _hashTable = _item as Hashtable;
                    if (_hashTable == null)
                        continue;
                    _crossAppId = _hashTable["id"] as string;
                    _crossAppUrl = _hashTable["url"] as string;
                }

                GUICrossPromotion.SetAppIdAndImageUrl(_crossAppId, _crossAppUrl);
            }
        }
		// In the editor or when already connected, no connection is started and the scene loads
		// without waiting on a connection result.
		if(!SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected && !Application.isEditor) 
		{
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
			m_isWaitingiCloudLoading = false;
		}

		while(m_isWaitingiCloudLoading)
			yield return null;

		GUILoadingCtrl.LoadLevel("MagneticPuzzle");
	}

	//Send this event when the connection process is completed.
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) 
	{
		// Unsubscribes first so the handler runs once per subscription; the result is not
		// inspected, and success and failure both release the wait.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		LoadAllFromServerFinished(true);
	}
	//Send this event when the connection state is changed
	void ActionConnectionStageChanged (GPConnectionState connectionState) 
	{
		GooglePlayConnection.ActionConnectionStateChanged -= ActionConnectionStageChanged;
	}

	private void LoadAllFromServerFinished(bool success)
	{
		m_isWaitingiCloudLoading = false;
	}
}
