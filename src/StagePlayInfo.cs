using System;

/// <summary>
/// How often the player has started one stage, kept by StageClearData.
/// </summary>
[Serializable]
public class StagePlayInfo
{
    public string               StageName;
    private GameStageData       m_gameStageData;
    public int                  PlayCount;

    public StagePlayInfo(string stageName, int playCount)
    {
        StageName   = stageName;
        PlayCount   = playCount;
    }

    public GameStageData GameStageData
    {
        get
        {
            if (m_gameStageData == null)
            {
                m_gameStageData = DataManager.instance.GameStage.GetStageData(StageName);
            }

            return m_gameStageData;
        }
    }
}
