/*
 * Keeps a player's stage progress: clear results, play counts, star-box receipts and port states,
 * each in a dictionary keyed by the name's string hash code, plus a list of themes that have any
 * cleared stage. Server messages arrive as ids, are turned into internal names and go through the
 * same name-based Add methods, which merge with existing entries. The binary and JSON readers also
 * load through those Add methods, so loading into data that already holds entries merges rather
 * than replaces, and the theme list is rebuilt as a side effect. Each writer stamps the current
 * UTC ticks as the last-modified time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Collections;

[Serializable]
public class StageClearData : IFileData
{
    /// <summary>
    /// UTC ticks set by each writer and restored by the readers; it stays 0 until one of them runs.
    /// </summary>
    protected                               long m_lastModifiedTime;

    /// <summary>
    /// Keyed by StageInternalName.GetHashCode(), and every lookup hashes the requested name the
    /// same way.
    /// </summary>
    private Dictionary<int, StageClearInfo> m_stageClearInfos   = new Dictionary<int, StageClearInfo>();
    /// <summary>
    /// Not serialized; it is filled only by the private AddStageClearInfo, so it is rebuilt
    /// whenever clear entries are loaded.
    /// </summary>
    private List<string>                    m_cleardThemes      = new List<string>();
    private Dictionary<int, StagePlayInfo>  m_stagePlayInfos    = new Dictionary<int, StagePlayInfo>();
    private Dictionary<int, StarBoxInfo>    m_starBoxInfos      = new Dictionary<int, StarBoxInfo>();
    private Dictionary<int, PortInfo>       m_portInfos         = new Dictionary<int, PortInfo>();

    /// <summary>
    /// These expose the live dictionaries, so callers that change them directly skip the merge
    /// rules and the theme list.
    /// </summary>
    public Dictionary<int, StageClearInfo> stageClearInfos { get { return m_stageClearInfos; } }
    public Dictionary<int, StagePlayInfo> stagePlayInfos { get { return m_stagePlayInfos; } }
    public Dictionary<int, StarBoxInfo> starBoxInfos { get { return m_starBoxInfos; } }
    public Dictionary<int, PortInfo> portInfos { get { return m_portInfos; } }

    /// <summary>
    /// Builds a progress chain from "stage1" along NextStage: each visited stage gets its port-open
    /// conditions registered as passed, one play and a 3-star, 300-point clear. With clearLastStage
    /// false the walk stops before lastStageName; with true it includes that stage and also
    /// registers the next stage's ports as not passed. E.g. chain stage1→stage2→stage3 with
    /// "stage2": false records only stage1, while true records stage1 and stage2 and opens stage3's
    /// ports. A name not in the chain walks to its end.
    /// </summary>
    public void AddStageInfoForTest(string lastStageName, bool clearLastStage = false)
    {
        m_stageClearInfos.Clear();
        m_cleardThemes.Clear();
        m_stagePlayInfos.Clear();
        m_portInfos.Clear();

        // stage1 is always recorded, because the non-inclusive lastStageName check runs only after
        // advancing to the next stage.
        GameStageData stageData = DataManager.instance.GameStage.GetStageData("stage1");
        while (true)
        {
            // 열린 포트 정보 등록
            for (int i = 0; i < stageData.OpenConditions.Length; ++i)
            {
                if (stageData.OpenConditions[i].Type != GameStageData.OpenCondition.TYPE.SOC_PORT_OPEN)
                    continue;

                AddPortInfo(stageData.OpenConditions[i].Param, 0, true);
            }

            // 스테이지 플레이 정보 추가.
            AddStagePlayInfo(stageData.InternalName, 1);

            // 스테이지 클리어 정보 추가.
            AddStageClearInfo(stageData.InternalName, 300, 3, 1);

            // 다음 스테이지 또는 SKIP 스테이지.
            if (clearLastStage && stageData.InternalName == lastStageName)
            {
                GameStageData nextStageData = stageData.NextStage;
                if (nextStageData != null)
                {
                    // 다음 스테이지의 열린 포트 정보 등록
                    foreach (GameStageData.OpenCondition data in nextStageData.OpenConditions)
                    {
                        if (data.Type != GameStageData.OpenCondition.TYPE.SOC_PORT_OPEN)
                            continue;

                        AddPortInfo(data.Param, 0, false);
                    }
                }

                break; // 지정한 스테이지가 클리어되었으므로 그만 둔다.
            }

            stageData   = stageData.NextStage;
            if (stageData == null)
                break;

            if (!clearLastStage && stageData.InternalName == lastStageName)
                break;
        }
    }

    public void Clear()
    {
        m_stageClearInfos.Clear();
        m_cleardThemes.Clear();
        m_stagePlayInfos.Clear();
        m_starBoxInfos.Clear();
    }

    /// <summary>
    /// Finds the furthest stage reached through consecutive clears. Called with no argument, it
    /// takes the first normal-type cleared entry in dictionary enumeration order, which need not be
    /// the earliest stage. It then recurses along NextStageName while the next stage has a clear
    /// entry and returns the last one that does. Returns null when nothing is cleared or no cleared
    /// entry is a normal stage; the recursion depth equals the length of the cleared run.
    /// </summary>
    public StageClearInfo GetLastStageClearInfo(StageClearInfo stageClearInfo = null)
    {
        if (m_stageClearInfos.Count == 0)
            return null;

        if (stageClearInfo == null)
        {
            foreach (KeyValuePair<int, StageClearInfo> item in m_stageClearInfos)
            {
                if (item.Value.GameStageData != null && item.Value.GameStageData.Type == GameStageData.STAGE_TYPE.ST_NORMAL)
                {
                    stageClearInfo  = item.Value;
                    break;
                }
            }

            if (stageClearInfo == null)
                return null;

            return GetLastStageClearInfo(stageClearInfo);
        }

        StageClearInfo nextStageClearInfo   = GetStageClearInfo(stageClearInfo.GameStageData.NextStageName);
        if (nextStageClearInfo == null)
            return stageClearInfo;

        return GetLastStageClearInfo(nextStageClearInfo);
    }

    #region 스테이지 플레이.

    /// <summary>
    /// Converts the server's stage id to an internal name and counts one play.
    /// </summary>
    public void AddStagePlayInfo(c2s.StageStart.StageStartInfo start)
    {
        AddStagePlayInfo(DataManager.instance.GameStage.GetInternalName(start.stage_id), 1);
    }

    /// <summary>
    /// Adds playCount to an existing entry or creates a new one; e.g. 2 plays followed by
    /// AddStagePlayInfo(name, 3) leaves 5.
    /// </summary>
    public void AddStagePlayInfo(string stageName, int playCount = 1)
    {
        StagePlayInfo stagePlayInfo   = GetStagePlayInfo(stageName);
        if (stagePlayInfo != null)
        {
            stagePlayInfo.PlayCount  += playCount;
        }
        else
        {
            AddStagePlayInfo(new StagePlayInfo(stageName, playCount));
        }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the name's hash is already present; the merging
    /// overload checks first, so it reaches this call only for new names.
    /// </summary>
    public void AddStagePlayInfo(StagePlayInfo info)
    {
        m_stagePlayInfos.Add(info.StageName.GetHashCode(), info);
    }

    /// <summary>
    /// A null name is looked up as the empty string, so GetHashCode is never called on null.
    /// </summary>
    public StagePlayInfo GetStagePlayInfo(string stageName)
    {
        if (stageName == null)
            stageName = string.Empty;

        StagePlayInfo info;
        if (m_stagePlayInfos.TryGetValue(stageName.GetHashCode(), out info))
        {
            return info;
        }

        return null;
    }

    #endregion

    #region 스테이지 클리어.

    /// <summary>
    /// Converts the server's clear message into a name-based clear that counts one play.
    /// </summary>
    public void AddStageClearInfo(c2s.StageClear.StageClearInfo clear)
    {
        AddStageClearInfo(DataManager.instance.GameStage.GetInternalName(clear.stage_id), clear.score, clear.star, 1);
    }

    /// <summary>
    /// Merging keeps the best result and sums plays: an existing 2 stars and 500 points plus a
    /// 3-star, 400-point clear becomes 3 stars and 500 points, with the play count raised by one.
    /// </summary>
    public void AddStageClearInfo(string stageName, int score, int star, int playCount = 1)
    {
        StageClearInfo stageClearInfo   = GetStageClearInfo(stageName);
        if (stageClearInfo != null)
        {
            stageClearInfo.Star         = Mathf.Max(star, stageClearInfo.Star);
            stageClearInfo.Score        = Mathf.Max(score, stageClearInfo.Score);
            stageClearInfo.PlayCount   += playCount;
        }
        else
        {
            AddStageClearInfo(new StageClearInfo(stageName, score, star, playCount));
        }
    }

    /// <summary>
    /// Sums stars over clear entries whose stage data resolves and leaves out bonus stages; entries
    /// with no stage data add nothing.
    /// </summary>
    public int GetAllStarNumber()
    {
        int iSum = 0;
        foreach (StageClearInfo info in m_stageClearInfos.Values)
        {
            if (info == null)
                continue;

            if (info.GameStageData == null)
                continue;

            if (info.GameStageData.Type == GameStageData.STAGE_TYPE.ST_BONUS)
                continue;

            iSum += info.Star;
        }

        return iSum;
    }

    /// <summary>
    /// Throws on a duplicate name hash, so the public overload checks first. This is also the only
    /// place the theme list grows, and each theme is added once.
    /// </summary>
    private void AddStageClearInfo(StageClearInfo info)
    {
        m_stageClearInfos.Add(info.StageInternalName.GetHashCode(), info);

        if (info.GameStageData != null && !m_cleardThemes.Contains(info.GameStageData.Theme))
        {
            m_cleardThemes.Add(info.GameStageData.Theme);
        }
    }

    public StageClearInfo GetStageClearInfo(string stageName)
    {
        if (stageName == null)
            stageName = string.Empty;

        StageClearInfo info;
        if (m_stageClearInfos.TryGetValue(stageName.GetHashCode(), out info))
        {
            return info;
        }

        return null;
    }

    /// <summary>
    /// True once any stage of the theme has a clear entry, because a theme is listed on its first
    /// clear, not when all its stages are cleared.
    /// </summary>
    public bool IsClearedTheme(string themeName)
    {
        return m_cleardThemes.Contains(themeName);
    }

    /// <summary>
    /// Unlike GetAllStarNumber, this sums every stage listed in the theme, bonus stages included;
    /// an unknown theme or uncleared stages give 0.
    /// </summary>
    public int GetThemeStarNum(string themeName)
    {
        int starNum             = 0;
        GameThemeData themeData = DataManager.instance.GameTheme.GetThemeData(themeName);
        if (themeData != null)
        {
            foreach (string stageName in themeData.StageDatas)
            {
                StageClearInfo stageClearInfo   = GetStageClearInfo(stageName);
                if (stageClearInfo != null)
                {
                    starNum                    += stageClearInfo.Star;
                }
            }
        }

        return starNum;
    }
    #endregion

    #region 스타박스

    /// <summary>
    /// Converts the server's star-box id to an internal name and marks the box received.
    /// </summary>
    public void AddStarBoxInfo(c2s.StarBoxReceive.StarBoxReceiveInfo info)
    {
        AddStarBoxInfo(DataManager.instance.StarBox.GetInternalName(info.starbox_id), true);
    }

    /// <summary>
    /// An existing entry's Received flag is overwritten, so passing false also unsets it.
    /// </summary>
    public void AddStarBoxInfo(string starBoxName, bool received = true)
    {
        StarBoxInfo starBoxInfo = GetStarBoxInfo(starBoxName);
        if (starBoxInfo != null)
        {
            starBoxInfo.Received    = received;
        }
        else
        {
            AddStarBoxInfo(new StarBoxInfo(starBoxName, received));
        }
    }
    private void AddStarBoxInfo(StarBoxInfo info)
    {
        m_starBoxInfos.Add(info.StarBoxInternalName.GetHashCode(), info);
    }

    public StarBoxInfo GetStarBoxInfo(string starBoxName)
    {
        if (starBoxName == null)
            starBoxName = string.Empty;

        StarBoxInfo info;
        if (m_starBoxInfos.TryGetValue(starBoxName.GetHashCode(), out info))
        {
            return info;
        }

        return null;
    }
    #endregion

    #region 포트정보

    /// <summary>
    /// Opens each port that has no entry yet and whose StartConditionStage has a clear entry,
    /// stamping it with the current game time and passed = false. Ports already recorded keep their
    /// time and flag. Run it after clears are recorded so that a new clear counts.
    /// </summary>
    public void CheckNewOpenPort()
    {
        foreach (PortData portData in DataManager.instance.Port.GetPortList())
        {
            if (GetPortInfo(portData.InternalName) == null && GetStageClearInfo(portData.StartConditionStage) != null)
            {
                AddPortInfo(portData.InternalName, XCSingleton<TimeManager>.instance.CurTime.Ticks);
            }
        }
    }

    /// <summary>
    /// Updates or creates a port entry. An openTime of 0 or less keeps the existing open time,
    /// while passed is always written; e.g. AddPortInfo(name, 0, true) on an open port only marks
    /// it passed.
    /// </summary>
    public void AddPortInfo(string portName, long openTime, bool passed = false)
    {
        PortInfo info = GetPortInfo(portName);
        if (info != null)
        {
            if (openTime > 0)
                info.OpenTime   = openTime;

            if (info.Passed != passed)
                info.Passed     = passed;
        }
        else
        {
            // portName must be non-null here, because GetHashCode on a null string throws
            // NullReferenceException.
            m_portInfos.Add(portName.GetHashCode(), new PortInfo(portName, openTime, passed));
        }
    }

    public PortInfo GetPortInfo(string portName)
    {
        if (portName == null)
            portName = string.Empty;

        PortInfo info;
        if (m_portInfos.TryGetValue(portName.GetHashCode(), out info))
        {
            return info;
        }

        return null;
    }
    #endregion

    #region 저장 불러오기.

    // 최후 저장 시간.
    public long LastModifiedTime { get { return m_lastModifiedTime; } }

    /// <summary>
    /// Writes four count-prefixed sections in the order clears, star boxes, plays, ports, then the
    /// timestamp; ReadFrom must read the same order and types. Strings use BinaryWriter's
    /// length-prefixed format.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        // 클리어 스테이지.
        writer.Write(m_stageClearInfos.Count);
        foreach (StageClearInfo info in m_stageClearInfos.Values)
        {
            writer.Write(info.StageInternalName);
            writer.Write(info.Score);
            writer.Write(info.Star);
            writer.Write(info.PlayCount);
        }

        // 스타박스.
        writer.Write(m_starBoxInfos.Count);
        foreach (StarBoxInfo info in m_starBoxInfos.Values)
        {
            writer.Write(info.StarBoxInternalName);
            writer.Write(info.Received);
        }

        // 플레이 스테이지.
        writer.Write(m_stagePlayInfos.Count);
        foreach (StagePlayInfo info in m_stagePlayInfos.Values)
        {
            writer.Write(info.StageName);
            writer.Write(info.PlayCount);
        }

        // 포트.
        writer.Write(m_portInfos.Count);
        foreach (PortInfo info in m_portInfos.Values)
        {
            writer.Write(info.PortName);
            writer.Write(info.OpenTime);
            writer.Write(info.Passed);
        }

        m_lastModifiedTime = DateTime.UtcNow.Ticks;
        writer.Write(m_lastModifiedTime);
    }

    /// <summary>
    /// Each record goes through the public Add methods, so existing play counts are added to and
    /// the best clear results are kept.
    /// </summary>
    public void ReadFrom(BinaryReader reader)
    {
        // 클리어 스테이지.
        int count = reader.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            string stageName    = reader.ReadString();
            int score           = reader.ReadInt32();
            int star            = reader.ReadInt32();
            int playCount       = reader.ReadInt32();

            AddStageClearInfo(stageName, score, star, playCount);
        }

        // 스타박스.
        count = reader.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            string starBoxName  = reader.ReadString();
            bool received       = reader.ReadBoolean();

            AddStarBoxInfo(starBoxName, received);
        }

        // 플레이 스테이지.
        count = reader.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            string stageName    = reader.ReadString();
            int playCount       = reader.ReadInt32();

            AddStagePlayInfo(stageName, playCount);
        }

        // 포트.
        count = reader.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            string name         = reader.ReadString();
            long openTime       = reader.ReadInt64();
            bool passed         = reader.ReadBoolean();

            AddPortInfo(name, openTime, passed);
        }
        // 저장 시간.
        if (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            m_lastModifiedTime = reader.ReadInt64();
        }
    }

    /// <summary>
    /// Builds nested tables keyed by each entry's name under four section keys plus
    /// last_modified_time, then encodes them with MiniJSON. The section order differs from the
    /// binary writer; only the keys matter to the reader.
    /// </summary>
    public string WriteToJson()
    {
        Hashtable root  = new Hashtable();

        // 클리어 스테이지.
        Hashtable stageClearHashTable   = new Hashtable();
        root.Add("stage_clear_info", stageClearHashTable);
        foreach (StageClearInfo info in m_stageClearInfos.Values)
        {
            Hashtable table             = new Hashtable();

            table.Add("stage_internal_name", info.StageInternalName);
            table.Add("star", info.Star);
            table.Add("score", info.Score);
            table.Add("play_count", info.PlayCount);

            stageClearHashTable.Add(info.StageInternalName, table);
        }

        // 플레이 스테이지.
        Hashtable stagePlayHashTable    = new Hashtable();
        root.Add("stage_play_info", stagePlayHashTable);
        foreach (StagePlayInfo info in m_stagePlayInfos.Values)
        {
            Hashtable table             = new Hashtable();

            table.Add("stage_name", info.StageName);
            table.Add("play_count", info.PlayCount);

            stagePlayHashTable.Add(info.StageName, table);
        }

        // 스타박스.
        Hashtable starBoxHashTable      = new Hashtable();
        root.Add("star_box_info", starBoxHashTable);
        foreach (StarBoxInfo info in m_starBoxInfos.Values)
        {
            Hashtable table             = new Hashtable();

            table.Add("star_box_internal_name", info.StarBoxInternalName);
            table.Add("received", info.Received);

            starBoxHashTable.Add(info.StarBoxInternalName, table);
        }

        // 포트.
        Hashtable portHashTable         = new Hashtable();
        root.Add("port_info", portHashTable);
        foreach (PortInfo info in m_portInfos.Values)
        {
            Hashtable table             = new Hashtable();

            table.Add("port_name", info.PortName);
            table.Add("passed", info.Passed);
            table.Add("open_time", info.OpenTime);

            portHashTable.Add(info.PortName, table);
        }

        // 저장.
        m_lastModifiedTime              = DateTime.UtcNow.Ticks;
        root.Add("last_modified_time", m_lastModifiedTime);

        return MiniJSON.JsonEncode(root);
    }

    /// <summary>
    /// Each section is optional, and a missing key skips it. Records load through the merging Add
    /// methods in Hashtable enumeration order.
    /// </summary>
    public void ReadFrom(Hashtable hashtable)
    {
        // 클리어 스테이지.
        if (hashtable["stage_clear_info"] != null)
        {
            foreach (DictionaryEntry item in (hashtable["stage_clear_info"] as Hashtable))
            {
                Hashtable table = item.Value as Hashtable;

                AddStageClearInfo(
                    System.Convert.ToString(table["stage_internal_name"])
                    , System.Convert.ToInt32(table["score"])
                    , System.Convert.ToInt32(table["star"])
                    , System.Convert.ToInt32(table["play_count"]));
            }
        }

        // 플레이 스테이지.
        if (hashtable["stage_play_info"] != null)
        {
            foreach (DictionaryEntry item in (hashtable["stage_play_info"] as Hashtable))
            {
                Hashtable table = item.Value as Hashtable;

                AddStagePlayInfo(
                    System.Convert.ToString(table["stage_name"])
                    , System.Convert.ToInt32(table["play_count"]));
            }
        }

        // 스타박스.
        if (hashtable["star_box_info"] != null)
        {
            foreach (DictionaryEntry item in (hashtable["star_box_info"] as Hashtable))
            {
                Hashtable table = item.Value as Hashtable;

                AddStarBoxInfo(
                    System.Convert.ToString(table["star_box_internal_name"])
                    , System.Convert.ToBoolean(table["received"]));
            }
        }

        // 포트.
        if (hashtable["port_info"] != null)
        {
            foreach (DictionaryEntry item in (hashtable["port_info"] as Hashtable))
            {
                Hashtable table = item.Value as Hashtable;

                AddPortInfo(
                    System.Convert.ToString(table["port_name"])
                    , System.Convert.ToInt64(table["open_time"])
                    , System.Convert.ToBoolean(table["passed"]));
            }
        }

        // 저장 시간.
        m_lastModifiedTime = System.Convert.ToInt64(hashtable["last_modified_time"]);
    }
    #endregion
}
