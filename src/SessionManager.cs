using UnityEngine;

/// <summary>
/// The session with the game's server (FirebaseManager): its key and expiry, and the account name.
/// All are kept in PlayerPrefs, so a restarted game goes on with the session it had.
/// </summary>
public class SessionManager : XCSingleton<SessionManager>
{
    private const string SESSION_KEY = "SessionKey";
    private const string CACHED_SESSION_KEY = "CachedSessionKey";
    private const string EXPIRE_TIME = "SessionExpireTime";
    private const string ACCOUNT_NAME = "AccountName";

    // true while a session key is held (set by the server, or kept from the last run)
    public static bool isInitialized = false;

    private string m_sessionKey = string.Empty;
    private string m_cachedSessionKey = string.Empty;
    private long m_expireTime = 0;
    private string m_accountName = string.Empty;

    public string SessionKey
    {
        get { return m_sessionKey; }
    }

    // the key held before the last ClearSessionKey
    public string CachedSessionKey
    {
        get { return m_cachedSessionKey; }
    }

    // ticks
    public long ExpireTime
    {
        get { return m_expireTime; }
    }

    public string AccountName
    {
        get { return m_accountName; }
    }

    public override void OnAwake()
    {
        m_sessionKey = PlayerPrefs.GetString(SESSION_KEY, string.Empty);
        m_cachedSessionKey = PlayerPrefs.GetString(CACHED_SESSION_KEY, string.Empty);
        long.TryParse(PlayerPrefs.GetString(EXPIRE_TIME, "0"), out m_expireTime);
        m_accountName = PlayerPrefs.GetString(ACCOUNT_NAME, string.Empty);

        isInitialized = !string.IsNullOrEmpty(m_sessionKey);
    }

    public void SetSession(string key, long expireTicks)
    {
        m_sessionKey = key;
        m_expireTime = expireTicks;
        isInitialized = true;
        Save();
    }

    public void ClearSessionKey()
    {
        if (!string.IsNullOrEmpty(m_sessionKey))
            m_cachedSessionKey = m_sessionKey;

        m_sessionKey = string.Empty;
        m_expireTime = 0;
        isInitialized = false;
        Save();
    }

    public void SetAccountName(string accountName)
    {
        m_accountName = accountName;
        Save();
    }

    private void Save()
    {
        PlayerPrefs.SetString(SESSION_KEY, m_sessionKey);
        PlayerPrefs.SetString(CACHED_SESSION_KEY, m_cachedSessionKey);
        PlayerPrefs.SetString(EXPIRE_TIME, m_expireTime.ToString());
        PlayerPrefs.SetString(ACCOUNT_NAME, m_accountName);
        PlayerPrefs.Save();
    }
}
