/*
 * Holds the player's currencies, hearts, treasure timer, card mileage and daily reward state,
 * filled from a server info packet and saved or loaded as binary or JSON. Hearts regenerate over
 * time: UpdateTimer compares the last update tick against the refresh interval, adds the hearts
 * owed and moves the tick forward by exactly the time those hearts used up. The binary reader
 * accepts shorter files by reading trailing fields only while bytes remain. FriendInfo builds a
 * per-stage score map and progress summary from a friend packet, and UserFriendData keys those by
 * user name.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class UserData : IFileData
{
    protected long m_gold;
    protected long m_essence;
    protected long m_heart;
    /// <summary>
    /// Tick count (DateTime.Ticks) from which the next heart's refresh interval is measured.
    /// </summary>
    protected long m_lastHeartUpdateTime;
    /// <summary>
    /// Tick count of the last treasure opening; the next one is due TreasureOpenSeconds later.
    /// </summary>
    protected long m_lastTreasureTime;
    protected string m_freeTreasureName = string.Empty;
    protected int m_cardMileage;
    protected int m_equippedCard;
    /// <summary>
    /// Set to the UTC tick time whenever the data is written, in binary or JSON form.
    /// </summary>
    protected long m_lastModifiedTime;
    protected int m_lastDailyRewardIndex;
    protected long m_lastDailyRewardTime;

    /// <summary>
    /// A new profile starts with full hearts and its heart timer at the current time.
    /// </summary>
    public UserData()
    {
        m_heart = DataManager.instance.Common.MaxHeart;
        m_lastHeartUpdateTime = XCSingleton<TimeManager>.instance.CurTime.Ticks;
        m_lastTreasureTime = XCSingleton<TimeManager>.instance.InitTime.Ticks;
    }

    /// <summary>
    /// Free treasure name and last modified time are not in the packet and keep their values.
    /// </summary>
    public void SetInfo(s2c.UserInfo info)
    {
        m_gold = info.gold;
        m_essence = info.essence;
        m_lastTreasureTime = info.last_treasure_open_time;
        m_heart = info.heart;
        m_lastHeartUpdateTime = info.last_heart_update_time;

        m_cardMileage = info.card_mileage;
        m_equippedCard = info.equipped_card;

        m_lastDailyRewardIndex = info.last_daily_reward_index;
        m_lastDailyRewardTime = info.last_daily_reward_time;
    }

    public long Gold
    {
        get { return m_gold; }
        set { m_gold = value; }
    }

    /// <summary>
    /// No balance check is made here; the balance drops by the amount even below zero.
    /// </summary>
    public void UseGold(int amount)
    {
        m_gold -= amount;
    }

    public void AddGold(int amount)
    {
        m_gold += amount;
    }

    public long Essence
    {
        get { return m_essence; }
        set { m_essence = value; }
    }

    public void UseEssence(int amount)
    {
        m_essence -= amount;
    }

    public void AddEssence(int amount)
    {
        m_essence += amount;
    }

    // Heart

    public long Heart
    {
        get
        {
            return m_heart;
        }
    }

    public void UseHeart(int amount)
    {
        // With full hearts the timer was idle, so it restarts now; otherwise the running interval
        // continues.
        if (m_heart == DataManager.instance.Common.MaxHeart)
        {
            m_lastHeartUpdateTime = XCSingleton<TimeManager>.instance.CurTime.Ticks;
        }

        m_heart -= amount;

        // Hearts are clamped at zero, e.g. 1 heart minus 3 leaves 0.
        if (m_heart < 0)
        {
            m_heart = 0;
        }
    }

    public void AddHeart(int amount)
    {
        // No cap at MaxHeart is applied here; UpdateHeartTime limits its own additions.
        m_heart += amount;
    }

    public void AddHeart(long amount)
    {
        m_heart += amount;
    }

    public long LastHeartUpdateTime
    {
        get
        {
            return m_lastHeartUpdateTime;
        }
    }

    /// <summary>
    /// Ticks left until the next heart, negative once it is overdue: last update plus
    /// HeartRefreshSeconds, minus the current time.
    /// </summary>
    public long HeartUpdateRemainTime
    {
        get
        {
            return new DateTime(LastHeartUpdateTime).AddSeconds(DataManager.instance.Common.HeartRefreshSeconds).Ticks - XCSingleton<TimeManager>.instance.CurTime.Ticks;
        }
    }

    public bool IsHeartFull
    {
        get
        {
            return m_heart >= DataManager.instance.Common.MaxHeart;
        }
    }

    public bool IsHeartEmpty
    {
        get
        {
            return m_heart <= 0;
        }
    }

    /// <summary>
    /// Returns true when any heart was added on this call.
    /// </summary>
    public bool UpdateTimer()
    {
        bool isAddedHeart = false;

        if (UpdateHeartTime())
        {
            isAddedHeart = true;
        }

        return isAddedHeart;
    }

    private bool UpdateHeartTime()
    {
        // Full hearts leave the timer untouched; UseHeart restarts it when the first heart is
        // spent.
        if (IsHeartFull)
        {
            return false;
        }

        // Convert.ToInt64 rounds the fractional seconds to the nearest whole second.
        long heartRemainTimeInSeconds = Convert.ToInt64(new TimeSpan(HeartUpdateRemainTime).TotalSeconds);

        if (0 >= heartRemainTimeInSeconds)
        {
            // Example with a 300 s interval and 2 of 5 hearts, 700 s after the last update: remain
            // is -400, so 400 / 300 gives 1 extra interval, plus the one just finished makes 2
            // hearts, under the 3 missing. The timer moves forward 600 s, leaving 100 s toward the
            // next heart.
            long heartRecoverCount = (-heartRemainTimeInSeconds) / DataManager.instance.Common.HeartRefreshSeconds;
            long remainForMaxHeart = DataManager.instance.Common.MaxHeart - m_heart;
            // When the hearts owed reach or exceed the missing ones, only the missing amount is
            // added and the timer advances by that many intervals.
            long recoverHeart = (remainForMaxHeart > heartRecoverCount + 1) ? (1 + heartRecoverCount) : remainForMaxHeart;

            AddHeart(recoverHeart);
            m_lastHeartUpdateTime = new DateTime(LastHeartUpdateTime).AddSeconds(DataManager.instance.Common.HeartRefreshSeconds * recoverHeart).Ticks;
            return true;
        }

        return false;
    }

    public long LastTreasureTime
    {
        get
        {
            return m_lastTreasureTime;
        }

        set
        {
            m_lastTreasureTime = value;
        }
    }

    public long TreasureOpenRemainTime
    {
        get
        {
            // Negative once the treasure interval has passed since the last opening.
            return (new DateTime(m_lastTreasureTime)).AddSeconds(DataManager.instance.Common.TreasureOpenSeconds).Ticks - XCSingleton<TimeManager>.instance.CurTime.Ticks;
        }
    }

    public string FreeTreasureName
    {
        get
        {
            return m_freeTreasureName;
        }
        set
        {
            m_freeTreasureName = value;
        }
    }

    public int CardMileage
    {
        get
        {
            return m_cardMileage;
        }
        set
        {
            m_cardMileage = value;
        }
    }

    public bool IsMileageFull
    {
        get
        {
            // Full once mileage reaches MileageMax; larger values also count as full.
            return m_cardMileage >= DataManager.instance.Common.MileageMax;
        }
    }

    public int EquippedCard
    {
        get
        {
            return m_equippedCard;
        }
        set
        {
            m_equippedCard = value;
        }
    }

    public long LastModifiedTime
    {
        get
        {
            return m_lastModifiedTime;
        }
    }

    public int LastDailyRewardIndex
    {
        get
        {
            return m_lastDailyRewardIndex;
        }
        set
        {
            m_lastDailyRewardIndex = value;
        }
    }

    public long LastDailyRewardTime
    {
        get
        {
            return m_lastDailyRewardTime;
        }
        set
        {
            m_lastDailyRewardTime = value;
        }
    }

    /// <summary>
    /// Field order here must match ReadFrom(BinaryReader), and any new field must be appended so
    /// shorter files still load.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(m_gold);
        writer.Write(m_essence);
        writer.Write(m_heart);
        writer.Write(m_lastHeartUpdateTime);
        writer.Write(m_lastTreasureTime);
        // BinaryWriter writes the string with a length prefix, which ReadString expects.
        writer.Write(m_freeTreasureName);

        writer.Write(m_cardMileage);
        writer.Write(m_equippedCard);
        // 백업 시점을 위해 최근 작동 시간을 저장한다.
        m_lastModifiedTime = DateTime.UtcNow.Ticks;
        writer.Write(m_lastModifiedTime);

        writer.Write(m_lastDailyRewardIndex);
        writer.Write(m_lastDailyRewardTime);
    }

    public void ReadFrom(BinaryReader reader)
    {
        m_gold = reader.ReadInt64();
        m_essence = reader.ReadInt64();
        m_heart = reader.ReadInt64();
        m_lastHeartUpdateTime = reader.ReadInt64();
        m_lastTreasureTime = reader.ReadInt64();
        m_freeTreasureName = reader.ReadString();

        m_cardMileage = reader.ReadInt32();
        m_equippedCard = reader.ReadInt32();
        // Each trailing field is read only while bytes remain, so a file ending after the card
        // fields leaves modified time and daily reward values unchanged.
        if (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            m_lastModifiedTime = reader.ReadInt64();

            if (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                m_lastDailyRewardIndex = reader.ReadInt32();

                if (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    m_lastDailyRewardTime = reader.ReadInt64();
                }
            }
        }
    }

    /// <summary>
    /// The JSON leaves out the free treasure name, which ReadFrom(Hashtable) does not read either.
    /// </summary>
    public string WriteToJson()
    {
        Hashtable hashtable = new Hashtable();

        hashtable.Add("gold", m_gold);
        hashtable.Add("essence", m_essence);
        hashtable.Add("heart", m_heart);
        hashtable.Add("last_heart_update_time", m_lastHeartUpdateTime);
        hashtable.Add("last_treasure_time", m_lastTreasureTime);

        hashtable.Add("card_mileage", m_cardMileage);
        hashtable.Add("equipped_card", m_equippedCard);
        // 백업 시점을 위해 최근 작동 시간을 저장한다.
        m_lastModifiedTime = DateTime.UtcNow.Ticks;
        hashtable.Add("last_modified_time", m_lastModifiedTime);

        hashtable.Add("last_daily_reward_index", m_lastDailyRewardIndex);
        hashtable.Add("last_daily_reward_time", m_lastDailyRewardTime);

        string jsonString = MiniJSON.JsonEncode(hashtable);
        return jsonString;
    }

    public void ReadFrom(Hashtable hashtable)
    {
        m_gold = Convert.ToInt64(hashtable["gold"]);
        m_essence = Convert.ToInt64(hashtable["essence"]);
        // Heart is unboxed as a double before conversion, so the table must hold a double there; a
        // boxed long or int would throw InvalidCastException, while the other fields go through
        // Convert and accept any numeric type.
        m_heart = Convert.ToInt64((double)hashtable["heart"]);
        m_lastHeartUpdateTime = Convert.ToInt64(hashtable["last_heart_update_time"]);
        m_lastTreasureTime = Convert.ToInt64(hashtable["last_treasure_time"]);

        m_cardMileage = Convert.ToInt32(hashtable["card_mileage"]);
        m_equippedCard = Convert.ToInt32(hashtable["equipped_card"]);
        // A missing key makes the Hashtable indexer return null, and the field keeps its value.
        if (hashtable["last_modified_time"] != null)
        {
            m_lastModifiedTime = Convert.ToInt64(hashtable["last_modified_time"]);
        }

        if (hashtable["last_daily_reward_index"] != null)
        {
            m_lastDailyRewardIndex = Convert.ToInt32(hashtable["last_daily_reward_index"]);
        }

        if (hashtable["last_daily_reward_time"] != null)
        {
            m_lastDailyRewardTime = Convert.ToInt64(hashtable["last_daily_reward_time"]);
        }
    }
}

/// <summary>
/// Stage ID and score are set only by the constructor; setters are protected.
/// </summary>
[System.Serializable]
public class FriendStageInfo
{
    public FriendStageInfo(int stageID, int score)
    {
        StageID = stageID;
        Score = score;
    }

    public int StageID
    {
        get;
        protected set;
    }

    public int Score
    {
        get;
        protected set;
    }
}

[System.Serializable]
public class FriendInfo
{
    public int UserAllStarNumber;
    public int LastClearedStageID;
    public int EquippedCard;
    private Dictionary<int, FriendStageInfo> m_stageInfo = new Dictionary<int, FriendStageInfo>();

    /// <summary>
    /// Duplicate stage IDs in the packet keep the first entry. Stages the stage table does not know
    /// are stored but add nothing to stars or progress.
    /// </summary>
    public FriendInfo(s2c.FriendInfo info)
    {
        UserName = info.username;
        UserAllStarNumber = 0;
        EquippedCard = info.equipped_card;
        LastClearedStageID = 0;

        var iter = info.stage.GetEnumerator();
        int maxStageID = 0;

        while (iter.MoveNext())
        {
            var stageInfo = iter.Current;

            if (m_stageInfo.ContainsKey(stageInfo.stage_id))
            {
                continue;
            }

            m_stageInfo.Add(stageInfo.stage_id, new FriendStageInfo(stageInfo.stage_id, stageInfo.score));

            GameStageData stageData = DataManager.instance.GameStage.GetStageData(stageInfo.stage_id);
            if (stageData != null)
            {
                // LastClearedStageID tracks the highest normal stage ID seen, staying 0 when no
                // normal stage exists.
                if (stageData.Type == GameStageData.STAGE_TYPE.ST_NORMAL)
                {
                    if (stageData.ID > maxStageID)
                    {
                        maxStageID = stageData.ID;
                        LastClearedStageID = stageData.ID;
                    }
                }

                // 스타 갯수는 더하지 않고 넘어간다.
                if (stageData.Type != GameStageData.STAGE_TYPE.ST_BONUS)
                {
                    UserAllStarNumber += stageInfo.star;
                }

                // 가장 나중에 진행한 스테이지를 기억 해준다.
                if (CurStageData == null)
                {
                    // The first known stage of any type seeds CurStageData; after that only a
                    // normal stage with a higher ID replaces it, so a bonus stage seen first stays
                    // until such a stage appears.
                    CurStageData = stageData;
                }
                else if (stageData.Type == GameStageData.STAGE_TYPE.ST_NORMAL)
                {
                    if (stageData.ID > CurStageData.ID)
                    {
                        CurStageData = stageData;
                    }
                }
            }
        }
    }

    public string UserName
    {
        get;
        protected set;
    }

    public Dictionary<int, FriendStageInfo> StageInfos
    {
        get
        {
            return m_stageInfo;
        }
    }

    /// <summary>
    /// Returns null when the friend has no record for the stage.
    /// </summary>
    public FriendStageInfo GetStageInfo(int stageId)
    {
        FriendStageInfo stageInfo;
        m_stageInfo.TryGetValue(stageId, out stageInfo);
        return stageInfo;
    }

    public GameStageData CurStageData
    {
        get;
        protected set;
    }
}

public class UserFriendData
{
    private Dictionary<string, FriendInfo> m_friends = new Dictionary<string, FriendInfo>();

    public UserFriendData()
    {

    }

    public Dictionary<string, FriendInfo> Friends
    {
        get
        {
            return m_friends;
        }
    }

    public void InitFriendData(List<s2c.FriendInfo> friends)
    {
        // The map is rebuilt from scratch; a duplicate user name in the list makes Dictionary.Add
        // throw ArgumentException.
        m_friends.Clear();
        var iter = friends.GetEnumerator();
        while (iter.MoveNext())
        {
            var friendInfo = iter.Current;
            m_friends.Add(friendInfo.username, new FriendInfo(friendInfo));
        }
    }

    /// <summary>
    /// Returns the friends who have a record for the given stage, in no set order; the list is
    /// empty when none do.
    /// </summary>
    public List<FriendInfo> GetFriendsStageData(GameStageData stageData)
    {
        List<FriendInfo> userDataList = new List<FriendInfo>();

        var iter = m_friends.Values.GetEnumerator();

        while (iter.MoveNext())
        {
            if (iter.Current.GetStageInfo(stageData.ID) != null)
            {
                userDataList.Add(iter.Current);
            }
        }

        return userDataList;
    }
}
