/*
 * Runs a cycle of an NPC speech box on the lobby stage map while the box sits inside the visible
 * area of the map's scroll panel. Update caches the panel, scroll view and transforms on first
 * use, then works out where the box lies vertically within the view as a value from 0 to 1. A
 * three-state timer moves from PAUSE (3 seconds) to showing, SHOW (5 seconds) to hiding, and HIDE
 * (10 seconds) back to PAUSE. If the box leaves the view, the state is forced to HIDE and a hide
 * is requested. Showing triggers the NPC animators and hides the booster button, and hiding fades
 * the box out and brings the button back.
 */
using UnityEngine;
using System.Collections;

public class GUINPCController : MonoBehaviour {

	public GameObject m_textBoxRoot;
	private UIPanel m_scrollPanel;
	private Transform m_scrollPanelTransform;
	private Transform m_textBoxTransform;
	private UIPanel m_textBoxPanel;

	public Animator[] m_npcAnimator;
	public GameObject m_npcBoosterButton;
	/// <summary>
	/// Stops ShowTextBox from triggering again until a hide clears this flag.
	/// </summary>
	private bool m_isActiveTextBox = false;
	/// <summary>
	/// Only PlayShowAnim sets this flag; for its 2 seconds both ShowTextBox and HideTextBox return
	/// early.
	/// </summary>
	private bool m_isPlayingHideAnim = false;
	private float normalizedYPos;

	private UIScrollView m_scrollView;
	
	//for change views
	enum STATUS{ PAUSE = 0, SHOW,HIDE }
	private float show_timer = 0.0f;
	private float pause_timer = 0.0f; 
	private float hide_timer = 0.0f;
	/// <summary>
	/// This starts as PAUSE, the enum's zero value, so the first show comes 3 seconds after the box
	/// enters the view.
	/// </summary>
	private STATUS current_status;
	
	void Awake()
	{
	}

	public void ShowTextBox()
	{
		if(m_isPlayingHideAnim)
			return;
		
		if(m_isActiveTextBox)
			return;

		m_isActiveTextBox = true;
		
		m_textBoxRoot.SetActive(true);

		if(null != m_npcAnimator) {
			for(int i = 0; i < m_npcAnimator.Length; ++i)
			{
				m_npcAnimator[i].SetTrigger("onSpecial");
			}
		}

		// 박스가 올라오면 해당 아이콘 숨기기 GUINPCController/NPC_Booster_Anchor/NPC_Booster
		if(null != m_npcBoosterButton) {
			m_npcBoosterButton.SetActive(false);
		}
	}

	public IEnumerator PlayShowAnim() {
		m_isPlayingHideAnim = true;
		
		yield return new WaitForSeconds(2.0f);
		m_isPlayingHideAnim = false;
	}
	
	public void HideTextBox(bool refreshActiveValue = true)
	{
		if(m_isPlayingHideAnim)
			return;

		// Each call starts its own fade coroutine.
		StartCoroutine(PlayHideAnim(refreshActiveValue));
	}

	public IEnumerator PlayHideAnim( bool refreshActiveValue ) {
		float time = 0.0f;
		float duration = 0.1f;
		while(time < duration)
		{
			yield return null;
			if( m_textBoxPanel == null )
				m_textBoxPanel = m_textBoxRoot.GetComponent<UIPanel>();
			// Alpha falls in a straight line from 1 toward 0 over 0.1 seconds; halfway through, at
			// 0.05 seconds, it is 0.5.
			m_textBoxPanel.alpha = 1.0f - (time / duration);
			time += Time.deltaTime;
		}
		
		// Alpha is put back to 1 before the root is deactivated, so the next show starts fully
		// opaque.
		m_textBoxPanel.alpha = 1.0f;
			
	    // When refreshActiveValue is false, m_isActiveTextBox stays true and later ShowTextBox
	    // calls return early.
	    if(refreshActiveValue)
		    m_isActiveTextBox = false;
		m_textBoxRoot.SetActive(false);
		if(null != m_npcBoosterButton) {
			m_npcBoosterButton.SetActive(true);
		}
	}

	void Start() {
		m_textBoxRoot.SetActive(false);
	}

	void Update() {
		if(null == m_scrollPanel) {
			m_scrollPanel = XCSingleton<LobbyGUIManager>.instance.CurrentStageMapCtrl.GetComponent<UIPanel>();
			m_scrollPanelTransform = m_scrollPanel.transform;
		}
		if( m_scrollView == null ) 
			m_scrollView = XCSingleton<LobbyGUIManager>.instance.CurrentStageMapCtrl.GetComponent<UIScrollView>();
		if(null == m_textBoxTransform) {
			m_textBoxTransform = m_textBoxRoot.transform;
		}
		
		//====중간 처리
		float centerY = m_scrollPanel.clipOffset.y; // UIPanel.clipOffset 스크롤 드래그 초기 위치 파악
		// The visible vertical range in the panel's local space is centred on clipOffset.y and
		// spans the view height.
		float minY = centerY - m_scrollPanel.GetViewSize().y / 2;
		float maxY = centerY + m_scrollPanel.GetViewSize().y / 2;
		
		Vector3 pos = m_scrollPanelTransform.InverseTransformPoint(m_textBoxTransform.position); // 로컬 좌표로 변환해서 m_textBoxTransform.position 가 실제 View 의 어느 위치에 있는 확인하여 스크롤 드래그 초기 위치와의 차이를 구함
		
		// For example, with clipOffset.y at 100 and a view height of 400, minY is -100, so a box
		// at local y 100 gives 0.5. Only values strictly between 0 and 1 count as visible.
		normalizedYPos = (pos.y - minY) / m_scrollPanel.GetViewSize().y; // 0 ~ 1 사이로 표현 가능하도륵 
		
		if(normalizedYPos > 0.0f && normalizedYPos < 1.0f) {
			if(current_status == STATUS.HIDE ) {
				hide_timer += Time.deltaTime; 
				if (hide_timer >= 10.0f)
				{
					hide_timer = 0.0f;
					current_status = STATUS.PAUSE;
				}
			}
			else if(current_status == STATUS.SHOW) {
				show_timer += Time.deltaTime; 
				if (show_timer >= 5f)
				{	
					show_timer = 0.0f;
					current_status = STATUS.HIDE;
					HideTextBox(true);
				}
			}
			else if (current_status == STATUS.PAUSE) {
				pause_timer += Time.deltaTime; 
				if (pause_timer >= 3.0f)
				{
					pause_timer = 0.0f;
					current_status = STATUS.SHOW;
					ShowTextBox();
				}
			}
		}
		else{
			current_status = STATUS.HIDE;
			HideTextBox(true);
		}
	}

	#region callbacks
	public void TextBoxClicked() {
		// This hides the root but changes neither m_isActiveTextBox nor current_status.
		m_textBoxRoot.SetActive(false);
	}
	#endregion
}
