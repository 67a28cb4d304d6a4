/*
 * Terms-of-service screen that closes itself once every agreement toggle is on and records
 * completion in PlayerPrefsData. IsOpen reports whether it must be shown, which is only for Korean
 * and only before completion. The start scene waits for this object to become inactive. Update
 * also opens or closes a quit panel on Escape; the push-alarm toggle shows an agree or disagree
 * notice stamped with today's date.
 */
using UnityEngine;
using System.Collections.Generic;
using IgaworksUnityAOS;

public class GUITermsOfService : MonoBehaviour
{
	public GameObject m_agreement1;
	public GameObject m_agreement2;

	public GameObject m_pushAlarmAgreement;
	public GameObject m_pushAlarmDisagreement;
    public UILabel[] m_pushAlarmDate;

	public string m_year;
	public string m_month;
	public string m_day;

	private List<UIToggle> m_agreementToggles = new List<UIToggle>();
	private static GUITermsOfService s_instance;
	public GUITermsOfService instance
	{
		get { return s_instance; }
    }

    public GameObject m_gameQuitPanel;

	private bool m_isFinished = false;

	public UIToggle	m_pushAlarmToggle;

    void Awake()
    {
        s_instance = this;

		// Only toggle components on the two agreement objects themselves are collected, not
		// toggles on their children.
		m_agreementToggles.AddRange(m_agreement1.GetComponents<UIToggle>());
		m_agreementToggles.AddRange(m_agreement2.GetComponents<UIToggle>());
    }

    public bool IsOpen { get {
            bool isOpen = !PlayerPrefsData.IsTermsOfServicesComplete;
            if (DataManager.instance.LanguageCode != "ko")
            {
                isOpen = false;
            }
            return isOpen;
        } }

    public void Open()
    {
        m_isFinished = false;
        gameObject.SetActive(true);
		RefreshDate();
	}

	void RefreshDate()
	{
		System.DateTime dateTime = System.DateTime.Now;

		for(int i=0; i < m_pushAlarmDate.Length; ++i)
		{
			if(m_pushAlarmDate[i] == null)
			{
				continue;
			}
			// Each label gets the year, month and day, each followed by its suffix field and a
			// space.
			m_pushAlarmDate[i].text = dateTime.Year + m_year + " " + dateTime.Month + m_month + " " + dateTime.Day + m_day + " ";
		}
	}

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(m_gameQuitPanel.activeSelf)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                m_gameQuitPanel.SendMessage("CloseAnimation");
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                m_gameQuitPanel.SetActive(true);
                m_gameQuitPanel.SendMessage("OpenAnimation");
            }
        }

        // After completion only the Escape handling above runs.
        if(m_isFinished)
        {
            return;
        }

        // Any toggle still off ends the check for this frame, so completion is checked again every
        // frame.
        for(int i=0; i<m_agreementToggles.Count; ++i)
        {
            if(!m_agreementToggles[i].value)
            {
                return;
            }
        }

		m_isFinished = true;
        // Deactivating the object stops this Update and lets the start scene's waiting coroutine
        // go on.
        gameObject.SetActive(false);
        PlayerPrefsData.IsTermsOfServicesComplete = true;
    }

	public void OnYes()
	{
		IgaworksUnityPluginAOS.Common.endSession();
		Application.Quit();
	}

	public void OnNo()
	{
		m_gameQuitPanel.SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
	}

	public void OnMoreGames()
	{
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

	public void OnClose()
	{
		m_pushAlarmAgreement.SetActive(false);
		m_pushAlarmDisagreement.SetActive(false);
	}

	public void OnClickPushAlarm()
	{
		RefreshDate();
		if(m_pushAlarmToggle.value)
		{
			m_pushAlarmAgreement.SetActive(true);
			m_pushAlarmDisagreement.SetActive(false);
		}
		else
		{
			m_pushAlarmDisagreement.SetActive(true);
			m_pushAlarmAgreement.SetActive(false);
		}
	}

}
