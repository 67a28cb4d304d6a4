/*
 * Loads purchasable package definitions from a parsed JSON hashtable and looks them up by internal
 * name or numeric ID. The constructor turns each "root" row into a PackageData, stores it under
 * the hash code of its internal name, and records the ID-to-name mapping. A lookup by ID first
 * resolves the name, then does the name lookup. An unknown ID becomes the empty string and ends in
 * a logged miss that returns null.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class PackageDataManager
{
	Dictionary<int, PackageData> m_data = new Dictionary<int, PackageData>();
	Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

	public PackageDataManager(Hashtable jsonHash)
	{
		var root = jsonHash["root"] as ArrayList;
		
		foreach (var item in root)
		{
			var hash = item as Hashtable;
			var data = new PackageData(hash);
			
			// A duplicate name hash, a duplicate ID or a null InternalName throws here. The row is
			// then logged and skipped. If only the ID map rejects it, the row stays in m_data.
			try
			{
				m_data.Add(data.InternalName.GetHashCode(), data);
				m_idToInternalName.Add(data.ID, data.InternalName);
			}
			catch (Exception e)
			{
				Debug.LogError("PackageData Error : " + data.InternalName + "\n" + e);
			}
		}
	}

    /// <summary>
    /// Returns string.Empty rather than null for an unknown ID, so the name-based lookup can hash
    /// the result without throwing.
    /// </summary>
    public string GetInternalName(int id)
    {
        string internalName;

        if (m_idToInternalName.TryGetValue(id, out internalName))
        {
            return internalName;
        }

        return string.Empty;
    }

    /// <summary>
    /// Example: ID 5 with no matching row becomes "", whose hash is then looked up. That logs
    /// "PackageData Missing" and returns null, unless some package has an empty internal name.
    /// </summary>
    public PackageData GetPackageData(int packageId)
    {
        return GetPackageData(GetInternalName(packageId));
    }

	/// <summary>
	/// packageName must not be null. A miss logs a warning and returns null.
	/// </summary>
	public PackageData GetPackageData(string packageName)
	{
        PackageData data;

		if (m_data.TryGetValue(packageName.GetHashCode(), out data))
		{
			return data;
		}
		
		Debug.LogWarning("PackageData Missing : " + packageName);
		return null;
	}

    /// <summary>
    /// Returns a live view of the stored packages. Enumeration order follows the dictionary, not
    /// the file.
    /// </summary>
    public Dictionary<int, PackageData>.ValueCollection GetPackageList()
    {
        return m_data.Values;
    }
}

[Serializable]
public class PackageData
{
    public class PackageReward
    {
        public REWARD_TYPE Type { get { return m_type; } }
        public string Param1 { get { return m_param1; } }
        public string Param2 { get { return m_param2; } }
        public string IconName { get { return m_iconName; } }

        protected REWARD_TYPE m_type;
        protected string m_param1;
        protected string m_param2;
        protected string m_iconName;

        /// <summary>
        /// "Type" is read as an int and cast to REWARD_TYPE. The string parameters are null when
        /// absent or not strings.
        /// </summary>
        public PackageReward(Hashtable table)
        {
            m_type = (REWARD_TYPE)ParseUtil.ConvertInt(table["Type"]);
            m_param1 = table["Param1"] as string;
            m_param2 = table["Param2"] as string;
            m_iconName = table["IconName"] as string;
        }
    }

    public int ID { get { return m_id; } }
    public string UIName { get { return m_uiName; } }
    public string InternalName { get { return m_internalName; } }
    public PackageReward[] PackageRewards { get { return m_packageRewards; } }
    public float Price { get { return m_price; } }
    public bool IsSale { get { return m_isSale; } }
    public string AndroidCode { get { return m_androidCode; } }
    public string iOSCode { get { return m_iosCode; } }

    protected int m_id;
    protected string m_uiName;
    protected string m_internalName;
    protected PackageReward[] m_packageRewards;
    protected float m_price;
    protected bool m_isSale;
    protected string m_androidCode;
    protected string m_iosCode;

    /// <summary>
    /// Builds one package from its row. Prices, flags and IDs are converted through ParseUtil.
    /// </summary>
    public PackageData(Hashtable table)
    {
        m_id = ParseUtil.ConvertInt(table["ID"]);
        m_uiName = table["UIName"] as string;
        m_internalName = table["InternalName"] as string;

        // When "PackageReward" is missing or not an array, an empty array is stored, so
        // PackageRewards is never null. An entry that is not a Hashtable reaches PackageReward as
        // null and throws there.
        if (table["PackageReward"] is ArrayList)
        {
            var rewardArray = table["PackageReward"] as ArrayList;
            m_packageRewards = new PackageReward[rewardArray.Count];

            for (int i = 0; i < rewardArray.Count; i++)
            {
                m_packageRewards[i] = new PackageReward(rewardArray[i] as Hashtable);
            }
        }
        else
        {
            m_packageRewards = new PackageReward[0];
        }

        m_price = ParseUtil.ConvertFloat(table["Price"]);
        m_isSale = ParseUtil.ConvertBool(table["IsSale"]);
        // Store product codes are kept separately for each platform and read as plain strings.
        m_androidCode = table["AndroidCode"] as string;
        m_iosCode = table["iOSCode"] as string;
    }
}
