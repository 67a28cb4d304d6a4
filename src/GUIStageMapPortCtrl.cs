/*
 * Controls a port on the stage map that leads to another theme. The player's port record decides
 * the state: with no record, or a record not yet passed, the port stays locked, and Update shows a
 * countdown until RemainOpenTime reaches zero. Clicking a locked port with time left opens the
 * port panel. With no time left, the click records the opening locally, plays the unlock animation
 * and sends the open request. Clicking a passed port goes straight to the linked theme.
 * IsPlayingAnimation lets callers wait for the start and arrival animations.
 */
using UnityEngine;
using System.Collections;
using System;

public class GUIStageMapPortCtrl : MonoBehaviour {

	public string m_portName;

	public GameObject m_timeObject;
	public UISlider m_timeSlider;
	public UILabel m_timeLabel;

	public Animator m_animator;

	private PortData m_portData;
	public PortData PortData
	{
		get {
			if (m_portData == null )
			{
				m_portData = DataManager.instance.Port.GetPortData(m_portName);
			}
			return m_portData;
		}
	}

	private PortInfo m_portInfo;

	public bool m_isNext = false;
	public bool IsPlayingAnimation { get; private set; }

	/// <summary>
	/// The timer object stays hidden until Update finds a locked record.
	/// </summary>
	void Awake()
	{
		IsPlayingAnimation = false;
		m_timeObject.SetActive(false);
		m_animator.enabled = true;
	}

	public void InitPort()
	{
		// Once found, the record is cached. InitPort and Update both retry the lookup while it is
		// still null.
		if (m_portInfo == null)
		{
			m_portInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetPortInfo(m_portName);
		}

		if (m_portInfo == null)
		{
			m_animator.Play("Port_Lock");
			return;
		}

		if (m_portInfo.Passed)
		{
			m_animator.Play("Port_Open");
		}
		else
		{
			m_animator.Play("Port_Lock");
		}
	}

	void Update()
	{
		if (m_portInfo == null)
		{
			m_portInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetPortInfo(m_portName);
		}

		if (m_portInfo == null)
		{
			return;
		}

		UpdateTimer();
	}

	void UpdateTimer()
	{
		if (m_portInfo.Passed == false)
		{
			if (m_timeObject.activeSelf == false)
			{
				m_timeObject.SetActive(true);
			}

			long remainTime = m_portInfo.RemainOpenTime;
			if (remainTime > 0)
			{
				TimeSpan ts = new TimeSpan(remainTime);
				// Hours are not wrapped at 24. For example, 26 hours 5 minutes 3 seconds shows as
				// "26:05:03".
				m_timeLabel.text = ((int)ts.TotalHours).ToString() + ":" + ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");

				// OpenMinutes is converted to ticks for the fill ratio. For example, 60 minutes is
				// 36,000,000,000 ticks, and 9,000,000,000 remaining gives 0.75.
				long portTimeInTick = new DateTime(0).AddMinutes(PortData.OpenMinutes).Ticks;
				m_timeSlider.value = 1.0f - ((float)remainTime / (float)(portTimeInTick));
			}
		}
		else
		{
			// Once the port is passed, the timer is hidden only while a start or arrival animation
			// is playing.
			if (IsPlayingAnimation == true && m_timeObject.activeSelf)
			{
				m_timeObject.SetActive(false);
			}

		}
	}

	public void BtnClicked()
	{
		if (m_portInfo == null)
		{
			return;
		}

		if (m_portInfo.Passed == false)
		{
			if (m_portInfo.RemainOpenTime > 0)
			{
				XCSingleton<LobbyGUIManager>.instance.OpenPortPanel(PortData, this);
			}
			else
			{
				// 포트 여는 패킷 여기에 보내야 합니다.
				c2s.PortOpen.PortOpenInfo info = new c2s.PortOpen.PortOpenInfo();
				info.port_id = PortData.ID;
				info.price_type = 2;
				info.price_param = 0;
				// OnPortOpen is applied locally before the request goes out, so the port counts as
				// opened before the server replies.
				info.open_time = XCSingleton<TimeManager>.instance.CurUnixTime;
				XCSingleton<UserDataManager>.instance.OnPortOpen(info);

				StartPortAnimation(true);

				// The request is built inside the callback so it uses the session key as it stands
				// after the refresh. If the refresh fails, the same request is handed to
				// PacketErrorOccured instead of being sent.
				XCSingleton<NetworkManager>.instance.CheckAndRefreshSession( (bool success) => {
					
					c2s.PortOpen req = new c2s.PortOpen();
					req.session_key = XCSingleton<SessionManager>.instance.SessionKey;
					req.infos.Add(info);

					if (success == true)
					{
						XCSingleton<NetworkManager>.instance.SendPacket(req);
					}
					else
					{
						XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(req);
					}
				});

				string achievementId = "ACHIEVEMENT_ID_PLACEHOLDER";
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achievementId);
			}
		}
		else
		{
			StartPortAnimation();
		}
	}

	public void StartPortAnimation(bool playUnlockAnim = false)
	{
		StartCoroutine(OnStartPortAnimation( playUnlockAnim ));
	}
	
	/// <summary>
	/// When playUnlockAnim is set, the map change waits until the animator is actually in the
	/// Port_Open state.
	/// </summary>
	IEnumerator OnStartPortAnimation(bool playUnlockAnim)
	{
		if (playUnlockAnim)
		{
			m_animator.SetTrigger("on_port_open");

			while(m_animator.GetCurrentAnimatorStateInfo(0).IsName("Port_Open") == false)
			{
				yield return null;
			}
		}

		// The destination comes from the theme of PortData.StartConditionStage. m_isNext picks
		// that theme's NextThemeName; otherwise it uses the theme's own InternalName.
		GameStageData stageData = DataManager.instance.GameStage.GetStageData(PortData.StartConditionStage);
		
		if (m_isNext)
		{
			GameThemeData gameThemeData = DataManager.instance.GameTheme.GetThemeData(stageData.Theme);
			
			XCSingleton<LobbyGUIManager>.instance.ChangeGUIStageMapCtrl(gameThemeData.NextThemeName, m_isNext, true);
		}
		else
		{
			GameThemeData gameThemeData = DataManager.instance.GameTheme.GetThemeData(stageData.Theme);
			
			XCSingleton<LobbyGUIManager>.instance.ChangeGUIStageMapCtrl(gameThemeData.InternalName, m_isNext, true);
		}
	}

	public void PlayPortStartAnimation()
	{
		StartCoroutine(OnPlayPortStartAnimation());
	}
	
	/// <summary>
	/// Waits one frame so the new state is current before normalizedTime is read, then waits until
	/// the clip reaches 1 and clears IsPlayingAnimation.
	/// </summary>
	IEnumerator OnPlayPortStartAnimation()
	{
		IsPlayingAnimation = true;
		
		m_animator.enabled = true;
		m_animator.Play("Port_Start");

		yield return null;

		while (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f )
		{
			yield return null;
		}

		IsPlayingAnimation = false;
	}

	public void PlayPortArrivalAnimation()
	{
		StartCoroutine(OnPlayPortArrivalAnimation());
	}

	/// <summary>
	/// Runs the same one-frame wait and normalizedTime loop as OnPlayPortStartAnimation, this time
	/// for "Port_Arrival".
	/// </summary>
	IEnumerator OnPlayPortArrivalAnimation()
	{
		IsPlayingAnimation = true;
		
		m_animator.enabled = true;
		m_animator.Play("Port_Arrival");

		yield return null;
		
		while (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f )
		{
			yield return null;
		}
		
		IsPlayingAnimation = false;
	}
}
