/*
 * Contract for a stage info panel: open with stage data, start with boosters and gold, close.
 */
using UnityEngine;

public interface StageInfoInterface
{
    void OpenStageInfoPanel(GameStageData stageData);
    void GameStart(BoosterData[] boosterList, int playGold);
    void ClosePanel();
}
