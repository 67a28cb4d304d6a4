/*
 * Builds an in-memory table of game themes from a parsed JSON hashtable and answers lookups by
 * theme name. The constructor walks the "root" array and turns each row into a GameThemeData. It
 * stores each theme under the hash code of its internal name, and it also fills a map from numeric
 * ID to internal name. GetThemeData hashes the requested name the same way, so a theme is found
 * only by its exact internal name string.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameThemeDataManager
{
    /// <summary>
    /// Keyed by InternalName.GetHashCode() rather than by the string itself. Two names that share a
    /// hash code count as a duplicate, so the later row is logged and skipped.
    /// </summary>
    Dictionary<int, GameThemeData> m_data = new Dictionary<int, GameThemeData>();
    Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

    public GameThemeDataManager(Hashtable jsonHash)
    {
        var root = jsonHash["root"] as ArrayList;

        foreach (var item in root)
        {
            var hash = item as Hashtable;
            var data = new GameThemeData(hash);

            // A duplicate key in either Add throws, and so does a null InternalName. The catch
            // logs the row's name and moves on to the next row. If the first Add succeeds and the
            // second fails, the theme stays in m_data. The GameThemeData constructor runs before
            // the try, so exceptions it raises are not caught here.
            try
            {
                m_data.Add(data.InternalName.GetHashCode(), data);
                m_idToInternalName.Add(data.ID, data.InternalName);
            }
            catch (Exception e)
            {
                Debug.LogError("GameThemeData Error : " + data.InternalName + "\n" + e);
            }
        }
    }

    /// <summary>
    /// Returns the live dictionary, keyed by name hash code, so changes the caller makes affect
    /// later lookups.
    /// </summary>
    public Dictionary<int, GameThemeData> GetAllDatas()
    {
        return m_data;
    }

    /// <summary>
    /// themeName must not be null, because GetHashCode would throw. When nothing matches, this logs
    /// a warning and returns null.
    /// </summary>
    public GameThemeData GetThemeData(string themeName)
    {
        GameThemeData data;

        if (m_data.TryGetValue(themeName.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("GameThemeData Missing : " + themeName);
        return null;
    }

}

public class GameThemeData
{
    public int ID { get { return m_id; } }
    public string InternalName { get { return m_internalName; } }
    public string ThemeName { get { return m_themeName; } }
    public string ThemeDescription { get { return m_themeDescription; } }
    public string[] StageDatas { get { return m_stageDatas; } }
    public string BonusStage { get { return m_bonusStage; } }
    public string IconName { get { return m_iconName; } }
    public string BackgroundObjectPrefabName { get { return m_backgroundObjectPrefabName; } }
    public bool IsEventTheme { get { return m_isEventTheme; } }
    public string PrevThemeName { get; private set; }
    public string NextThemeName { get; private set; }

    private int m_id;
    private string m_internalName;
    private string m_themeName;
    private string m_themeDescription;
    private string[] m_stageDatas;
    private string m_bonusStage;
    private string m_iconName;
    private string m_backgroundObjectPrefabName;
    private bool m_isEventTheme;

    /// <summary>
    /// Each field is read from the row by its column key. String fields use `as`, so they become
    /// null when a key is absent. "Stage Data" is split on commas without trimming: "s1, s2" gives
    /// "s1" and " s2". A missing "Stage Data" throws.
    /// </summary>
    public GameThemeData(Hashtable table)
    {
        m_id = ParseUtil.ConvertInt(table["ID"]);
        m_internalName = table["Internal Name"] as string;
        m_themeName = table["#Theme Name"] as string;
        m_themeDescription = table["#Theme Description"] as string;
        m_stageDatas = (table["Stage Data"] as string).Split(',');
        m_bonusStage = table["Bonus Stage"] as string;
        m_iconName = table["IconName"] as string;
        m_backgroundObjectPrefabName = table["BackgroundObjectPrefabName"] as string;
        m_isEventTheme = ParseUtil.ConvertBool(table["IsEventTheme"]);
        PrevThemeName = table["Prev Theme"] as string;
        NextThemeName = table["Next Theme"] as string;
    }
}
