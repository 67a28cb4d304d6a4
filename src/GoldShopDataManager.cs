/*
 * Registers each gold-shop row under the hash code of its internal name; a row whose name is null
 * or already present throws inside the try, is logged and is left out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldShopDataManager
{
    private Dictionary<int, GoldShopData> m_data = new Dictionary<int, GoldShopData>();

    public GoldShopDataManager(Hashtable jsonHash)
    {
        ArrayList array = jsonHash["root"] as ArrayList;
        foreach (Hashtable table in array)
        {
            GoldShopData temp = new GoldShopData(table);
            try
            {
                m_data.Add(temp.InternalName.GetHashCode(), temp);
            }
            catch (System.Exception e)
            {
                Debug.LogError("GoldShop Error : " + temp.InternalName + "\n" + e.ToString());
            }
        }
    }

    public GoldShopData GetGoldShopData(string name)
    {
        GoldShopData data;
        // A null name throws here; a miss logs a warning and returns null.
        if (m_data.TryGetValue(name.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("GoldShopData Missing : " + name);
        return null;
    }

    /// <summary>
    /// Returns the dictionary's value view itself rather than a copy.
    /// </summary>
    public Dictionary<int, GoldShopData>.ValueCollection GetGoldShopDataList()
    {
        return m_data.Values;
    }
}
