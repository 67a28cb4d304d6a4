/*
 * Indexes every booster row of a parsed table under the hash code of its internal name, and keeps
 * a second map from numeric ID to internal name, so a lookup by ID goes through the name. Rows
 * that fail to register are logged and skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoosterDataManager
{
    private Dictionary<int, BoosterData> m_data = new Dictionary<int, BoosterData>();
    private Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

    public BoosterDataManager(Hashtable jsonHash)
    {
        ArrayList array = jsonHash["root"] as ArrayList;
        foreach (Hashtable table in array)
        {
            BoosterData temp = new BoosterData(table);
            // A duplicate name throws from the first Add and skips the row; a duplicate ID throws
            // from the second Add after the name entry is stored, so that row is found by name
            // only.
            try
            {
                m_data.Add(temp.InternalName.GetHashCode(), temp);
                m_idToInternalName.Add(temp.ID, temp.InternalName);
            }
            catch (System.Exception e)
            {
                Debug.LogError("BoosterData Error : " + temp.InternalName + "\n" + e.ToString());
            }
        }
    }

    public string GetInternalName(int id)
    {
        string internalName;
        if (m_idToInternalName.TryGetValue(id, out internalName))
        {
            return internalName;
        }

        return string.Empty;
    }

    public BoosterData GetBoosterData(int id)
    {
        return GetBoosterData(GetInternalName(id));
    }

    public BoosterData GetBoosterData(string name)
    {
        BoosterData data;
        if (m_data.TryGetValue(name.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("BoosterData Missing : " + name);
        return null;
    }

    public Dictionary<int, BoosterData>.ValueCollection GetBoosterList()
    {
        return m_data.Values;
    }
}
