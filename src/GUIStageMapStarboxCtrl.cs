/*
 * Shows a theme's star box as a five-step fill gauge and an Animator. Its isFull flag marks a box
 * that has enough stars and has not been claimed. SetInfo picks the gauge sprite from earned
 * versus needed stars and remembers the received flag, and Update re-runs SetInfo whenever that
 * flag changes. The charge methods only set animator parameters for outside callers, and a click
 * opens the reward panel.
 */
using UnityEngine;

public class GUIStageMapStarboxCtrl : MonoBehaviour {

	public string m_starboxName;

	public Sprite[] m_gaugeSprites;
	public SpriteRenderer m_gaugeSprite;

	private StarBoxData m_starBoxData;
	public StarBoxData StarBoxData
	{
		get {
			if (m_starBoxData == null )
			{
				m_starBoxData = DataManager.instance.StarBox.GetStarBoxData(m_starboxName);
			}
			return m_starBoxData;
		}
	}

	private Transform m_selfTransform;
	public Transform selfTransform
	{
		get {
			if (m_selfTransform == null)
			{
				m_selfTransform = transform;
			}
			return m_selfTransform;
		}
	}

	/// <summary>
	/// Holds the received flag from the last SetInfo; Update compares it against the current flag
	/// every frame.
	/// </summary>
	private bool m_prevReceived = false;

	private Animator m_starBoxAnimator;

	void Awake()
	{
		m_starBoxAnimator = GetComponent<Animator>();
		m_starBoxAnimator.enabled = true;
		m_starBoxAnimator.SetBool("isFull", false);
	}

	public void PlayIdleAnimation()
	{
		if (StarBoxData == null)
			return;

		int needStar = StarBoxData.NeedStar;
		int showStar = XCSingleton<UserDataManager>.instance.StageClearData.GetThemeStarNum(StarBoxData.ThemeName);
		StarBoxInfo starBoxInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStarBoxInfo(m_starboxName);
		bool received = ((starBoxInfo != null) ? starBoxInfo.Received : false);

		// The gauge is hidden when no stars are earned or the reward has been received. SetInfo
		// then re-shows it as full for a received box.
		if ((showStar == 0) || (received == true))
		{
			m_gaugeSprite.enabled = false;
		}

		if ((showStar >= needStar) && (received == false))
		{
			m_starBoxAnimator.SetBool("isFull", true);
		}
		else
		{
			m_starBoxAnimator.SetBool("isFull", false);	
		}
	}

	public void PlayReadyToChargeAnimation()
	{
		m_starBoxAnimator.SetBool("isFull", false);
	}

	public void PlayChargingAnimation()
	{
		m_starBoxAnimator.SetTrigger("onCharge");
	}

	public void PlayCompleteChargingAnimation()
	{
		// Fires the trigger and then recomputes isFull from the current star count.
		m_starBoxAnimator.SetTrigger("onChargeComplete");
		PlayIdleAnimation();
	}
	
	// Use this for initialization
	void Start () {
		SetInfo();	
	}
	
	// Update is called once per frame
	void Update ()
	{
		StarBoxInfo starBoxInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStarBoxInfo(m_starboxName);
		bool received = ((starBoxInfo != null) ? starBoxInfo.Received : false);
		if (received != m_prevReceived)
		{
			SetInfo();
		}
	}

	void SetInfo()
	{
		if (StarBoxData == null)
			return;
		
		int needStar = StarBoxData.NeedStar;
		int showStar = XCSingleton<UserDataManager>.instance.StageClearData.GetThemeStarNum(StarBoxData.ThemeName);

		// The ratio picks one of five sprites, so m_gaugeSprites needs at least five entries. For
		// example, 7 of 10 stars gives 0.7 and sprite 3, and exactly 0.8 also gives sprite 3.
		float percentage = (float)showStar / (float)needStar;
		if (percentage > 0.8f)
		{
			m_gaugeSprite.sprite = m_gaugeSprites[4];
		}
		else if (percentage > 0.6f)
		{
			m_gaugeSprite.sprite = m_gaugeSprites[3];
		}
		else if (percentage > 0.4f)
		{
			m_gaugeSprite.sprite = m_gaugeSprites[2];
		}
		else if (percentage > 0.2f)
		{
			m_gaugeSprite.sprite = m_gaugeSprites[1];
		}
		else
		{
			m_gaugeSprite.sprite = m_gaugeSprites[0];
		}
		m_gaugeSprite.enabled = true;

		// PlayIdleAnimation may hide the gauge that was just enabled, which is why a received box
		// is re-enabled with the full sprite below.
		PlayIdleAnimation();

		StarBoxInfo starBoxInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStarBoxInfo(m_starboxName);
		bool received = ((starBoxInfo != null) ? starBoxInfo.Received : false);
		m_prevReceived = received;
		
		if (received == true)
		{
			m_gaugeSprite.enabled = true;
			m_gaugeSprite.sprite = m_gaugeSprites[4];
		}
	}

	public void BtnClicked()
	{
		// 보상 수령  UI 오픈합니다.
		XCSingleton<LobbyGUIManager>.instance.OpenStarBoxPanel(StarBoxData);
	}
}
