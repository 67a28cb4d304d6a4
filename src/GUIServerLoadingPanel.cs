/*
 * A modal that shows a connecting, failed or session-expired state. The static instance is set in
 * Awake and OnInitialize and cleared in OnDestroy. If it is missing, the getter searches under the
 * UIRoot, including inactive objects. A Connecting state with timeout switches itself to Fail
 * after 30 seconds. The OK button runs the subscribed handlers once, clears them and closes the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class GUIServerLoadingPanel : MonoBehaviour, IGUISingleton
{
    public static GUIServerLoadingPanel s_instance;

    public GameObject m_connectingObject;
    public GameObject m_failObject;
    public GameObject m_sessionExpiredObject;

    /// <summary>
    /// Safe method.
    /// </summary>
    public static GUIServerLoadingPanel instance
    {
        get
        {
            if (s_instance == null)
            {
                UIRoot root = GameObject.FindObjectOfType<UIRoot>();
                s_instance = root.GetComponentInChildren<GUIServerLoadingPanel>(true);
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

    public enum ConnectState
    {
        Connecting,
        Fail,
        SessionExpired,
    }

    public void OpenPanel(ConnectState state, bool timeout = true)
    {
        gameObject.SetActive(true);
        // Exactly one state object is shown, matching the given state.
        m_connectingObject.SetActive(state == ConnectState.Connecting);
        m_failObject.SetActive(state == ConnectState.Fail);
        m_sessionExpiredObject.SetActive(state == ConnectState.SessionExpired);

        // Any component on this object may handle the animation message. Without a receiver it is
        // skipped silently.
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);

        if (state == ConnectState.Connecting && timeout)
        {
            StartCoroutine(Timeout());
        }
    }

    IEnumerator Timeout()
    {
        yield return new WaitForSeconds(30f);
        // Reopening as Fail does not start another timeout, because only Connecting does.
        OpenPanel(ConnectState.Fail);
    }

    public void ClosePanel()
    {
        StopCoroutine(Timeout());
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public delegate void OKBtnHandler();
    public event OKBtnHandler okBtnEvent;

    public void OKBtnClicked()
    {
        if (null != okBtnEvent)
        {
            okBtnEvent();
        }
        // Clearing the event means each subscription runs at most once.
        okBtnEvent = null;

        ClosePanel();
    }
}
