/*
 * Holds one stage's best score, stars and play count under the stage's internal name, and looks up
 * that stage's GameStageData the first time it is asked for.
 */
using System;

/// <summary>
/// The player's best result on one stage, kept by StageClearData.
/// </summary>
[Serializable]
public class StageClearInfo
{
    public string               StageInternalName;
    private GameStageData       m_gameStageData;
    public int                  Score;
    public int                  Star;
    public int                  PlayCount;

    public StageClearInfo(string stageInternalName, int score, int star, int playCount)
    {
        StageInternalName   = stageInternalName;
        Score               = score;
        Star                = star;
        PlayCount           = playCount;
    }

    public GameStageData GameStageData
    {
        get
        {
            // The lookup result is kept, but a null result is not, so every later read tries the
            // lookup again.
            if (m_gameStageData == null)
            {
                m_gameStageData = DataManager.instance.GameStage.GetStageData(StageInternalName);
            }

            return m_gameStageData;
        }
    }
}
