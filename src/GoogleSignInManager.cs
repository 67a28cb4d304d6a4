/*
 * Wraps a Google sign-in flow that runs through an Android Java object, keeping one persistent
 * instance and a logged-in flag mirrored into PlayerPrefsData. Login and AutoLogin either fail at
 * once based on the cached flag, or call into the Java object and receive the answer through the
 * public Callback methods. Those callbacks update the flag, fire the matching event and then drop
 * every subscriber, so callers must subscribe again before each request.
 */
using UnityEngine;

public class GoogleSignInManager : MonoBehaviour
{
    public delegate void GoogleSignInResultSuccess(string token);
    public delegate void GoogleSignInResultFailed(string err);
    public delegate void GoogleSignoutResult(string result);

    private static GoogleSignInManager s_instance = null;

    /// <summary>
    /// Error code that CallbackLoginFailed passes on without clearing IsLoggedIn.
    /// </summary>
    public const string NETWORK_ERROR = "7";

    public const string ALREADY_LOGIN = "9991";
    public const string NOT_FOUND_USER_INFO = "9992";

    /// <summary>
    /// Created on first access by building a new GameObject and adding this component, whose Awake
    /// then marks it DontDestroyOnLoad.
    /// </summary>
    public static GoogleSignInManager instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("GoogleSignInManager");

                s_instance = go.AddComponent(typeof(GoogleSignInManager)) as GoogleSignInManager;
            }
            return s_instance;
        }
    }

    public bool IsLoggedIn
    {
        get;
        private set;
    }

    public string AccessToken = string.Empty;

    void Awake()
    {
        this.IsLoggedIn = LoadIsGoogleLoggedIn();

        DontDestroyOnLoad(gameObject);
    }

    private void SaveIsGoogleLoggedIn()
    {
        PlayerPrefsData.IsGoogleLoggedIn = this.IsLoggedIn;
    }

    private bool LoadIsGoogleLoggedIn()
    {
        return PlayerPrefsData.IsGoogleLoggedIn;
    }

    public event GoogleSignInResultSuccess googleSignInResultSuccess;

    public event GoogleSignInResultFailed googleSignInResultFailed;

    void Start()
    {
    }

    /// <summary>
    /// Silent sign-in is tried only when the saved flag says the user was signed in. Otherwise the
    /// failure callback runs synchronously with NOT_FOUND_USER_INFO.
    /// </summary>
    public void AutoLogin(AndroidJavaObject firebaseUnityAuth, string defaultWebClientId)
    {
        if (!IsLoggedIn)
        {
            CallbackLoginFailed(NOT_FOUND_USER_INFO);
        }
        else
        {
            // The GameObject name and the names of the two public single-string callbacks below
            // are passed to the Java method along with the client id.
            firebaseUnityAuth.Call("silentLoginGoogle", new object[] { defaultWebClientId, gameObject.name, "CallbackLoginSuccess", "CallbackLoginFailed"});
        }
    }

    public void CallbackLoginSuccess(string token)
    {
        AccessToken = token;
        IsLoggedIn = true; SaveIsGoogleLoggedIn();

        if (googleSignInResultSuccess != null)
        {
            googleSignInResultSuccess(token);
        }
        // Both events are cleared after a result, so a handler fires at most once per request.
        googleSignInResultSuccess = null;
        googleSignInResultFailed = null;
    }

    public void CallbackLoginFailed(string err)
    {
        // A null or empty code, or the network error "7", leaves IsLoggedIn as it was, and any
        // other code clears it. Unlike the success and logout callbacks, this one does not call
        // SaveIsGoogleLoggedIn.
        if (string.IsNullOrEmpty(err) == false && err != NETWORK_ERROR)
        {
            IsLoggedIn = false;
        }

        if (googleSignInResultFailed != null)
        {
            googleSignInResultFailed(err);
        }
        googleSignInResultFailed = null;
        googleSignInResultSuccess = null;
    }

    public void Login(AndroidJavaObject firebaseUnityAuth, string defaultWebClientId)
    {
        if (IsLoggedIn)
        {
            CallbackLoginFailed(ALREADY_LOGIN);
        }
        else
        {
            firebaseUnityAuth.Call("loginGoogle", new object[] { defaultWebClientId, gameObject.name, "CallbackLoginSuccess", "CallbackLoginFailed" });
        }
    }

    public event GoogleSignoutResult googleSignOutResult;

    public void Logout(AndroidJavaObject firebaseUnityAuth)
    {
        if (IsLoggedIn == false)
        {
            CallbackLogout("Please Login before logout!");
        }
        else
        {
            CallbackLogout("Logout success");
        }
    }

    public void CallbackLogout(string result)
    {
        // Both Logout branches reach here, so the flag is cleared and saved whichever message is
        // sent.
        IsLoggedIn = false;

        SaveIsGoogleLoggedIn();

        if (googleSignOutResult != null)
        {
            googleSignOutResult(result);
        }
        googleSignOutResult = null;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
