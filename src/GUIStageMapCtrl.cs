using UnityEngine;
using System.Collections;
using MagneticPuzzle;

/// <summary>
/// The stage map of one portal, instantiated by LobbyGUIManager from StagePortalInfo.stagePortalPrefab.
/// Its GameObject also carries the map's UIPanel and UIScrollView. It inits every stage button, theme,
/// port and clear effect under it, and after a first clear (PlayOpen) plays the cleared stage and the
/// newly opened one; IsPlaying stays true until that ends.
/// </summary>
public class GUIStageMapCtrl : MonoBehaviour
{
	// 스테이지 클리어 후 로비로 돌아왔을때 열림 연출 재생
	public static bool PlayOpen = false;

	// GUITestConsole 에서 설정 : from 스테이지 클리어, to 스테이지 열림 연출
	public static bool s_testStageMapMode = false;
	public static string s_testFromStageName;
	public static string s_testToStageName;

	static GUIStageMapCtrl s_instance;
	public static GUIStageMapCtrl instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<GUIStageMapCtrl>();
			}
			return s_instance;
		}
	}

	// Ports to the next and previous portal, found among the map's children (null when the map has none).
	[System.NonSerialized] public GUIStageMapPortCtrl m_guiStageMapPortNext;
	[System.NonSerialized] public GUIStageMapPortCtrl m_guiStageMapPortPrev;

	// Seconds the cleared stage plays before the next stage opens.
	public float m_openEffectDelay = 1.0f;

	GUIStageMapListItem[] m_stageListItems;
	GUIStageMapThemeCtrl[] m_themeCtrls;
	GUIStageMapPortCtrl[] m_portCtrls;
	GUIStageClearEffect[] m_clearEffects;

	GUIStageMapListItem m_lastClearedStage;
	public GUIStageMapListItem lastClearedStage { get { return m_lastClearedStage; } }

	public bool IsPlaying { get; private set; }

	void Awake()
	{
		s_instance = this;

		m_stageListItems = GetComponentsInChildren<GUIStageMapListItem>(true);
		m_themeCtrls = GetComponentsInChildren<GUIStageMapThemeCtrl>(true);
		m_portCtrls = GetComponentsInChildren<GUIStageMapPortCtrl>(true);
		m_clearEffects = GetComponentsInChildren<GUIStageClearEffect>(true);

		foreach (GUIStageMapPortCtrl port in m_portCtrls)
		{
			if (port.m_isNext && m_guiStageMapPortNext == null)
				m_guiStageMapPortNext = port;
			else if (!port.m_isNext && m_guiStageMapPortPrev == null)
				m_guiStageMapPortPrev = port;
		}

		InitStageMap();
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	void InitStageMap()
	{
		foreach (GUIStageMapThemeCtrl themeCtrl in m_themeCtrls)
		{
			themeCtrl.Init(this);
			themeCtrl.DisableThemeCloud();
		}

		// The path-line zigzag counts stages per parent (one theme's row layout).
		int index = 0;
		Transform prevParent = null;
		GUIStageMapListItem lastOpened = null;
		for (int i = 0; i < m_stageListItems.Length; ++i)
		{
			GUIStageMapListItem item = m_stageListItems[i];
			if (item.transform.parent != prevParent)
			{
				prevParent = item.transform.parent;
				index = 0;
			}

			item.Init(this);
			if (item.gameStageData == null)
			{
				item.InitEmptyItem();
				continue;
			}

			item.IsOpen = XCSingleton<UserDataManager>.instance.IsStageOpen(item.gameStageData);
			item.InitGUI(index);

			bool lastOfParent = (i + 1 >= m_stageListItems.Length) || m_stageListItems[i + 1].transform.parent != prevParent;
			if (index == 0)
				item.initStartLine();
			if (!lastOfParent)
				item.InitPathLine();

			if (item.IsOpen)
				lastOpened = item;
			++index;
		}

		foreach (GUIStageMapPortCtrl port in m_portCtrls)
		{
			port.InitPort();
		}

		foreach (GUIStageClearEffect clearEffect in m_clearEffects)
		{
			clearEffect.InitClearEffect();
		}

		if (PlayOpen)
		{
			PlayOpen = false;
			StartCoroutine(OnPlayOpen());
		}
		else if (lastOpened != null)
		{
			CenterOn(lastOpened.SelfTransform, false);
		}
	}

	/// <summary>
	/// The stage just cleared (or the console's from-stage) plays its clear, then the stage after it
	/// plays its opening.
	/// </summary>
	IEnumerator OnPlayOpen()
	{
		IsPlaying = true;

		string fromName = null;
		string toName = null;
		if (s_testStageMapMode)
		{
			fromName = s_testFromStageName;
			toName = s_testToStageName;
			s_testStageMapMode = false;
		}
		else if (GameManager.gameStageData != null)
		{
			fromName = GameManager.gameStageData.InternalName;
			toName = GameManager.gameStageData.NextStageName;
		}

		m_lastClearedStage = GetStageListItem(fromName);
		GUIStageMapListItem newOpenedStage = GetStageListItem(toName);

		if (newOpenedStage != null && newOpenedStage.IsOpen)
		{
			newOpenedStage.IsNew = true;
			newOpenedStage.InitStageAnimation();
		}

		if (m_lastClearedStage != null)
		{
			CenterOn(m_lastClearedStage.SelfTransform, false);
			m_lastClearedStage.LastClearedStage();
		}

		foreach (GUIStageClearEffect clearEffect in m_clearEffects)
		{
			clearEffect.PlayAnim();
		}

		yield return new WaitForSeconds(m_openEffectDelay);

		if (newOpenedStage != null && newOpenedStage.IsOpen)
		{
			CenterOn(newOpenedStage.SelfTransform, true);
			newOpenedStage.NewOpenedStage();

			yield return new WaitForSeconds(m_openEffectDelay);
		}

		IsPlaying = false;
	}

	public GUIStageMapListItem GetStageListItem(string stageName)
	{
		if (string.IsNullOrEmpty(stageName))
			return null;

		foreach (GUIStageMapListItem item in m_stageListItems)
		{
			if (item.m_stageDataName == stageName)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Charges the star box of the last cleared stage's theme.
	/// </summary>
	public void PlayStarBoxEffect()
	{
		if (m_lastClearedStage == null || m_lastClearedStage.gameStageData == null)
			return;

		foreach (GUIStageMapThemeCtrl themeCtrl in m_themeCtrls)
		{
			if (themeCtrl.m_themeInternalName == m_lastClearedStage.gameStageData.Theme && themeCtrl.starboxCtrl != null)
			{
				StartCoroutine(OnPlayStarBoxEffect(themeCtrl.starboxCtrl));
				return;
			}
		}
	}

	IEnumerator OnPlayStarBoxEffect(GUIStageMapStarboxCtrl starboxCtrl)
	{
		starboxCtrl.PlayReadyToChargeAnimation();
		starboxCtrl.PlayChargingAnimation();

		yield return new WaitForSeconds(m_openEffectDelay);

		starboxCtrl.PlayCompleteChargingAnimation();
	}

	public void CenterOnNextPort()
	{
		if (m_guiStageMapPortNext != null)
			CenterOn(m_guiStageMapPortNext.transform, true);
	}

	public void CenterOnPrevPort()
	{
		if (m_guiStageMapPortPrev != null)
			CenterOn(m_guiStageMapPortPrev.transform, true);
	}

	public void CenterOnTheme(string theme, bool isDragging)
	{
		foreach (GUIStageMapThemeCtrl themeCtrl in m_themeCtrls)
		{
			if (themeCtrl.m_themeInternalName == theme)
			{
				CenterOn(themeCtrl.centerTransform, isDragging);
				return;
			}
		}
	}

	/// <summary>
	/// Scrolls the map vertically so the target sits in the middle of the panel's view; with isDragging
	/// the panel springs there instead of jumping.
	/// </summary>
	void CenterOn(Transform target, bool isDragging)
	{
		UIPanel panel = GetComponent<UIPanel>();
		UIScrollView scrollView = GetComponent<UIScrollView>();
		Transform panelTransform = panel.transform;

		Vector3 offset = panelTransform.InverseTransformPoint(target.position);
		offset.x = 0;
		offset.y -= panel.clipOffset.y;
		offset.z = 0;

		if (isDragging)
		{
			SpringPanel.Begin(panel.gameObject, panelTransform.localPosition - offset, 8f);
		}
		else
		{
			scrollView.MoveRelative(-offset);
		}
	}
}
