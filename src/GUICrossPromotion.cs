/*
 * Shows a promotion banner. The static app id and image address are set first, and IsAvailable
 * becomes true once both are non-empty; nothing here sets it back to false. Each activation starts
 * a download that fills m_mainTexture, and MoveToAppstore closes the banner and opens the store
 * page for the app id.
 */
using System.Collections;
using UnityEngine;

public class GUICrossPromotion : MonoBehaviour
{
    static public bool IsAvailable = false;

    static string appId;
    static string imgUrl;

    public UITexture m_mainTexture;

    public void Open(string _appId, string _imgUrl)
    {
        SetAppIdAndImageUrl(_appId, _imgUrl);
        gameObject.SetActive(true);
    }

    static public void SetAppIdAndImageUrl(string _appId, string _imgUrl)
    {
        appId = _appId;
        imgUrl = _imgUrl;

        if (!string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(imgUrl))
        {
            IsAvailable = true;
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    void OnEnable()
    {
        // Runs on every activation, so the image is downloaded again each time the banner opens.
        StartCoroutine(OnDownloadCrossPromotion());
    }

    void Update()
    {
    }

    IEnumerator OnDownloadCrossPromotion()
    {
        Debug.Log("imgUrl : " + imgUrl);
        if (!string.IsNullOrEmpty(imgUrl))
        {
            // .png is appended to the stored image address.
            WWW imgWWW = new WWW(imgUrl + ".png");
            while (!imgWWW.isDone)
                yield return null;

            Debug.Log("error : " + imgWWW.error);
            if (string.IsNullOrEmpty(imgWWW.error))
            {
                // LoadImageIntoTexture replaces the texture's content with the downloaded image
                // and resizes it as needed.
                Texture2D tex = new Texture2D(480, 800);
                imgWWW.LoadImageIntoTexture(tex);

                m_mainTexture.mainTexture = tex;
            }
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);

        // Drops the texture reference so the next open does not show the old image.
        if (m_mainTexture.mainTexture != null)
        {
            m_mainTexture.mainTexture = null;
        }
    }

    /// <summary>
    /// 해당 앱으로 이동 : 모바일 컨버셜 배너
    /// </summary>
    public void MoveToAppstore()
    {
        Debug.Log("MoveToAppstore");
        Close();

        Application.OpenURL("market://details?id=" + appId);
    }
}
