/*
 * Loads daily records from the JSON "root" array and indexes them by the hash code of the internal
 * name and from numeric ID to internal name. A lookup by ID therefore resolves to a name first and
 * then to the record. Each DailyData carries its DailyReward list, which adds an icon name to the
 * type and two string parameters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DataManager on Daily.
/// </summary>
public class DailyDataManager
{
    Dictionary<int, DailyData> m_data = new Dictionary<int, DailyData>();
    Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

    public DailyDataManager(Hashtable jsonHash)
    {
        ArrayList dailyList = jsonHash["root"] as ArrayList;
        foreach (Hashtable dailyTable in dailyList)
        {
            DailyData dailyData = new DailyData(dailyTable);

            // A duplicate name hash or a null InternalName aborts before either map changes. A
            // duplicate ID throws after the record has entered m_data, leaving it findable by name
            // and listed by GetDailyList but not found by ID. The exception is logged and the loop
            // goes on.
            try
            {
                m_data.Add(dailyData.InternalName.GetHashCode(), dailyData);
                m_idToInternalName.Add(dailyData.ID, dailyData.InternalName);
            }
            catch (System.Exception e)
            {
                Debug.LogError("DailyData Error : " + dailyData.InternalName + "\n" + e);
            }
        }
    }
    
    /// <summary>
    /// IDから日名を検索
    /// </summary>
    /// <param name="id">ID.</param>
    public string GetInternalName(int id)
    {
        string internalName = null;
        if (m_idToInternalName.TryGetValue(id, out internalName))
        {
            return internalName;
        }
        // Unknown IDs give an empty string, which GetDailyData(string) hashes like any other name
        // and logs as missing when nothing matches.
        return string.Empty;
    }

    public DailyData GetDailyData(int dailyId)
    {
        return GetDailyData(GetInternalName(dailyId));
    }

    public DailyData GetDailyData(string dailyName)
    {
        DailyData dailyData = null;
        if (m_data.TryGetValue(dailyName.GetHashCode(), out dailyData))
        {
            return dailyData;
        }
        Debug.LogWarning("DailyData Missing : " + dailyName);
        return null;
    }

    /// <summary>
    /// Data 一覧の取得
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, DailyData>.ValueCollection GetDailyList()
    {
        // Returns a live view of m_data in the dictionary's own enumeration order, not sorted by
        // ID.
        return m_data.Values;
    }
}

[System.Serializable]
public class DailyData
{
    protected int m_id;
    protected string m_internalName;

    protected DailyReward[] m_dailyRewards;

    public DailyData(Hashtable table)
    {
        m_id = ParseUtil.ConvertInt(table["ID"], 0);
        m_internalName = table["InternalName"] as string;

        // A missing or non-array value leaves an empty array. An element that is not a Hashtable
        // reaches the DailyReward constructor as null and throws there.
        if (table["DailyReward"] is ArrayList)
        {
            ArrayList array = table["DailyReward"] as ArrayList;
            m_dailyRewards = new DailyReward[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                m_dailyRewards[i] = new DailyReward(array[i] as Hashtable);
            }
        }
        else
        {
            m_dailyRewards = new DailyReward[0];
        }
    }

    public int ID
    {
        get { return m_id; }
    }

    public string InternalName
    {
        get { return m_internalName; }
    }

    public DailyReward[] DailyRewards
    {
        get { return m_dailyRewards; }
    }

    public class DailyReward
    {
        protected REWARD_TYPE m_type;
        protected string m_param1;
        protected string m_param2;
        protected string m_iconName;

        public DailyReward(Hashtable table)
        {
            m_type = (REWARD_TYPE)ParseUtil.ConvertInt(table["Type"], 0);
            m_param1 = table["Param1"] as string;
            m_param2 = table["Param2"] as string;
            m_iconName = table["IconName"] as string;
        }

        public REWARD_TYPE Type
        {
            get { return m_type; }
        }

        public string Param1
        {
            get { return m_param1; }
        }

        public string Param2
        {
            get { return m_param2; }
        }

        public string IconName
        {
            get { return m_iconName; }
        }
    }
}
