/*
 * Shows a Facebook or Google connection attempt in a connecting, success or fail state.
 * SetSocialState must be called before OpenPanel to choose which set of objects and which error
 * label to use. OpenPanel hides all six state objects, then shows one from the chosen set. The
 * back button closes the panel only once the attempt has finished. Closing discards OK handlers
 * without running them, while the OK button runs them first.
 */
using UnityEngine;

public class GUISocialConnectPanel : MonoBehaviour
{

    #region SINGLE_TON

    public static GUISocialConnectPanel s_instance;

    /// <summary>
    /// Safe method.
    /// </summary>
    public static GUISocialConnectPanel instance
    {
        get
        {
            if (s_instance == null)
            {
                UIRoot root = GameObject.FindObjectOfType<UIRoot>();
                s_instance = root.GetComponentInChildren<GUISocialConnectPanel>(true);
            }
            return s_instance;
        }
    }

    #endregion


    /// <summary>
    /// These point at the chosen service's objects and are assigned in OpenPanel.
    /// </summary>
    GameObject m_connectingObject;
    GameObject m_successObject;
    GameObject m_failObject;

    public GameObject m_connectingFacebook;
    public GameObject m_successFacebook;
    public GameObject m_failFacebook;

    public GameObject m_connectingGoogle;
    public GameObject m_successGoogle;
    public GameObject m_failGoogle;

    public ConnectState m_connectState;

    public UILabel m_facebookErrorLabel;
    public UILabel m_googleErrorLabel;

    public enum ConnectState
    {
        Connecting,
        Success,
        Fail,
    }

    public delegate void OKBtnHandler();

    public event OKBtnHandler okBtnEvent;

    public enum SocialState
    {
        Facebook,
        Google,
    }

    private SocialState m_socialState;
    public void SetSocialState(SocialState socialState)
    {
        m_socialState = socialState;
    }

    void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// subString goes to the chosen service's error label. The empty default clears any earlier
    /// text.
    /// </summary>
    public void OpenPanel(ConnectState state, string subString = "")
    {
        m_connectState = state;
        gameObject.SetActive(true);
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);

        m_connectingFacebook.SetActive(false);
        m_successFacebook.SetActive(false);
        m_failFacebook.SetActive(false);

        m_connectingGoogle.SetActive(false);
        m_successGoogle.SetActive(false);
        m_failGoogle.SetActive(false);

        if (m_socialState == SocialState.Facebook)
        {
            m_connectingObject = m_connectingFacebook;
            m_successObject = m_successFacebook;
            m_failObject = m_failFacebook;
            m_facebookErrorLabel.text = subString;
        }
        else if (m_socialState == SocialState.Google)
        {
            m_connectingObject = m_connectingGoogle;
            m_successObject = m_successGoogle;
            m_failObject = m_failGoogle;
            m_googleErrorLabel.text = subString;
        }

        // Only one object is shown. For example, Google with Fail shows only m_failGoogle.
        m_connectingObject.SetActive(state == ConnectState.Connecting);
        m_successObject.SetActive(state == ConnectState.Success);
        m_failObject.SetActive(state == ConnectState.Fail);
    }

    public void BackButtonClosePanel()
    {
        // The back button is ignored while still Connecting.
        if (m_connectState == ConnectState.Fail || m_connectState == ConnectState.Success) {
            ClosePanel();
        }
    }
    public void ClosePanel()
    {
        okBtnEvent = null;
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public void OKBtnClicked()
    {
        if (null != okBtnEvent)
        {
            okBtnEvent();
        }
        okBtnEvent = null;

        ClosePanel();
    }
}
