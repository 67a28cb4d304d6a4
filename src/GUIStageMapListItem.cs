/*
 * Drives one stage slot on the stage map. Init looks up the stage's clear record, its open-effect
 * table row and its stage data by m_stageDataName. InitGUI then switches the open, closed, star
 * and rank objects to match IsOpen and the clear record. Init stores the owning GUIStageMapCtrl,
 * which is later used to find other slots and to play the star box effect, so Init has to run
 * before InitGUI, PlayAllFieldEventEffect or LastClearedStage. OnStartGame hands this stage to the
 * game manager and starts loading, but only for a filled, open slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GUIStageMapListItem : MonoBehaviour {

	public string m_stageDataName;

	private UIButton m_stageButton;

	public UILabel m_stageNameLabel;

	private Animator m_stageOpenAnimator;

	public GameObject m_stageOpenObject;

	public GameObject m_stageCloseObject;

	public GameObject m_stageStartObject;

	public GameObject m_stageFinishObject;

	public GameObject m_stageFinishCloseObject;

	private bool m_isEmpty;

	public GameObject m_rankPointObject;

	public GameObject[] m_rankParticle;

	private GameStageData m_gameStageData;
	public GameStageData gameStageData { get { return m_gameStageData; } }

	private Transform m_selfTransform;

	/// <summary>
	/// Caches transform on the first read and returns the cached value afterwards.
	/// </summary>
	public Transform SelfTransform {
		get {
			if (m_selfTransform == null)
			{
				m_selfTransform = transform;
			}
			return m_selfTransform;
		}
	}

	public List<GameObject> m_starScoreIcon;

	private StageClearInfo m_stageClearInfo;
	public StageClearInfo stageClearInfo { get { return m_stageClearInfo; } }

	public GameObject m_leftPathLineObject;
	public GameObject m_rightPathLineObject;
	public GameObject m_downPathLineObject;

	/// <summary>
	/// The default remains in place when the client stage table has no row for this stage.
	/// </summary>
	public STAGE_OPEN_EFFECT StageOpenEffectType = STAGE_OPEN_EFFECT.SOE_MOVE_STAGE;

	/// <summary>
	/// IsNew and IsOpen are set from outside this class. Here IsOpen gates OnStartGame, InitGUI,
	/// initFinishLine and PlayAllFieldEventEffect.
	/// </summary>
	[HideInInspector]
	public bool IsNew = false;
	[HideInInspector]
	public bool IsOpen = false;

	private Google2u.ClientStageDataRow m_stageDataRow;

	/// <summary>
	/// Holds the target stage at index 0, the object name at 1, the idle animation at 2 and the
	/// special animation at 3. Entries from index 4 on are the stage names whose field effects
	/// PlayAllFieldEventEffect plays. Init replaces this array whenever a table row exists.
	/// </summary>
	public string[] m_stageOpenEffectParam;

	/// <summary>
	/// Each accessor returns an empty string when the array is too short. For example, with two
	/// entries StageOpenEffectIdleAnimName and StageOpenEffectSpecialAnimName are both empty.
	/// </summary>
	public string StageOpenEffectTargetStage { get { if (m_stageOpenEffectParam.Length > 0) return m_stageOpenEffectParam[0]; return string.Empty; } }
	public string StageOpenEffectObjectName { get { if (m_stageOpenEffectParam.Length > 1) return m_stageOpenEffectParam[1]; return string.Empty; } }
	public string StageOpenEffectIdleAnimName { get { if (m_stageOpenEffectParam.Length > 2) return m_stageOpenEffectParam[2]; return string.Empty; } }
	public string StageOpenEffectSpecialAnimName { get { if (m_stageOpenEffectParam.Length > 3) return m_stageOpenEffectParam[3]; return string.Empty; } }
	/// <summary>
	/// Reads m_stageDataRow directly, so it relies on Init having found a table row.
	/// </summary>
	public float AnimationDuration { get { if (m_stageDataRow._StageOpenEffectDurationParam.Count > 0) return m_stageDataRow._StageOpenEffectDurationParam[0]; return 0.0f; } }

	GUIStageMapCtrl m_guiStageMapCtrl;

	private bool m_isBonusStage = false;

	private int m_stageIndex; // 스테이지 인덱스 순서(0: 첫번째, 1: 두번째 ...)

	public GameObject m_fieldEventEffect;

	void Start()
	{

	}

	/// <summary>
	/// The checks run in order: an empty slot, then missing stage data, then a closed stage. Only
	/// when all three pass are the game manager fields written.
	/// </summary>
	public void OnStartGame( )
	{
		if (m_isEmpty)
		{
			Debug.Log("Empty Slot");
			return;
		}

		if (m_gameStageData == null) {
			Debug.Log("Game Stage Data is null");
			return;
		}

		if (IsOpen == false)
			return;
			
		// Both static fields are set before LoadGame so that loading works on this stage.
		MagneticPuzzle.GameManager.gameStageData = m_gameStageData;
		MagneticPuzzle.GameManager.stageName = m_gameStageData.StageDataName;
		XCSingleton<GUILoadingGame>.instance.LoadGame();
	}

	public void Init( GUIStageMapCtrl guiStageMapCtrl  )
	{
		m_guiStageMapCtrl = guiStageMapCtrl;
		// A null clear record means the stage has no clear entry, and InitGUI then hides every
		// star icon.
		m_stageClearInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(m_stageDataName);

		m_stageDataRow = Google2u.ClientStageData.Instance.GetRow(m_stageDataName);

		// 스테이지 열림 관련 정보 얻어오기
		if (m_stageDataRow != null)
		{
			// Enum.Parse throws if the table text matches no STAGE_OPEN_EFFECT name exactly.
			StageOpenEffectType = (STAGE_OPEN_EFFECT)Enum.Parse(typeof(STAGE_OPEN_EFFECT), m_stageDataRow._StageOpenEffectType);
			// Copies the table list into an array, overwriting any inspector value.
			m_stageOpenEffectParam = m_stageDataRow._StageOpenEffectParam.ToArray();
		}

		m_stageButton = GetComponent<UIButton>();
		m_gameStageData = DataManager.instance.GameStage.GetStageData(m_stageDataName);

		// The Animator is fetched only while the field is still null, so repeated Init calls reuse
		// it.
		if (m_stageOpenAnimator == null)
		{
			m_stageOpenAnimator = GetComponent<Animator>();
		}

		// All three path lines are cleared so that InitPathLine turns on just the one line for the
		// current index.
		m_leftPathLineObject.SetActive(false);
		m_rightPathLineObject.SetActive(false);
		m_downPathLineObject.SetActive(false);

		// Resets the flag so a slot emptied earlier by InitEmptyItem can start a game again after
		// re-Init.
		m_isEmpty = false;
	}

	/// <summary>
	/// stageIndex defaults to 0 and is stored for InitPathLine.
	/// </summary>
	public void InitGUI( int stageIndex = 0 )
	{
		if (m_gameStageData != null)
		{

			m_stageNameLabel.text = DataManager.instance.String.Get(m_gameStageData.FieldIconName);

			// The bonus flag is only ever set here, never cleared. InitStageAnimation reads it.
			if (m_gameStageData.Type == GameStageData.STAGE_TYPE.ST_BONUS)
			{
				m_isBonusStage = true;
			}
		} 

		m_stageStartObject.SetActive(false);
		m_stageFinishObject.SetActive(false);
		m_stageFinishCloseObject.SetActive(false);

		if (IsOpen)
		{
			if (m_stageOpenObject != null )
			{
				m_stageOpenObject.SetActive(true);
			}

			if (m_stageCloseObject != null)
			{
				m_stageCloseObject.SetActive(false);
			}
			
			if (m_rankPointObject != null)
			{
				m_rankPointObject.SetActive(true);
			}
		}
		else
		{
			if (m_stageOpenObject != null )
			{
				m_stageOpenObject.SetActive(false);
			}
			
			if (m_stageCloseObject != null)
			{
				m_stageCloseObject.SetActive(true);
			}
			
			if (m_rankPointObject != null)
			{
				m_rankPointObject.SetActive(false);
			}
		}

		if (m_stageClearInfo == null)
		{
			for (int i = 0; i < m_starScoreIcon.Count; ++i)
			{
				if (m_starScoreIcon[i] == null)
				{
					continue;
				}

				m_starScoreIcon[i].SetActive(false);
			}
		}
		else
		{
			// Shows the icons whose index is below Star. For example, Star 2 with three icons
			// shows icons 0 and 1 and hides icon 2. Null entries are skipped.
			for (int i = 0; i < m_starScoreIcon.Count; ++i)
			{
				if (m_starScoreIcon[i] == null)
				{
					continue;
				}

				if (i < m_stageClearInfo.Star )
				{
					m_starScoreIcon[i].SetActive(true);
				}
				else
				{
					m_starScoreIcon[i].SetActive(false);
				}
			}
		}

		// Rank particles always start hidden here; LastClearedStage is what turns them on.
		for (int i = 0; i < m_rankParticle.Length; ++i)
		{
			if (m_rankParticle[i] == null)
			{
				continue;
			}
			
			m_rankParticle[i].SetActive(false);
		}

		m_stageIndex = stageIndex;
	}

	// 파스위 등에 들어가는 라인에 대한 정보
	public void InitPathLine()
	{
		// Slots run four per row in a snake pattern. Column 3 draws the down line, even rows draw
		// right and odd rows draw left. For example, index 2 is row 0, so right; index 5 is row 1,
		// column 1, so left; index 7 is column 3, so down.
		int rowIndex = Mathf.FloorToInt(m_stageIndex / 4.0f);
		if ((m_stageIndex % 4) == 3)
		{
			m_downPathLineObject.SetActive(true);
		}
		else
		{
			bool rightDir = ((rowIndex % 2) == 0);
			if (rightDir)
			{
				m_rightPathLineObject.SetActive(true);
			}
			else
			{
				m_leftPathLineObject.SetActive(true);
			}
		}
	}

	public void HideAllPathLine()
	{
		m_leftPathLineObject.SetActive(false);
		m_rightPathLineObject.SetActive(false);
		m_downPathLineObject.SetActive(false);
	}

	public void initStartLine()
	{
		m_stageStartObject.SetActive(true);
	}
	
	/// <summary>
	/// The finish marker replaces every path line and the open, close and start objects. It shows
	/// the open or the closed finish object depending on IsOpen, and unlike InitGUI it does not
	/// null-check them.
	/// </summary>
	public void initFinishLine()
	{
		HideAllPathLine();

		m_stageOpenObject.SetActive(false);
		m_stageCloseObject.SetActive(false);
		m_stageStartObject.SetActive(false);

		if (IsOpen)
		{
			m_stageFinishObject.SetActive(true);
			m_stageFinishCloseObject.SetActive(false);
		}
		else
		{
			m_stageFinishObject.SetActive(false);
			m_stageFinishCloseObject.SetActive(true);
		}
	}


	/// <summary>
	/// Hides every state object and marks the slot empty, so OnStartGame logs and returns for it.
	/// </summary>
	public void InitEmptyItem()
	{
		HideAllPathLine();
		m_stageOpenObject.SetActive(false);
		m_stageCloseObject.SetActive(false);
		m_stageStartObject.SetActive(false);
		m_stageFinishObject.SetActive(false);
		m_stageFinishCloseObject.SetActive(false);

		m_rankPointObject.SetActive(false);

		m_isEmpty = true;
		m_stageNameLabel.text = string.Empty;
	}

	/// <summary>
	/// Shows the effect and enables its UITweeners so they run. ActiveFieldEffect shows the same
	/// object with its tweeners disabled, and DeactiveFieldEffect hides it. All three do nothing
	/// when no effect object is assigned.
	/// </summary>
	public void PlayFieldEventEffect()
	{
		if (m_fieldEventEffect == null)
			return;

		m_fieldEventEffect.SetActive(true);

		UITweener[] uiTweeners = m_fieldEventEffect.GetComponents<UITweener>();
		for (int i = 0; i < uiTweeners.Length; ++i)
		{
			uiTweeners[i].enabled = true;
		}
	}

	public void ActiveFieldEffect()
	{
		if (m_fieldEventEffect == null)
			return;

		m_fieldEventEffect.SetActive(true);

		UITweener[] uiTweeners = m_fieldEventEffect.GetComponents<UITweener>();
		for (int i = 0; i < uiTweeners.Length; ++i)
		{
			uiTweeners[i].enabled = false;
		}
	}

	public void DeactiveFieldEffect()
	{
		if (m_fieldEventEffect == null)
			return;

		m_fieldEventEffect.SetActive(false);
	}

	public void PlayAllFieldEventEffect()
	{
		// Runs only for an open stage of type SOE_HAVE_SPECIAL_EFFECT that is not the map's last
		// cleared stage. Each parameter from index 4 on names another slot whose field effect is
		// played.
		if (IsOpen && StageOpenEffectType == STAGE_OPEN_EFFECT.SOE_HAVE_SPECIAL_EFFECT && m_guiStageMapCtrl.lastClearedStage != this)
		{
			for (int i = 4; i < m_stageOpenEffectParam.Length; ++i)
			{
				GUIStageMapListItem stageListItem = m_guiStageMapCtrl.GetStageListItem(m_stageOpenEffectParam[i]);
				stageListItem.PlayFieldEventEffect();
			}
		}
	}

	/// <summary>
	/// Hides the open object and rank points so that LastClearedStage or NewOpenedStage can reveal
	/// them. For a bonus stage it caches the Animator on the open object, which needs InitGUI to
	/// have set m_isBonusStage first.
	/// </summary>
	public void InitStageAnimation()
	{
		if (m_stageOpenObject != null)
		{
			m_stageOpenObject.SetActive(false);
			
			if (m_isBonusStage)
			{
				m_bonusStageOpenAnimator = m_stageOpenObject.GetComponent<Animator>();
			}
		}

		if (m_rankPointObject != null)
		{
			m_rankPointObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Stays null unless InitStageAnimation ran for a bonus stage. LastClearedStage skips the
	/// onOpen trigger when it is null.
	/// </summary>
	private Animator m_bonusStageOpenAnimator;

	/// <summary>
	/// Reveals the open object, rank points and rank particles, plays "star_open", fires the bonus
	/// "onOpen" trigger when there is one, and finally asks the map controller for the star box
	/// effect.
	/// </summary>
	public void LastClearedStage()
	{
		if (m_stageOpenObject != null)
		{
			m_stageOpenObject.SetActive(true);
		}

		if (m_rankPointObject != null)
		{
			m_rankPointObject.SetActive(true);
		}

		for (int i = 0; i < m_rankParticle.Length; ++i)
		{
			if (m_rankParticle[i] == null)
			{
				continue;
			}
			
			m_rankParticle[i].SetActive(true);
		}
		
		if (m_stageOpenAnimator != null)
		{
			m_stageOpenAnimator.enabled = true;
			m_stageOpenAnimator.Play("star_open");
		}

		if (m_bonusStageOpenAnimator != null)
		{
			m_bonusStageOpenAnimator.SetTrigger("onOpen");
		}

		m_guiStageMapCtrl.PlayStarBoxEffect();
	}

	/// <summary>
	/// Does the same reveal as LastClearedStage but without rank particles or the star box effect,
	/// and plays "stage_open" instead.
	/// </summary>
	public void NewOpenedStage()
	{
		if (m_stageOpenObject != null)
		{
			m_stageOpenObject.SetActive(true);
		}

		if (m_rankPointObject != null)
		{
			m_rankPointObject.SetActive(true);
		}

		if (m_stageOpenAnimator != null)
		{
			m_stageOpenAnimator.enabled = true;
			m_stageOpenAnimator.Play("stage_open");
		}
	}
}
