/*
 * Loads coupon records from the JSON "root" array and indexes them two ways: by the hash code of
 * the internal name, and from numeric ID to internal name. A lookup by ID goes through both maps,
 * first ID to name and then name hash to record. Each CouponData holds its rewards parsed into
 * Reward objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DataManager on Coupon.
/// </summary>
public class CouponDataManager
{
    Dictionary<int, CouponData> m_data = new Dictionary<int, CouponData>();
    Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

    public CouponDataManager(Hashtable jsonHash)
    {
        ArrayList couponList = jsonHash["root"] as ArrayList;
        foreach (Hashtable couponTable in couponList)
        {
            CouponData couponData = new CouponData(couponTable);

            // Both Adds share one try. A duplicate name hash or a null InternalName aborts before
            // either map changes. A duplicate ID throws after the record is already in m_data, so
            // that record stays reachable by name only. Either way the error is logged and loading
            // continues.
            try
            {
                m_data.Add(couponData.InternalName.GetHashCode(), couponData);
                m_idToInternalName.Add(couponData.ID, couponData.InternalName);
            }
            catch (System.Exception e)
            {
                Debug.LogError("CouponData Error : " + couponData.InternalName + "\n" + e);
            }
        }
    }
    
    /// <summary>
    /// IDからクーポン名を検索
    /// </summary>
    /// <param name="id">ID.</param>
    public string GetInternalName(int id)
    {
        string internalName = null;
        if (m_idToInternalName.TryGetValue(id, out internalName))
        {
            return internalName;
        }
        // An unknown ID yields an empty string instead of null, which GetCouponData(string) can
        // hash without throwing.
        return string.Empty;
    }

    public CouponData GetCouponData(int couponId)
    {
        return GetCouponData(GetInternalName(couponId));
    }

    public CouponData GetCouponData(string internalName)
    {
        CouponData couponData = null;
        // A null name throws NullReferenceException here, since GetHashCode is called on it
        // directly.
        if (m_data.TryGetValue(internalName.GetHashCode(), out couponData))
        {
            return couponData;
        }
        Debug.LogWarning("CouponData Missing : " + internalName);
        return null;
    }
}

[System.Serializable]
public class CouponData
{
    protected int m_id;
    protected string m_internalName;

    protected Reward[] m_rewards;

    public CouponData(Hashtable table)
    {
        m_id = ParseUtil.ConvertInt(table["ID"], 0);
        m_internalName = table["InternalName"] as string;

        // A missing or non-array "Reward" value gives an empty array, so Rewards is never null.
        if (table["Reward"] is ArrayList)
        {
            ArrayList array = table["Reward"] as ArrayList;
            m_rewards = new Reward[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                m_rewards[i] = new Reward(array[i] as Hashtable);
            }
        }
        else
        {
            m_rewards = new Reward[0];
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

    public Reward[] Rewards
    {
        get { return m_rewards; }
    }

    public class Reward
    {
        protected REWARD_TYPE m_type;
        protected string m_param1;
        protected string m_param2;

        public Reward(Hashtable table)
        {
            m_type = (REWARD_TYPE)ParseUtil.ConvertInt(table["Type"], 0);
            m_param1 = table["Param1"] as string;
            m_param2 = table["Param2"] as string;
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
    }
}
