using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settings and flags the game keeps in PlayerPrefs, one key each. Times are kept as tick
/// counts in strings, as PlayerPrefs holds no 64-bit numbers; flags as 0/1.
/// </summary>
public static class PlayerPrefsData
{
    private const string DEVICE_LANGUAGE_KEY                = "device_language";
    private const string VELROVO_UUID_KEY                   = "velrovo_uuid";
    private const string PUSH_UUID_KEY                      = "push_uuid";
    private const string SAVE_DATA_FIREBASE_ACCOUNT_ID_KEY  = "save_data_firebase_account_id";
    private const string IS_GOOGLE_LOGGED_IN_KEY            = "is_google_logged_in";
    private const string IS_APP_REVIEW_COMPLETE_KEY         = "is_app_review_complete";
    private const string IS_TERMS_OF_SERVICES_COMPLETE_KEY  = "is_terms_of_services_complete";
    private const string IOS_FACEBOOK_ENABLED_KEY           = "ios_facebook_enabled";
    private const string IS_BGM_ON_KEY                      = "is_bgm_on";
    private const string IS_VFX_ON_KEY                      = "is_vfx_on";
    private const string IS_CONNECTED_TO_FIREBASE_KEY       = "is_connected_to_firebase";
    private const string TREASURE_OPEN_AD_TIME_KEY          = "treasure_open_ad_time";
    private const string SEND_HEART_WINDOW_TIME_KEY         = "send_heart_window_time";
    private const string INVITE_FRIENDS_WINDOW_TIME_KEY     = "invite_friends_window_time";
    private const string PACKAGE_NEWS_WINDOW_TIME_KEY       = "package_news_window_time";
    // Names of the character cards not yet seen, separated by commas.
    private const string NEW_CHARACTER_CARDS_KEY            = "new_character_cards";

    /// <summary>
    /// Empty until a language has been chosen, so DataManager detects it on the first start.
    /// </summary>
    public static string DeviceLanguage
    {
        get { return PlayerPrefs.GetString(DEVICE_LANGUAGE_KEY, string.Empty); }
        set { PlayerPrefs.SetString(DEVICE_LANGUAGE_KEY, value); }
    }

    /// <summary>
    /// This device's user id, made on first use and kept from then on.
    /// </summary>
    public static string VelrovoUUID
    {
        get { return GetOrCreateUUID(VELROVO_UUID_KEY); }
        set { PlayerPrefs.SetString(VELROVO_UUID_KEY, value); }
    }

    /// <summary>
    /// The id push notifications and analytics know this device by, made on first use.
    /// </summary>
    public static string PushUUID
    {
        get { return GetOrCreateUUID(PUSH_UUID_KEY); }
        set { PlayerPrefs.SetString(PUSH_UUID_KEY, value); }
    }

    /// <summary>
    /// The Firebase account the local save files belong to; empty when they belong to none.
    /// </summary>
    public static string SaveDataFirebaseAccountID
    {
        get { return PlayerPrefs.GetString(SAVE_DATA_FIREBASE_ACCOUNT_ID_KEY, string.Empty); }
        set { PlayerPrefs.SetString(SAVE_DATA_FIREBASE_ACCOUNT_ID_KEY, value); }
    }

    public static bool IsGoogleLoggedIn
    {
        get { return GetBool(IS_GOOGLE_LOGGED_IN_KEY, false); }
        set { SetBool(IS_GOOGLE_LOGGED_IN_KEY, value); }
    }

    public static bool IsAppReviewComplete
    {
        get { return GetBool(IS_APP_REVIEW_COMPLETE_KEY, false); }
        set { SetBool(IS_APP_REVIEW_COMPLETE_KEY, value); }
    }

    public static bool IsTermsOfServicesComplete
    {
        get { return GetBool(IS_TERMS_OF_SERVICES_COMPLETE_KEY, false); }
        set { SetBool(IS_TERMS_OF_SERVICES_COMPLETE_KEY, value); }
    }

