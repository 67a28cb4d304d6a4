using System;
using UnityEngine;
using MagneticPuzzle;

/// <summary>
/// Switches the "MagneticPuzzle" scene between its two halves without loading a scene: the
/// lobby (the stage map) and the game (the board). LoadGame shows the game and builds the board
/// of the stage chosen (GameManager.stageName); LoadLobby shows the lobby again and wakes it.
/// </summary>
public class GUILoadingGame : XCSingleton<GUILoadingGame>
{
    public enum ENUM_SCENE_NAME
    {
        LOBBY,
        GAME,
    }

    public GameObject m_lobbyRoot;
    public GameObject m_gameRoot;

    ENUM_SCENE_NAME m_currentSceneName = ENUM_SCENE_NAME.LOBBY;
    public ENUM_SCENE_NAME currentSceneName { get { return m_currentSceneName; } }

    public void LoadGame()
    {
        m_currentSceneName = ENUM_SCENE_NAME.GAME;

        m_lobbyRoot.SetActive(false);
        m_gameRoot.SetActive(true);

        XCSingleton<GameManager>.instance.InitGame();
    }

    public void LoadLobby(Action onLoaded = null)
    {
        m_currentSceneName = ENUM_SCENE_NAME.LOBBY;

        m_gameRoot.SetActive(false);
        m_lobbyRoot.SetActive(true);

        // The lobby wakes as when it is loaded: the map is built anew, so it shows what the play
        // has opened, a new day's reward shows, and the tutorial checks for one that is due.
        XCSingleton<LobbyGUIManager>.instance.ClearPortalIndex();
        XCSingleton<LobbyGUIManager>.instance.OnAwake();
        XCSingleton<MagneticPuzzle.GUITutorial.GUITutorialManager>.instance.OnAwake();

        if (onLoaded != null)
            onLoaded();
    }
}
