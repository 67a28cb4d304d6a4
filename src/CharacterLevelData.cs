/*
 * Holds per-level records in the order of the JSON "root" array, so a level is found by its
 * position rather than by its Level field.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Character level data.
/// </summary>
public class CharacterLevelData
{
    private List<LevelData> m_levelList = new List<LevelData>();

    public CharacterLevelData(Hashtable jsonHash)
    {
        ArrayList levelList = jsonHash["root"] as ArrayList;
        foreach (Hashtable levelData in levelList)
        {
            LevelData data = new LevelData(levelData);
            m_levelList.Add(data);
        }
    }

    public LevelData GetLevelData(int level)
    {
        // Level 1 maps to index 0, so the array must list levels from 1 without gaps; 0 or
        // anything above MaxLevel throws ArgumentOutOfRangeException.
        return m_levelList[level - 1];
    }

    public int MaxLevel
    {
        get { return m_levelList.Count; }
    }
}

/// <summary>
/// Level data.
/// </summary>
public class LevelData
{
    public int Level { get; private set; }
    public int Gold { get; private set; }
    public int Card { get; private set; }

    public LevelData(Hashtable levelData)
    {
        Level = ParseUtil.ConvertInt(levelData["Level"], 0);
        Gold = ParseUtil.ConvertInt(levelData["Gold"], 0);
        Card = ParseUtil.ConvertInt(levelData["Card"], 0);
    }
}
