/*
 * Routes the Android back key (Escape) each frame. Open windows register in m_objectReciever,
 * which acts as a stack: the last one added receives the key. With no window open, the key pauses
 * a running game, or opens the quit panel in other scenes or after the game has ended; the panel's
 * yes and no handlers quit or play its close animation. Back input is ignored while the game
 * tutorial plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackButtonManager : XCSingleton<BackButtonManager> {

    public bool m_isOpenPause;
    public MagneticPuzzle.GameTutorial.TutorialManager m_gameTutorialManager;
    public MagneticPuzzle.GUITutorial.GUITutorialManager m_guiTutorialManager;
    public List<GUIBackbuttonCtrl> m_objectReciever = new List<GUIBackbuttonCtrl>();
    public GameObject m_gameQuitPanel;

    public int currentWindowCount
    {
        get
        {
            if( m_objectReciever == null)
            {
                return 0;
            }

            return m_objectReciever.Count;
        }
    }

    /// <summary>
    /// The same control can be added twice and then needs two removals, since List.Remove drops
    /// only the first match.
    /// </summary>
    public void AddObjectReceiver(GUIBackbuttonCtrl ctrl)
    {
        m_objectReciever.Add(ctrl);
    }

    public void RemoveObjectReceiver(GUIBackbuttonCtrl ctrl)
    {
        m_objectReciever.Remove(ctrl);
    }

    public void Update()
    {
        if (m_gameTutorialManager != null && m_gameTutorialManager.IsPlaying)
            return;


        if ( m_objectReciever.Count == 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (GUILoadingGame.instance.currentSceneName == GUILoadingGame.ENUM_SCENE_NAME.GAME)
                {
                    if (MagneticPuzzle.GameManager.instance.IsGameEnd)
                    {
                        m_gameQuitPanel.SetActive(true);
                        // DontRequireReceiver lets the panel lack an OpenAnimation method without
                        // raising an error.
                        m_gameQuitPanel.SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        MagneticPuzzle.GameManager.instance.Pause();
                    }
                }
                else
                {
                    m_gameQuitPanel.SetActive(true);
                    m_gameQuitPanel.SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Only the most recently registered window handles the key.
                m_objectReciever[m_objectReciever.Count - 1].OnSendMessage();
            }
        }
    }


    public void OnYes()
    {
        // Ends the plugin session before quitting the application.
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        Application.Quit();
    }

    public void OnNo()
    {
        m_gameQuitPanel.SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public void OnMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
}
