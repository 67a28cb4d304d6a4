/*
 * Loads port definitions from a parsed JSON hashtable and serves them by internal name or numeric
 * ID. Each port is stored under the hash code of its internal name, and a second map turns an ID
 * into that name. ID lookups pass through the name map, so an unknown ID resolves to "" and then
 * misses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortDataManager
{
	Dictionary<int, PortData> m_data = new Dictionary<int, PortData>();
    Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

    public PortDataManager(Hashtable jsonHash)
    {
        var root = jsonHash["root"] as ArrayList;

        foreach (var item in root)
        {
            var hash = item as Hashtable;
            var data = new PortData(hash);

            // A duplicate or null name, or a duplicate ID, is logged and the row is skipped.
            try
            {
                m_data.Add(data.InternalName.GetHashCode(), data);
                m_idToInternalName.Add(data.ID, data.InternalName);
            }
            catch (Exception e)
            {
                Debug.LogError("Port Error : " + data.InternalName + "\n" + e);
            }
        }
    }
	
    /// <summary>
    /// Returns string.Empty for an unknown ID, so GetPortData(string) can still hash it.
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

    public PortData GetPortData(int id)
    {
        return GetPortData(GetInternalName(id));
    }

    /// <summary>
    /// name must not be null. A miss logs a warning and returns null.
    /// </summary>
    public PortData GetPortData(string name)
    {
        PortData data;

        if (m_data.TryGetValue(name.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("PortData Missing : " + name);
        return null;
    }

    /// <summary>
    /// Returns a live view of all ports in dictionary order.
    /// </summary>
    public Dictionary<int, PortData>.ValueCollection GetPortList()
    {
        return m_data.Values;
    }
}

public class PortData
{
    public int ID { get; private set; }
    public string InternalName { get; private set; }
    public string StartConditionStage { get; private set; }
    public int OpenMinutes { get; private set; }

    /// <summary>
    /// ID and OpenMinutes go through ParseUtil. The string fields are null when their keys are
    /// missing.
    /// </summary>
    public PortData(Hashtable portTable)
    {
        ID = ParseUtil.ConvertInt(portTable["ID"]);
        InternalName = portTable["InternalName"] as string;
        StartConditionStage = portTable["StartConditionStage"] as string;
        OpenMinutes = ParseUtil.ConvertInt(portTable["OpenMinutes"]);
    }
}
