/*
 * Wraps one character record read from a Hashtable and derives level-dependent skills and a
 * mileage figure from it. The skill lookups find this character's row in
 * Google2u.ClientCharacterData by InternalName. GetMileageConvertNum reads the shared DataManager
 * singleton, so its first use triggers data loading.
 */
using UnityEngine;

/// <summary>
/// Character data.
/// </summary>
public class CharacterData
{
    public int ID { get; private set; }
    public string InternalName { get; private set; }
    public string DispalyName { get; private set; }
    public int Grade { get; private set; }
    public string IconName { get; private set; }

    public CharacterData(System.Collections.Hashtable charTable)
    {
        ID = ParseUtil.ConvertInt(charTable["ID"], 0);
        InternalName = charTable["InternalName"] as string;
        // The DispalyName property is filled from the "DisplayName" key; `as string` gives null
        // when the key is missing or not a string.
        DispalyName = charTable["DisplayName"] as string;
        Grade = ParseUtil.ConvertInt(charTable["Grade"], 0);
        IconName = charTable["IconName"] as string;
    }

    /// <summary>
    ///レベルから発動スキルを取得する
    /// </summary>
    /// <returns>The active skill.</returns>
    /// <param name="level">Level.</param>
    public Google2u.CharacterSkillDataRow GetActiveSkill(int level)
    {
        Google2u.ClientCharacterDataRow row = Google2u.ClientCharacterData.Instance.GetRow(InternalName);
        // Every five levels move one entry further along the list, clamped to the last entry:
        // level 4 gives 0, level 12 gives 2, and level 40 with four entries gives 3.
        int index = Mathf.Clamp(Mathf.FloorToInt(level / 5f), 0, row._CharacterActiveSkills.Count - 1);
        if (row._CharacterActiveSkills[index] == "none")
        {
            return null;
        }

        return Google2u.CharacterSkillData.Instance.GetRow(row._CharacterActiveSkills[index]);
    }

    /// <summary>
    /// Levels the to passive skill.
    /// </summary>
    /// <returns>The to passive skill.</returns>
    /// <param name="level">Level.</param>
    public Google2u.CharacterSkillDataRow GetPassiveSkill(int level)
    {
        Google2u.ClientCharacterDataRow row = Google2u.ClientCharacterData.Instance.GetRow(InternalName);
        int index = Mathf.Clamp(Mathf.FloorToInt(level / 5f), 0, row._CharacterPassiveSkills.Count - 1);
        if (row._CharacterPassiveSkills[index] == "none")
        {
            return null;
        }

        return Google2u.CharacterSkillData.Instance.GetRow(row._CharacterPassiveSkills[index]);
    }

    /// <summary>
    /// グレードに応じたマイレージコンバート数
    /// </summary>
    /// <returns>The mileage convert number.</returns>
    public int GetMileageConvertNum()
    {
        // Grade minus the float constant makes this float arithmetic, rounded up at the end: Grade
        // 3 with MileageConstant 1.5 gives 3 * 1.5 = 4.5, returned as 5.
        float rv = Grade * (Grade - DataManager.instance.Common.MileageConstant);
        return Mathf.CeilToInt(rv);
    }
}
