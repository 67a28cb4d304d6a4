/*
 * Plays video ads and full-screen (interstitial) ads and reports each outcome once through
 * onCompletePlayAds. OnAwake subscribes to the interstitial controller's loaded, load-failed and
 * closed events and starts the first interstitial load, and m_isFullscreenAdLoaded tracks whether
 * one is ready. Every reporting path invokes the callback and then sets it to null, so a caller
 * must assign it again before each play request. After any interstitial outcome the ready flag is
 * cleared and a new load begins at once.
 */
using UnityEngine;
using SA.Common.Models;

public class AdsManager : XCSingletonSeamless<AdsManager>
{
    public delegate void OnCompletePlayAds(PlayAdsResult result);
    /// <summary>
    /// One-shot listener: it is cleared right after it fires, so a result reaches only the handler
    /// assigned before the play call.
    /// </summary>
    public OnCompletePlayAds onCompletePlayAds;

    private bool m_isFullscreenAdLoaded;

    /// <summary>
    /// Outcome sent to the listener: load failures give (false, true), a reported show failure
    /// gives (false, false) and a closed interstitial gives (true, false); video results copy the
    /// provider's success flag.
    /// </summary>
    public class PlayAdsResult
    {
        public bool IsSuccess;
        public bool IsLoadError;

        public SA.Advertisement.Result ProviderResult;

        public PlayAdsResult(bool success, bool loadError, SA.Advertisement.Result result)
        {
            IsSuccess = success;
            IsLoadError = loadError;

            ProviderResult = result;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();

        // 전면광고 (Android)
        AndroidAdMobController.Instance.OnInterstitialLoaded += OnLoadedFullScreen;
        AndroidAdMobController.Instance.OnInterstitialFailedLoading += OnFailedLoadFullScreen;
        AndroidAdMobController.Instance.OnInterstitialClosed += OnCompleteFullScreen;

        // 전면광고
        AndroidAdMobController.Instance.LoadInterstitialAd();
    }

    public void PlayAdVideo()
    {
        // 동영상광고
        if (SA.Advertisement.VideoAd.IsReady)
        {
            ShowVideo();
        }
        else
        {
            LoadVideo();
        }
    }


    /// <summary>
    /// Without a loaded interstitial this reports a load error at once and starts a fresh load
    /// instead of waiting for one.
    /// </summary>
    public void PlayAdFullScreen()
    {
        // 전면광고 
        if (m_isFullscreenAdLoaded)
        {
            AndroidAdMobController.Instance.ShowInterstitialAd();
        }
        else
        {
            OnFailedLoadFullScreen();
        }

    }

    private void OnLoadedFullScreen()
    {
       m_isFullscreenAdLoaded = true;
    }

    private void OnFailedLoadFullScreen()
    {
        if (onCompletePlayAds != null)
        {
            onCompletePlayAds(new PlayAdsResult(false, true, new SA.Advertisement.Result(SA.Advertisement.AdNetwork.Admob)));
            onCompletePlayAds = null;
        }

        m_isFullscreenAdLoaded = false;
        AndroidAdMobController.Instance.LoadInterstitialAd();
    }

    private void OnFailedShowFullScreen()
    {
        if (onCompletePlayAds != null)
        {
            onCompletePlayAds(new PlayAdsResult(false, false, new SA.Advertisement.Result(SA.Advertisement.AdNetwork.Admob)));
            onCompletePlayAds = null;
        }

        m_isFullscreenAdLoaded = false;
        AndroidAdMobController.Instance.LoadInterstitialAd();
    }

    private void OnCompleteFullScreen()
    {
        if (onCompletePlayAds != null)
        {
            onCompletePlayAds(new PlayAdsResult(true, false, new SA.Advertisement.Result(SA.Advertisement.AdNetwork.Admob)));
            onCompletePlayAds = null;
        }

        m_isFullscreenAdLoaded = false;
        AndroidAdMobController.Instance.LoadInterstitialAd();
    }


    void LoadVideo()
    {
        // On load success the video is shown and ShowVideo does the reporting; only failure
        // reports here, always as a load error.
        SA.Advertisement.VideoAd.Load(result =>
        {
            if (result.IsSucceeded)
            {
                ShowVideo();
            }
            else
            {
                if( onCompletePlayAds != null)
                {
                    onCompletePlayAds(new PlayAdsResult(result.IsSucceeded, true, result ));
                    onCompletePlayAds = null;
                }
            }
        });
    }


    private void ShowVideo()
    {
        // Game audio is muted during the video and set to full volume in the show callback,
        // whatever level it had before.
        AudioListener.volume = 0;
        SA.Advertisement.VideoAd.Show(result =>
        {
            AudioListener.volume = 1;
            if (onCompletePlayAds != null)
            {
                onCompletePlayAds(new PlayAdsResult(result.IsSucceeded, false, result));
                onCompletePlayAds = null;
            }
        });
    }
}
