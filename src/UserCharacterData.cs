/*
 * Holds the player's character cards: count, level and experience per character, keyed by the
 * name's hash. The static character data is looked up lazily, and a per-character "new" flag is
 * kept in PlayerPrefsData. Cards are added through a merging method that gameplay and both the
 * binary and JSON readers use, so loading into a non-empty collection adds to card counts. Writers
 * produce count-prefixed binary records or a name-keyed JSON object, each followed by the save
 * time.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Collections;

// 캐릭터 정보.
public class CharacterCardInfo
{
    public string               CharacterName;
    /// <summary>
    /// Cache for CharacterData; it stays null until the first access.
    /// </summary>
    public CharacterData        m_characterData;

    public int                  Num;
    public int                  Level;
    public int                  Exp;

    public CharacterCardInfo(string charName, int num, int level, int exp)
    {
        CharacterName   = charName;
        Num             = num;
        Level           = level;
        Exp             = exp;
    }

    /// <summary>
    /// Stored outside this object in PlayerPrefsData, and each set saves immediately.
    /// </summary>
    public bool IsNew
    {
        get
        {
            return PlayerPrefsData.GetCharacterCardNewInfo(CharacterName);
        }
        set
        {
            PlayerPrefsData.SetCharacterCardNewInfo(CharacterName, value);
            PlayerPrefsData.SaveCharacterCardNewInfo();
        }
    }

    public CharacterData CharacterData
    {
        get
        {
            if (m_characterData == null)
            {
                m_characterData = DataManager.instance.Character.GetCharacterData(CharacterName);
            }
            return m_characterData;
        }
    }

    /// <summary>
    /// Returns the Card value of the next level's data as the requirement, or 0 at MaxLevel; e.g.
    /// Level 4 reads level 5's Card.
    /// </summary>
    public int GetNextLevelExp()
    {
        if (Level == DataManager.instance.CharacterLevel.MaxLevel)
        {
            return 0;
        }
        return DataManager.instance.CharacterLevel.GetLevelData(Level + 1).Card;

    }
}

// 캐릭터.
[Serializable]
public class UserCharacterData : IFileData
{
#region 멤버 변수.

    protected long m_lastModifiedTime;

    private Dictionary<int, CharacterCardInfo> m_characterInfos = new Dictionary<int, CharacterCardInfo>();
    public Dictionary<int, CharacterCardInfo> characterInfos { get { return m_characterInfos; } }
#endregion

#region 저장 불러오기.

    public void Clear()
    {
        m_characterInfos.Clear();
    }

    /// <summary>
    /// Merges into an existing card: Num is added, while level and exp replace the stored values
    /// only when above their defaults of 1 and 0, so a level-1, 0-exp record never lowers a card.
    /// E.g. an existing card with Num 2 and Level 3 plus AddCharacterInfo(name, 1) gives Num 3,
    /// Level 3.
    /// </summary>
    public void AddCharacterInfo(string charName, int num = 1, int level = 1, int exp = 0)
    {
        CharacterCardInfo characterInfo = GetCharacterInfo(charName);
        if (characterInfo != null)
        {
            characterInfo.Num += num;
            if (level > 1)
            {
                characterInfo.Level = level;
            }
            if (exp > 0)
            {
                characterInfo.Exp = exp;
            }
        }
        else
        {
            AddCharacterInfo(new CharacterCardInfo(charName, num, level, exp));
        }
    }

    private void AddCharacterInfo(CharacterCardInfo info)
    {
        // Throws on a duplicate name hash, so the public overload checks first.
        m_characterInfos.Add(info.CharacterName.GetHashCode(), info);
    }

    public CharacterCardInfo GetCharacterInfo(string charName)
    {
        if (charName == null)
            charName = string.Empty;

        CharacterCardInfo info;
        if (m_characterInfos.TryGetValue(charName.GetHashCode(), out info))
        {
            return info;
        }

        return null;
    }

    // 최후 저장 시간.
    public long LastModifiedTime { get { return m_lastModifiedTime; } }

    public void WriteTo(BinaryWriter writer)
    {
        // 캐릭터.
        writer.Write(m_characterInfos.Count);
        foreach (CharacterCardInfo info in m_characterInfos.Values)
        {
            writer.Write(info.CharacterName);
            writer.Write(info.Num);
            writer.Write(info.Level);
            writer.Write(info.Exp);
        }

        m_lastModifiedTime  = DateTime.UtcNow.Ticks;
        writer.Write(m_lastModifiedTime);
    }

    /// <summary>
    /// Loads through the merging AddCharacterInfo, so Num adds onto cards that already exist.
    /// </summary>
    public void ReadFrom(BinaryReader reader)
    {
        // 캐릭터.
        int count = reader.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            string name = reader.ReadString();
            int num     = reader.ReadInt32();
            int level   = reader.ReadInt32();
            int exp     = reader.ReadInt32();

            AddCharacterInfo(name, num, level, exp);
        }

        // 저장 시간.
        if (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            m_lastModifiedTime = reader.ReadInt64();
        }
    }

    public string WriteToJson()
    {
        Hashtable root = new Hashtable();

        // 캐릭터.
        foreach (CharacterCardInfo info in m_characterInfos.Values)
        {
            Hashtable table = new Hashtable();

            table.Add("character_name", info.CharacterName);
            table.Add("num", info.Num);
            table.Add("level", info.Level);
            table.Add("exp", info.Exp);

            root.Add(info.CharacterName, table);
        }

        // 저장.
        m_lastModifiedTime = DateTime.UtcNow.Ticks;
        root.Add("last_modified_time", m_lastModifiedTime);

        return MiniJSON.JsonEncode(root);
    }

    public void ReadFrom(Hashtable hashtable)
    {
        foreach (DictionaryEntry item in hashtable)
        {
            // Values that are not tables, such as last_modified_time, are skipped.
            if (item.Value.GetType() != typeof(Hashtable))
                continue;

            Hashtable table = item.Value as Hashtable;

            AddCharacterInfo(System.Convert.ToString(table["character_name"])
                           , System.Convert.ToInt32(table["num"])
                           , System.Convert.ToInt32(table["level"])
                           , System.Convert.ToInt32(table["exp"]));
        }

        // 저장 시간.
        m_lastModifiedTime = System.Convert.ToInt64(hashtable["last_modified_time"]);
    }
    #endregion
}
