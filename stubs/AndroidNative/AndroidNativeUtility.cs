// Stands in for AndroidNativeUtility of the Android plug-in: the phone's locale comes from the setting
// MAGNETICPUZZLE_LOCALE (a culture name such as "ko" or "ko-KR"), else from the machine's culture.
using System;
using System.Globalization;

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static event Action<AN_Locale> LocaleInfoLoaded;

    // a fresh engine (each test) starts with no subscribers, as a fresh process on the phone
    static AndroidNativeUtility()
    {
        UnityEngine.Player.ResetStatics += () => { LocaleInfoLoaded = null; };
    }

    public void LoadLocaleInfo()
    {
        string name = Environment.GetEnvironmentVariable("MAGNETICPUZZLE_LOCALE");
        string country = string.Empty;
        try
        {
            CultureInfo culture = string.IsNullOrEmpty(name) ? CultureInfo.CurrentCulture : CultureInfo.CreateSpecificCulture(name.Replace('_', '-'));
            country = new RegionInfo(culture.Name).TwoLetterISORegionName;
        }
        catch (ArgumentException)
        {
            // a neutral or unknown culture names no country
        }
        AN_Locale locale = new AN_Locale(country);
        AN_Java.Answer(this, () => { if (LocaleInfoLoaded != null) LocaleInfoLoaded(locale); });
    }
}
