/*
 * Registers each cash-shop row under the hash code of its internal name and serves lookups by name
 * or the full set; a row that fails to register, such as one with a duplicate name, is logged and
 * skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CashShopDataManager
{
    private Dictionary<int, CashShopData> m_data = new Dictionary<int, CashShopData>();

    public CashShopDataManager(Hashtable jsonHash)
    {
        ArrayList array = jsonHash["root"] as ArrayList;
        foreach (Hashtable table in array)
        {
            CashShopData temp = new CashShopData(table);
            try
            {
                m_data.Add(temp.InternalName.GetHashCode(), temp);
            }
            catch (System.Exception e)
            {
                Debug.LogError("CashShop Error : " + temp.InternalName + "\n" + e.ToString());
            }
        }
    }

    public CashShopData GetCashShopData(string name)
    {
        CashShopData data;
        // The name must not be null, since its hash code is taken; a miss logs a warning and
        // returns null.
        if (m_data.TryGetValue(name.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("CashShopData Missing : " + name);
        return null;
    }

    public Dictionary<int, CashShopData>.ValueCollection GetCashShopDataList()
    {
        return m_data.Values;
    }
}
