/*
 * Loads star box definitions, stores them under the hash code of their internal name, and finds
 * them by name, by ID or by theme. Each StarBoxData resolves its GameThemeData lazily through
 * DataManager.instance.GameTheme, so the theme manager must be loaded before ThemeData is first
 * read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StarBoxDataManager
{
	Dictionary<int, StarBoxData> m_data = new Dictionary<int, StarBoxData>();
	Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

	public StarBoxDataManager(Hashtable jsonHash)
	{
		var root = jsonHash["root"] as ArrayList;
		
		foreach (var item in root)
		{
			var hash = item as Hashtable;
			var data = new StarBoxData(hash);

			// Duplicates and null names are logged and skipped. A row that passes the first Add
			// but fails the second stays in m_data.
			try
			{
				m_data.Add(data.InternalName.GetHashCode(), data);
				m_idToInternalName.Add(data.ID, data.InternalName);
			}
			catch (Exception e)
			{
				Debug.LogError("StarBox Error : " + data.InternalName + "\n" + e);
			}
		}
	}

    /// <summary>
    /// Returns "" for an unknown ID so the name lookup can hash it.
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

    public StarBoxData GetStarBoxData(int id)
    {
        return GetStarBoxData(GetInternalName(id));
    }

    /// <summary>
    /// name must not be null. A miss logs a warning and returns null.
    /// </summary>
    public StarBoxData GetStarBoxData(string name)
    {
        StarBoxData data;

        if (m_data.TryGetValue(name.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("StarBoxData Missing : " + name);
        return null;
    }

    /// <summary>
    /// A linear scan that returns the first box whose ThemeName equals themeName, in dictionary
    /// enumeration order. When nothing matches, it returns null without logging.
    /// </summary>
    public StarBoxData GetStarBoxDataInTheme(string themeName)
    {
        foreach (var box in m_data)
        {
            if (box.Value.ThemeName == themeName)
            {
                return box.Value;
            }
        }

        return null;
    }
}

public class StarBoxData
{
    public int ID { get; private set; }
    public string InternalName { get; private set; }
    public string ThemeName { get; private set; }
    public int NeedStar { get; private set; }

    /// <summary>
    /// The theme is looked up on first access and cached. A missing theme leaves m_themeData null,
    /// so every later access looks it up again and logs another warning.
    /// </summary>
    public GameThemeData ThemeData
    {
        get
        {
            if (m_themeData == null)
            {
                m_themeData = DataManager.instance.GameTheme.GetThemeData(ThemeName);
            }

            return m_themeData;
        }
    }
    public RewardData Reward { get; private set; }

    protected GameThemeData m_themeData;
    
    public StarBoxData(Hashtable boxTable)
    {
        ID = ParseUtil.ConvertInt(boxTable["ID"]);
        InternalName = boxTable["InternalName"] as string;
        ThemeName = boxTable["ThemeName"] as string;
        NeedStar = ParseUtil.ConvertInt(boxTable["NeedStar"]);
        // "Reward" must be a nested object. If it is missing, RewardData gets null and throws on
        // its first index.
        Reward = new RewardData(boxTable["Reward"] as Hashtable);
    }
}
