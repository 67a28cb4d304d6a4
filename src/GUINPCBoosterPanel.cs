/*
 * Shows the state of one booster and lets the player claim one free unit once its recharge timer
 * has run out. OpenPanel stores the BoosterData and looks up the player's BoosterInfo. SetInfo
 * fills in the parts that do not change: icon, amount, count and locked state. Update then
 * refreshes the timer text, slider, description and receive button every frame. ReceiveBtnClicked
 * records a one-unit booster purchase locally, refreshes an open stage info panel, sends a
 * BoosterBuy packet after a session check, and plays the take animation before closing.
 * m_isPlayingAnimation blocks both another claim and closing during the 1.7-second animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using c2s;

public class GUINPCBoosterPanel : MonoBehaviour {

	public UITexture m_boosterTexture;
	public UILabel m_numLabel;
	public UILabel m_amountLabel;
	public UISprite m_lockSprite;

	public UISlider m_timeSlider;
	public UILabel m_timeLabel;
	/// <summary>
	/// This text is shown whenever no countdown is running.
	/// </summary>
	const string ZERO_TIME_TEXT = "00:00:00";

	public UILabel m_descriptionLabel;
	public UIButton m_receiveBtn;

	private BoosterData m_boosterData;
	private BoosterInfo m_boosterInfo;

	private Animator m_animator;
	private bool m_isPlayingAnimation = false;
	
	public void Awake()
	{
		m_animator = this.GetComponent<Animator>();
		m_animator.enabled = true;
	}
	
	private void OnEnable()
	{
		m_animator.Play("Default");
	}

	public void OpenPanel(BoosterData boosterData) {
		gameObject.SetActive(true);
		base.SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);

		m_boosterData = boosterData;
		m_boosterInfo = XCSingleton<UserDataManager>.instance.Booster.GetBoosterInfo(m_boosterData.InternalName);

		// GetBoosterInfo never returns null (an unknown name gets a count-0 entry), so this is safe.
		if(m_boosterInfo.RemainBoosterTime > 0)
		{
			XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("timer_on");
		}

		this.SetInfo();
	}

	private void SetInfo()
	{
		// The icon is loaded from the Resources folder by the booster's IconName every time
		// SetInfo runs.
		m_boosterTexture.mainTexture = (Texture)Resources.Load("MagneticPuzzle/BoosterIcon/" + m_boosterData.IconName);
		m_amountLabel.text = "x" + m_boosterData.BuyAmount.ToString();

		// In the locked state the timer, description and button are set only here, because
		// UpdateTimer does nothing while m_boosterInfo is null.
		if(null == m_boosterInfo)
		{
			m_numLabel.enabled = false;
			m_lockSprite.enabled = true;

			m_timeLabel.text = ZERO_TIME_TEXT;
			m_timeSlider.value = 0;

			m_descriptionLabel.text = GetBoosterOpenConditionString(m_boosterData);
			m_receiveBtn.isEnabled = false;
		}
		else
		{
			// In the unlocked state only the count is set here; UpdateTimer fills the timer,
			// description and button each frame.
			m_numLabel.enabled = true;
			m_numLabel.text = m_boosterInfo.Count.ToString();
			m_lockSprite.enabled = false;
		}
	}

	void Update()
	{
		UpdateTimer();
	}

	private void UpdateTimer()
	{
		if(null != m_boosterInfo)
		{
			// At or above Max the booster does not recharge, so the bar shows full and claiming is
			// turned off.
			if(m_boosterInfo.Count >= m_boosterData.Max)
			{
				m_timeLabel.text = ZERO_TIME_TEXT;
				m_timeSlider.value = 1;
				
				m_descriptionLabel.text = DataManager.instance.String.Get("ui_npc_booster_max");
				m_receiveBtn.isEnabled = false;
			}
			else
			{
				long remainTime = m_boosterInfo.RemainBoosterTime;
				
				if(remainTime > 0)
				{
					// TimeSpan(long) reads its argument as ticks of 100 nanoseconds, so
					// RemainBoosterTime is taken to be in ticks.
					TimeSpan remainTimeSpan = new TimeSpan(remainTime);
					// Hours come from TotalHours, so they do not wrap after a day and are not
					// zero-padded. For example, 93909 seconds is shown as "26:05:09".
					m_timeLabel.text = new StringBuilder().Append((int)remainTimeSpan.TotalHours).
															Append(":").
															Append(remainTimeSpan.Minutes.ToString("D2")).
															Append(":").
															Append(remainTimeSpan.Seconds.ToString("D2")).
															ToString();
					
					// Adding PriceParam seconds to DateTime(0) gives PriceParam × 10,000,000
					// ticks. For example, with 3600 seconds, a remaining time of 9,000,000,000
					// ticks out of 36,000,000,000 gives a slider value of 0.75.
					long chargeTotalTimeTick = new DateTime(0).AddSeconds(m_boosterData.PriceParam).Ticks;
					m_timeSlider.value = 1.0f - ((float)remainTime / (float)chargeTotalTimeTick);
					
					m_descriptionLabel.text = DataManager.instance.String.Get("ui_npc_booster_ready");
					m_receiveBtn.isEnabled = false;
				}
				else
				{
					m_timeLabel.text = ZERO_TIME_TEXT;
					m_timeSlider.value = 1;
					
					m_descriptionLabel.text = DataManager.instance.String.Get("ui_npc_booster_done");
					// The receive button is enabled only here, once the countdown has reached zero
					// and the count is below Max.
					m_receiveBtn.isEnabled = true;
				}
			}
		}
	}

	private string GetBoosterOpenConditionString(BoosterData booster)
	{
		StringBuilder conditionStrBuilder = new StringBuilder();
		// Only stage-clear conditions whose stage exists add text, with "&stagename" replaced by
		// the localized stage name. Several conditions are joined with no separator.
		foreach(BoosterData.OpenCondition condition in m_boosterData.OpenConditions)
		{
			switch(condition.Type)
			{
			case BoosterData.OpenCondition.Type_e.BOC_STAGE_CLEAR:
			{
				GameStageData stageData = DataManager.instance.GameStage.GetStageData(condition.Param);
				
				if(null != stageData)
				{
					conditionStrBuilder.Append(DataManager.instance.String.Get("ui_npc_booster_lock_stage_clear").Replace("&stagename", DataManager.instance.String.Get(stageData.UIName)));
				}
			}
				break;
			}
		}
		
		return conditionStrBuilder.ToString();
	}

	#region callbacks
	public void ReceiveBtnClicked()
	{
		// There are three guards: a locked booster, the animation still running, and a countdown
		// still running.
		if(null == m_boosterInfo)
		{
			return;
		}

		if(m_isPlayingAnimation)
		{
			return;
		}
		
		long remainTime = m_boosterInfo.RemainBoosterTime;
		if(remainTime > 0)
		{
			return;
		}
		
		BoosterBuy.BoosterBuyInfo info = new BoosterBuy.BoosterBuyInfo();
		info.booster_id = m_boosterData.ID;
		// Each claim is always one unit; the price type and parameter are copied from the booster
		// data.
		info.amount = 1;
		info.buy_time = XCSingleton<TimeManager>.instance.CurUnixTime;
		info.price_type = (int)m_boosterData.PriceType;
		info.price_param = m_boosterData.PriceParam;
		
		// Local data is updated before the server request, and SetInfo then shows the new count at
		// once.
		XCSingleton<UserDataManager>.instance.OnBoosterBuy(info);
		this.SetInfo();
		
		// If the normal stage info control is active in the scene, it is reopened for its current
		// stage so it shows the booster just gained.
		GUIGameStageInfo gameStageInfo = FindObjectOfType(typeof(GUIGameStageInfo)) as GUIGameStageInfo;
		if(null != gameStageInfo &&
		   true == gameStageInfo.m_normalGUIStageInfoCtrl.gameObject.activeInHierarchy) {
			gameStageInfo.m_normalGUIStageInfoCtrl.OpenStageInfoPanel(gameStageInfo.m_normalGUIStageInfoCtrl.CurrentStageData);
		}
		
		XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(delegate(bool success) {
			// The packet is built inside the callback so it uses the session key after the
			// refresh.
			BoosterBuy boosterBuy = new BoosterBuy();
			boosterBuy.session_key = XCSingleton<SessionManager>.instance.SessionKey;
			boosterBuy.infos.Add(info);

			XCSingleton<NetworkManager>.instance.SendPacket(boosterBuy, null, false);
		});

		StartCoroutine(this.OnPlayReceiveBooster());
	}
	
	private IEnumerator OnPlayReceiveBooster()
	{
		// ClosePanel returns early while this flag is true, so the flag is cleared before
		// ClosePanel is called at the end.
		m_isPlayingAnimation = true;
		
		m_animator.SetTrigger("onTakeBooster");
		
		yield return new WaitForSeconds(1.7f);
		m_isPlayingAnimation = false;
		
		this.ClosePanel();
	} 
	#endregion
	
	public void ClosePanel() {
		if(m_isPlayingAnimation) return;

		SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
	}
}
