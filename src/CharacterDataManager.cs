/*
 * Indexes each character row under the hash code of its internal name, with a second map from
 * numeric ID to internal name, so a lookup by ID resolves the name first and then uses the name
 * map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterDataManager
{
    private Dictionary<int, CharacterData> m_data = new Dictionary<int, CharacterData>();
    private Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

    public CharacterDataManager(Hashtable jsonHash)
    {
        ArrayList array = jsonHash["root"] as ArrayList;
        foreach (Hashtable table in array)
        {
            CharacterData temp = new CharacterData(table);
            try
            {
                m_data.Add(temp.InternalName.GetHashCode(), temp);
                // If the name Add succeeds but the ID is a duplicate, this throws after the name
                // entry is stored, leaving that character reachable by name only.
                m_idToInternalName.Add(temp.ID, temp.InternalName);
            }
            catch (System.Exception e)
            {
                Debug.LogError("CharacterData Error : " + temp.InternalName + "\n" + e.ToString());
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

    public CharacterData GetCharacterData(int charId)
    {
        // An unknown ID yields string.Empty, which then goes through the name lookup like any
        // other name.
        return GetCharacterData(GetInternalName(charId));
    }

    public CharacterData GetCharacterData(string charName)
    {
        CharacterData data;
        if (m_data.TryGetValue(charName.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("CharacterData Missing : " + charName);
        return null;
    }

    public Dictionary<int, CharacterData>.ValueCollection GetCharacterDataList()
    {
        return m_data.Values;
    }
}
