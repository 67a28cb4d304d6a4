/*
 * Tracks each booster the player holds: a count and a last-update time in ticks, with the
 * booster's static data resolved by name on first use. Time-priced boosters refill on a timer
 * measured from that last-update time, and UseBooster restarts the timer when a full stack is
 * drawn from. GetBoosterInfo creates and stores a zero-count entry stamped with the current game
 * time when a name is missing. Binary and JSON loads replace entries by name rather than merging,
 * and each writer stamps the last-modified time.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Collections;

[Serializable]
public class BoosterInfo
{
    public string       BoosterName;
    public int          Count;
    public long         LastUpdateTime;
    private BoosterData m_boosterData;

    public BoosterInfo(string boosterName, int count, long lastTime)
    {
        BoosterName         = boosterName;
        Count               = count;
        LastUpdateTime      = lastTime;
    }

    public BoosterData BoosterData
    {
        get
        {
            if (m_boosterData == null)
            {
                m_boosterData = DataManager.instance.Booster.GetBoosterData(BoosterName);
            }

            return m_boosterData;
        }
    }


    /// <summary>
    /// Ticks left until a time-priced booster refills: LastUpdateTime plus PriceParam seconds,
    /// minus the current game time. E.g. a PriceParam of 600 with the last update 4 minutes ago
    /// leaves 6 minutes. Zero or less means the wait is over; other price types report 0.
    /// </summary>
    public long RemainBoosterTime
    {
        get
        {
            if (BoosterData.PriceType != BoosterData.PRICE_TYPE.BPT_TIME)
            {
                return 0;
            }

            return new DateTime(LastUpdateTime).AddSeconds(BoosterData.PriceParam).Ticks - XCSingleton<TimeManager>.instance.CurTime.Ticks;
        }
    }

    /// <summary>
    /// True only for time-priced boosters whose wait has run out.
    /// </summary>
    public bool FreeBoosterAvailable
    {
        get
        {
            if (BoosterData.PriceType != BoosterData.PRICE_TYPE.BPT_TIME)
            {
                return false;
            }

            return RemainBoosterTime <= 0;
        }
    }

}
public class UserBoosterData : IFileData
{
    protected           long                        m_lastModifiedTime;
    private Dictionary<int, BoosterInfo>            m_boosterInfos  = new Dictionary<int, BoosterInfo>();
    public Dictionary<int, BoosterInfo>             boosterInfos { get { return m_boosterInfos; } }

    #region 저장 불러오기.

    /// <summary>
    /// Sets every count to zero but keeps the entries and their update times.
    /// </summary>
    public void Clear()
    {
        foreach(BoosterInfo info in m_boosterInfos.Values)
        {
            info.Count  = 0;
        }
    }

    /// <summary>
    /// 0 stands for the current game time; any other value is used as given.
    /// </summary>
    private long GetTime(long time)
    {
        return (time == 0) ? XCSingleton<TimeManager>.instance.CurTime.Ticks : time;
    }

    /// <summary>
    /// Adds count to the booster's entry, which GetBoosterInfo creates if the name is not yet
    /// stored.
    /// </summary>
    public void AddBooster(string boosterName, int count, long addTime = 0, bool updateTime = false)
    {

        BoosterInfo boosterInfo = GetBoosterInfo(boosterName);
        if (boosterInfo != null)
        {
            boosterInfo.Count += count;
            // Without updateTime, the existing refill time is kept. With it, addTime is stored, and
            // 0 means "now" as for a new entry.
            if (updateTime == true)
            {
                boosterInfo.LastUpdateTime  = GetTime(addTime);
            }
        }
        else
        {
            AddBoosterInfo(new BoosterInfo(boosterName, count, GetTime(addTime)));
        }
    }

    /// <summary>
    /// Drawing from a full stack, where Count equals the data's Max, restarts the refill clock at
    /// usedTime or now. E.g. with Max 3, a count of 3 is stamped and becomes 2, while a count of 2
    /// just drops to 1.
    /// </summary>
    public void UseBooster(string boosterName, long usedTime = 0)
    {
        BoosterInfo boosterInfo = GetBoosterInfo(boosterName);
        if (boosterInfo != null)
        {
            BoosterData boosterData = DataManager.instance.Booster.GetBoosterData(boosterName);
            //사용갯수가 최대치일경우 시간 업데이트를 합니다.
            if (boosterInfo.Count == boosterData.Max)
            {
                boosterInfo.LastUpdateTime = GetTime(usedTime);
            }
            boosterInfo.Count--;
        }
        else
        {
            AddBoosterInfo(new BoosterInfo(boosterName, -1, GetTime(0)));
        }
    }

    private void AddBoosterInfo(BoosterInfo info)
    {
        // Indexer assignment, so an entry with the same name hash is replaced instead of throwing.
        m_boosterInfos[info.BoosterName.GetHashCode()] = info;
    }

    /// <summary>
    /// Looks a name up and creates it on a miss: an unknown name is stored with count 0 and the
    /// current time, so querying alone adds the booster to saved data. A null name throws on
    /// GetHashCode.
    /// </summary>
    public BoosterInfo GetBoosterInfo(string boosterName)
    {
        BoosterInfo info;
        if (m_boosterInfos.TryGetValue(boosterName.GetHashCode(), out info))
        {
            return info;
        }
        info = new BoosterInfo(boosterName, 0, GetTime(0));
        m_boosterInfos.Add(boosterName.GetHashCode(), info);

        return info;
    }

    public void CheckNewOpenBooster()
    {
        foreach (BoosterData boosterData in DataManager.instance.Booster.GetBoosterList())
        {
            if (GetBoosterInfo(boosterData.InternalName) == null && boosterData.PriceType == BoosterData.PRICE_TYPE.BPT_TIME && IsBoosterOpen(boosterData))
            {
                AddBooster(boosterData.InternalName, 0, 0, false);
            }
        }
    }

    /// <summary>
    /// A booster is open when every BOC_STAGE_CLEAR condition's stage has a clear entry in the
    /// user's stage data. Other condition types are ignored, no conditions means open, and null
    /// data is never open.
    /// </summary>
    public bool IsBoosterOpen(BoosterData booster)
    {
        if (booster == null)
            return false;

        bool passed = true;
        foreach (BoosterData.OpenCondition condition in booster.OpenConditions)
        {
            switch (condition.Type)
            {
                case BoosterData.OpenCondition.Type_e.BOC_STAGE_CLEAR:
                    StageClearInfo stageClearInfo   = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(condition.Param);
                    if (stageClearInfo == null)
                        passed  = false;

                    break;
                default:
                    break;
            }
        }
        return passed;
    }

    // 최후 저장 시간.
    public long LastModifiedTime { get { return m_lastModifiedTime; } }

    /// <summary>
    /// Writes count-prefixed records of name, count and update ticks, then the timestamp; ReadFrom
    /// reads the same sequence.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        // 부스터.
        writer.Write(m_boosterInfos.Count);
        foreach (BoosterInfo info in m_boosterInfos.Values)
        {
            writer.Write(info.BoosterName);
            writer.Write(info.Count);
            writer.Write(info.LastUpdateTime);
        }

        m_lastModifiedTime  = DateTime.UtcNow.Ticks;
        writer.Write(m_lastModifiedTime);
    }

    public void ReadFrom(BinaryReader reader)
    {
        // 부스터.
        int count   = reader.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            string boosterName  = reader.ReadString();
            int boosterCount    = reader.ReadInt32();
            long removeTime     = reader.ReadInt64();

            // AddBoosterInfo sets by name, so a loaded entry replaces any existing one instead of
            // merging.
            AddBoosterInfo(new BoosterInfo(boosterName, boosterCount, removeTime));
        }

        // 저장 시간.
        if (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            m_lastModifiedTime  = reader.ReadInt64();
        }
    }

    /// <summary>
    /// Boosters sit directly in the root, keyed by name, next to the last_modified_time number.
    /// </summary>
    public string WriteToJson()
    {
        Hashtable root = new Hashtable();

        // 부스터.
        foreach (BoosterInfo info in m_boosterInfos.Values)
        {
            Hashtable table = new Hashtable();

            table.Add("booster_name", info.BoosterName);
            table.Add("count", info.Count);
            table.Add("last_update_time", info.LastUpdateTime);

            root.Add(info.BoosterName, table);
        }

        // 저장.
        m_lastModifiedTime = DateTime.UtcNow.Ticks;
        root.Add("last_modified_time", m_lastModifiedTime);

        return MiniJSON.JsonEncode(root);
    }

    public void ReadFrom(Hashtable hashtable)
    {
        foreach (DictionaryEntry item in hashtable)
        {
            // Skips values that are not tables, which is how the last_modified_time entry is kept
            // apart from booster records.
            if (item.Value.GetType() != typeof(Hashtable))
                continue;

            Hashtable table = item.Value as Hashtable;

            AddBoosterInfo(new BoosterInfo(System.Convert.ToString (table["booster_name"])
                                         , System.Convert.ToInt32  (table["count"])
                                         , System.Convert.ToInt64  (table["last_update_time"])
                                          ));
        }

        // 저장 시간.
        m_lastModifiedTime = System.Convert.ToInt64(hashtable["last_modified_time"]);
    }
    #endregion
}
