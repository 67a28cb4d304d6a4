/*
 * A debug panel that pauses the game while it is open. From two stage names typed into labels, it
 * resets local network data and reloads the lobby stage map to test a move from one stage to
 * another. OpenPanel and ClosePanel play every child tween forward or in reverse. The shared
 * Time.timeScale is set to 0 on open and back to 1 when a closing tween finishes or the object is
 * destroyed. The refresh runs as a coroutine that waits for the new stage map before closing the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class GUITestConsole : MonoBehaviour
{
    public bool IsOpen { get; protected set; }
    private UITweener[] m_tweens;

    public UILabel m_fromLabel;
    public UILabel m_toLabel;

    private void Awake()
    {
        // Tweens are gathered before the object is deactivated, because the child lookup without
        // includeInactive skips inactive objects.
        m_tweens = GetComponentsInChildren<UITweener>();
        gameObject.SetActive(false);
    }

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    
    public void OpenPanel()
    {
        IsOpen = true;
        foreach (var tween in m_tweens) 
        {
            // Tweens ignore time scale so they still animate after the game is paused at timeScale
            // 0.
            tween.ignoreTimeScale = true;
            tween.PlayForward();
        }

        Time.timeScale = 0f;
    }

    public void ClosePanel()
    {
        IsOpen = false;
        foreach (var tween in m_tweens) 
        {
            tween.ignoreTimeScale = true;
            tween.PlayReverse();
            tween.AddOnFinished(OnFinishClosePanel);
        }
    }

    public void OnFinishClosePanel()
    {
        // Reached through each tween's finish callback, so the game resumes only after the closing
        // animation ends.
        Time.timeScale = 1f;
    }

    void OnDestroy()
    {
        // Keeps the game from staying paused if the panel is destroyed while open.
        Time.timeScale = 1f;
    }

    public void OnRefreshButton()
    {
        // Both stage names are required; if either is empty, the refresh ends before anything is
        // reset.
        if (string.IsNullOrEmpty(m_fromLabel.text) || string.IsNullOrEmpty(m_toLabel.text))
        {
            return;
        }

        StartCoroutine( OnRefresh() );
    }

    private IEnumerator OnRefresh()
    {
        PlayerPrefsData.ClearAllNetworkData();
        // The second argument is true only when the source and target stage are the same stage.
        XCSingleton<UserDataManager>.instance.StageClearData.AddStageInfoForTest(m_toLabel.text, m_fromLabel.text == m_toLabel.text);
        MagneticPuzzle.GameManager.nextGameStageData = DataManager.instance.GameStage.GetStageData(m_toLabel.text);
        // Stage map test mode and the from/to names are set only when the two stages differ.
        if (m_fromLabel.text != m_toLabel.text)
        {
            GUIStageMapCtrl.s_testStageMapMode = true;
            GUIStageMapCtrl.s_testFromStageName = m_fromLabel.text;
            GUIStageMapCtrl.s_testToStageName = m_toLabel.text;
            GUIStageMapCtrl.PlayOpen = true;
        }

        GameStageData gameStageData = DataManager.instance.GameStage.GetStageData(m_fromLabel.text);
        XCSingleton<LobbyGUIManager>.instance.ClearPortalIndex();
        XCSingleton<LobbyGUIManager>.instance.ChangeGUIStageMapCtrl(gameStageData.Theme, false);

        // Polls once per frame until the lobby reports a stage map; yield return null is not held
        // back by the zero time scale.
        while (XCSingleton<LobbyGUIManager>.instance.CurrentStageMapCtrl == null)
        {
            yield return null;
        }

        XCSingleton<MagneticPuzzle.GUITutorial.GUITutorialManager>.instance.TestReset();

        ClosePanel();
    }
}
