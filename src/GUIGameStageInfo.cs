using UnityEngine;
using MagneticPuzzle;
using static c2s.StageStart;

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
    /// Sets the GameManager statics the game reads, then reports the start both to the server path
    /// and locally (boosters used, gold paid, play counted, heart used).
    /// </summary>
    public void GameStart(BoosterData[] boosterList, int playGold)
    {
        GameStageData stageData = m_normalGUIStageInfoCtrl.CurrentStageData;

        GameManager.gameStageData = stageData;
        GameManager.stageName = stageData.StageDataName;
        GameManager.readyBoosters = boosterList;

        StageStartInfo stageStartInfo = new StageStartInfo();
        stageStartInfo.stage_id = stageData.ID;
        stageStartInfo.start_time = XCSingleton<TimeManager>.instance.CurUnixTime;

        foreach (var item in boosterList)
        {
            stageStartInfo.used_booster.Add(item.ID);
        }

        stageStartInfo.play_gold = playGold;

        XCSingleton<UserDataManager>.instance.OnStageStart(stageStartInfo);
        XCSingleton<UserDataManager>.instance.OnStageStartLocal(stageStartInfo);
    }

    public void ClosePanel()
    {
        m_normalGUIStageInfoCtrl.ClosePanel();
    }
}
