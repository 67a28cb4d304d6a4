/*
 * Shows one NPC booster's unlock state and refill gauge on the stage map. Start reads the player's
 * booster record. When the booster is open it shows the object and sets its icon; otherwise it
 * deactivates the whole object, so Update no longer runs. Update then refreshes the slider every
 * frame from the record's count and remaining time, and a click opens the booster panel.
 */
using UnityEngine;
using System;

public class GUIStageMapNpcBoosterCtrl : MonoBehaviour {

	public string m_boosterName;

	public GameObject m_lockObject;
	public GameObject m_boosterObject;
	public UITexture m_boosterTexture;
	public UISlider m_timeSlider;

	private BoosterData m_boosterData;
	/// <summary>
	/// Looked up by m_boosterName on first use and cached once the lookup returns non-null.
	/// </summary>
	private BoosterData BoosterData
	{
		get {
			if (m_boosterData == null )
			{
				m_boosterData = DataManager.instance.Booster.GetBoosterData(m_boosterName);
			}
			return m_boosterData;
		}
	}
	private BoosterInfo m_boosterInfo;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {

		m_boosterInfo = XCSingleton<UserDataManager>.instance.Booster.GetBoosterInfo(m_boosterName);

		bool isOpen = XCSingleton<UserDataManager>.instance.Booster.IsBoosterOpen(BoosterData);
		if (isOpen)
		{
			gameObject.SetActive(true);
			SetInfo();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateTimer();
	}

	void SetInfo()
	{
		if (m_boosterInfo != null)
		{
			m_boosterObject.SetActive(true);
			m_lockObject.SetActive(false);

			if (m_boosterTexture != null)
			{
				m_boosterTexture.mainTexture = XCSingleton<MagneticPuzzle.ResourceManager>.instance.GetBoosterIconTexture(BoosterData.IconName, true);
			}
		}
		else
		{
			m_boosterObject.SetActive(false);
			m_lockObject.SetActive(true);

			m_timeSlider.value = 0.0f;
		}
	}

	void UpdateTimer()
	{
		if (m_boosterInfo != null && m_boosterData != null)
		{
			// A count at or above Max shows a full white gauge.
			if (m_boosterInfo.Count >= m_boosterData.Max)
			{
				m_timeSlider.value = 1;
				m_timeSlider.foregroundWidget.color = Color.white;
			}
			else
			{
				long remainTime = m_boosterInfo.RemainBoosterTime;
				if (remainTime > 0)
				{
					// PriceParam seconds are turned into ticks so they can be compared with the
					// remaining time. For example, 600 seconds is 6,000,000,000 ticks, and a
					// remaining 3,000,000,000 gives a slider value of 0.5.
					long boosterTimeInTick = new DateTime(0).AddSeconds(BoosterData.PriceParam).Ticks;
					m_timeSlider.value = 1.0f - ((float)remainTime / (float)boosterTimeInTick);
					m_timeSlider.foregroundWidget.color = new Color(0.933333337306976f, 1f, 0.7019608020782471f);
				}
				else
				{
					m_timeSlider.value = 1;
					m_timeSlider.foregroundWidget.color = Color.white;
				}
			}
		}
		else
		{
			// With no player record the gauge stays empty.
			m_timeSlider.value = 0.0f;
		}
	}
	
	public void BtnClicked()
	{
		XCSingleton<LobbyGUIManager>.instance.OpenNPCBoosterPanel(BoosterData);
	}
}
