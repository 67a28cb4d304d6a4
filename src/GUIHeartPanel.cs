using UnityEngine;
using MagneticPuzzle;

/// <summary>
/// Shown when hearts run short (the top bar's heart button, or starting a stage with none): the
/// hearts left and the time to the next one, and the way to ask friends for hearts.
/// </summary>
public class GUIHeartPanel : MonoBehaviour, IGUISingleton
{
    public UILabel m_heartNumber;
    public UILabel m_heartTimeLabel;

    public static GUIHeartPanel s_instance;
    public static GUIHeartPanel instance
    {
        get
        {
            if (s_instance == null)
            {
                UIRoot uiRoot = FindObjectOfType<UIRoot>();
                s_instance = uiRoot.GetComponentInChildren<GUIHeartPanel>(true);
            }
            return s_instance;
        }
    }

    public void OnInitialize()
    {
        s_instance = this;
    }

    void Awake()
    {
        s_instance = this;
    }

    void OnDestroy()
    {
        s_instance = null;
    }

    public void OpenPanel()
    {
        gameObject.SetActive(true);
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
        Update();
    }

    public void ClosePanel()
    {
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        UserData userData = XCSingleton<UserDataManager>.instance.UserData;
        m_heartNumber.text = userData.Heart.ToString("n0");

        if (userData.IsHeartFull)
        {
            m_heartTimeLabel.text = DataManager.instance.String.Get("ui_heart_full");
        }
        else
        {
            System.TimeSpan time = new System.TimeSpan(userData.HeartUpdateRemainTime);
            m_heartTimeLabel.text = ((int)time.TotalMinutes).ToString("D2") + ":" + time.Seconds.ToString("D2");
        }
    }

    public void RequestHeartBtnClicked()
    {
        ClosePanel();
        XCSingleton<LobbyGUIManager>.instance.OpenSendHeart(GUISendHeart.Type.RequestHeart);
    }
}
