using UnityEngine;
using MagneticPuzzle;

/// <summary>
/// The lobby's stage-info window: opens the normal stage-info panel for a stage and, when that
/// panel's start button is pressed, starts the stage with the chosen ready boosters and gold.
/// </summary>
public class GUIGameStageInfo : MonoBehaviour, StageInfoInterface
{
    public GUIStageInfoCtrl m_normalGUIStageInfoCtrl;

    public void OpenStageInfoPanel(GameStageData stageData)
    {
        m_normalGUIStageInfoCtrl.Init(this);
        m_normalGUIStageInfoCtrl.m_buyBoosterCtrl.Init(this);
        m_normalGUIStageInfoCtrl.OpenStageInfoPanel(stageData);
    }

    /// <summary>
    /// Starts the stage of the open panel with the chosen ready boosters and gold, as the panel does
    /// on its own when no GUIGameStageInfo was given.
    /// </summary>
    public void GameStart(BoosterData[] boosterList, int playGold)
    {
        m_normalGUIStageInfoCtrl.GameStartInternal(boosterList, playGold);
    }

    public void ClosePanel()
    {
        m_normalGUIStageInfoCtrl.ClosePanel();
    }
}