    /// <summary>
    /// Only an iOS build sets this; elsewhere it stays off.
    /// </summary>
    public static bool IOSFacebookEnabled
    {
        get { return GetBool(IOS_FACEBOOK_ENABLED_KEY, false); }
    }

    /// <summary>
    /// Music and effects are on until the player turns them off.
    /// </summary>
    public static bool IsBGMOn
    {
        get { return GetBool(IS_BGM_ON_KEY, true); }
        set { SetBool(IS_BGM_ON_KEY, value); }
    }

    public static bool IsVFXOn
    {
        get { return GetBool(IS_VFX_ON_KEY, true); }
        set { SetBool(IS_VFX_ON_KEY, value); }
    }

    public static bool IsConnectedToFirebase
    {
        get { return GetBool(IS_CONNECTED_TO_FIREBASE_KEY, false); }
        set { SetBool(IS_CONNECTED_TO_FIREBASE_KEY, value); }
    }

    /// <summary>
    /// Ticks of the last treasure box opened for an ad; 0 when none was.
    /// </summary>
    public static long TreasureOpenAdTime
    {
        get { return GetLong(TREASURE_OPEN_AD_TIME_KEY); }
        set { SetLong(TREASURE_OPEN_AD_TIME_KEY, value); }
    }

    /// <summary>
    /// The window times are DateTime.MinValue until the window first shows.
    /// </summary>
    public static DateTime SendHeartWindowTime
    {
        get { return new DateTime(GetLong(SEND_HEART_WINDOW_TIME_KEY)); }
        set { SetLong(SEND_HEART_WINDOW_TIME_KEY, value.Ticks); }
    }

    public static DateTime InviteFriendsWindowTime
    {
        get { return new DateTime(GetLong(INVITE_FRIENDS_WINDOW_TIME_KEY)); }
        set { SetLong(INVITE_FRIENDS_WINDOW_TIME_KEY, value.Ticks); }
    }

    public static DateTime PackageNewsWindowTime
    {
        get { return new DateTime(GetLong(PACKAGE_NEWS_WINDOW_TIME_KEY)); }
        set { SetLong(PACKAGE_NEWS_WINDOW_TIME_KEY, value.Ticks); }
    }

    public static bool IsExistNewCharacterCard()
    {
        return GetNewCharacterCards().Count > 0;
    }

    public static bool GetCharacterCardNewInfo(string characterName)
    {
        return GetNewCharacterCards().Contains(characterName);
    }

    public static void SetCharacterCardNewInfo(string characterName, bool isNew)
    {
        List<string> names = GetNewCharacterCards();
        names.Remove(characterName);
        if (isNew)
        {
            names.Add(characterName);
        }
        PlayerPrefs.SetString(NEW_CHARACTER_CARDS_KEY, string.Join(",", names.ToArray()));
    }

    public static void SaveCharacterCardNewInfo()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Forgets the sign-in and the account the save belongs to (log out); the device ids, settings
    /// and flags stay.
    /// </summary>
    public static void ClearAllNetworkData()
    {
        PlayerPrefs.DeleteKey(IS_GOOGLE_LOGGED_IN_KEY);
        PlayerPrefs.DeleteKey(IS_CONNECTED_TO_FIREBASE_KEY);
        PlayerPrefs.DeleteKey(SAVE_DATA_FIREBASE_ACCOUNT_ID_KEY);
        PlayerPrefs.Save();
    }

    private static List<string> GetNewCharacterCards()
    {
        string names = PlayerPrefs.GetString(NEW_CHARACTER_CARDS_KEY, string.Empty);
        return new List<string>(names.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
    }

    private static string GetOrCreateUUID(string key)
    {
        string id = PlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString();
            PlayerPrefs.SetString(key, id);
        }
        return id;
    }

    private static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    private static long GetLong(string key)
    {
        long value;
        long.TryParse(PlayerPrefs.GetString(key, "0"), out value);
        return value;
    }

    private static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }
}
