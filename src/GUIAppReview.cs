using UnityEngine;

/// <summary>
/// Store review popup. Instance points to the most recently awoken copy.
/// </summary>
public class GUIAppReview : MonoBehaviour 
{
    public static GUIAppReview Instance = null;
    /// <summary>
    ///  유저들에게 보여줄지 여부
    ///  true : 보여줌
    ///  false: 안보여줌 (이미 리뷰를 했음)
    /// </summary>
    public bool IsAvailable = true;
    public GameObject m_appReviewPanel;
    public AdsManager.OnCompletePlayAds onComplete;

	void Awake () 
    {
        Instance = this;
	}

    void Start()
    {
        IsAvailable = !PlayerPrefsData.IsAppReviewComplete;
    }
	
    /// <summary>
    /// 팝업 열기
    /// </summary>
    public void Open()
    {
        m_appReviewPanel.SetActive(true);
        m_appReviewPanel.SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
    }

	void Update () 
    {
      
	}

    /// <summary>
    /// 마켓 리뷰 버튼
    /// </summary>
    public void OnOpen()
    {
        Application.OpenURL("market://details?id=com.velrovo.apmatch");
        PlayerPrefsData.IsAppReviewComplete = true;   // 팝업창 다시는 안뜨게 
        m_appReviewPanel.SetActive(false);

        // The callback is cleared after one call so it cannot fire twice.
        if (onComplete != null)
        {
            onComplete(null);
            onComplete = null;
        }
    }

    /// <summary>
    /// 팝업 닫기
    /// </summary>
    public void OnClose()
    {
		m_appReviewPanel.SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
        // Closing does not mark the review as done.
        PlayerPrefsData.IsAppReviewComplete = false;

        if (onComplete != null)
        {
            onComplete(null);
            onComplete = null;
        }
    }
}
