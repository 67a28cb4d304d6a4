// Stands in for AndroidAdMobController of the Android plug-in: no ad loads (as offline), so each interstitial request
// answers OnInterstitialFailedLoading a frame later and banners stay empty.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    public event Action OnInterstitialLoaded;
    public event Action OnInterstitialFailedLoading;
    public event Action OnInterstitialClosed;

    private List<GoogleMobileAdBanner> m_banners = new List<GoogleMobileAdBanner>();

    public void Init(string banners_unit_id, string interstisial_unit_id)
    {
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        GoogleMobileAdBanner banner = new AN_AdBanner(SA.Common.Util.IdFactory.NextId);
        m_banners.Add(banner);
        return banner;
    }

    public void DestroyBanner(int id)
    {
        m_banners.RemoveAll(b => b.id == id);
    }

    public void LoadInterstitialAd()
    {
        AN_Java.Answer(this, () => { if (OnInterstitialFailedLoading != null) OnInterstitialFailedLoading(); });
    }

    public void ShowInterstitialAd()
    {
    }
}
