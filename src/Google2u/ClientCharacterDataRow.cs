/*
 * Defines a row type for character data: name, prefab and portrait texts, a float skill delay,
 * five comma-separated list columns and a description. The constructor converts the delay text
 * into a float and splits each list column into trimmed items. When a column is read as text by
 * position or by name, the accessors join the lists back together with commas.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Xml.Serialization;
using System.Collections.Generic;
using Google2u;
using Google2u.Conversion;

namespace Google2u {
[System.Serializable]
public class ClientCharacterDataRow : IGoogle2uRow {
    //Column Annotation:CharacterName:CharacterName(String)
    public string _CharacterName = null ;
    //Column Annotation:CharacterPrefabName:CharacterPrefabName(String)
    public string _CharacterPrefabName = null ;
    //Column Annotation:CharacterPortraitImageName:CharacterPortraitImageName(String)
    public string _CharacterPortraitImageName = null ;
    //Column Annotation:CharacterSkillDelay:CharacterSkillDelay(Float)
    public float _CharacterSkillDelay;
    //Column Annotation:CharacterActiveSkillConditions:CharacterActiveSkillConditions(Array<String>)
    public List<string> _CharacterActiveSkillConditions;
    //Column Annotation:CharacterActiveSkills:CharacterActiveSkills(Array<String>)
    public List<string> _CharacterActiveSkills;
    //Column Annotation:CharacterActiveSkillParams:CharacterActiveSkillParams(Array<String>)
    public List<string> _CharacterActiveSkillParams;
    //Column Annotation:CharacterPassiveSkills:CharacterPassiveSkills(Array<String>)
    public List<string> _CharacterPassiveSkills;
    //Column Annotation:CharacterPassiveSkillParams:CharacterPassiveSkillParams(Array<String>)
    public List<string> _CharacterPassiveSkillParams;
    //Column Annotation:Description:Description(String)
    public string _Description = null ;

//Constructor
    public ClientCharacterDataRow (string __ID, string __CharacterName, string __CharacterPrefabName, string __CharacterPortraitImageName, string __CharacterSkillDelay, string __CharacterActiveSkillConditions, string __CharacterActiveSkills, string __CharacterActiveSkillParams, string __CharacterPassiveSkills, string __CharacterPassiveSkillParams, string __Description) {
        // The five lists are created before any parsing, so they are never null, even when a
        // column yields no items or the float parse fails.
        _CharacterActiveSkillConditions = new List<string>();
        _CharacterActiveSkills = new List<string>();
        _CharacterActiveSkillParams = new List<string>();
        _CharacterPassiveSkills = new List<string>();
        _CharacterPassiveSkillParams = new List<string>();
        _CharacterName = __CharacterName.Trim();
        _CharacterPrefabName = __CharacterPrefabName.Trim();
        _CharacterPortraitImageName = __CharacterPortraitImageName.Trim();
        float CharacterSkillDelayFloat;
        // The delay is parsed with NumberStyles.Any under the invariant culture, so "0.5" gives
        // 0.5. A comma counts as a thousands separator, so "1,5" gives 15. A failed parse,
        // including null, is logged and leaves the delay at 0.
        if (float.TryParse(__CharacterSkillDelay, NumberStyles.Any, CultureInfo.InvariantCulture, out CharacterSkillDelayFloat)) {
            _CharacterSkillDelay = CharacterSkillDelayFloat;
        } else {
            Debug.LogError("Failed To Convert _CharacterSkillDelay string: " + __CharacterSkillDelay + " to float");
        }
        // Splits on commas and drops only zero-length pieces, then trims each one. So "a,,b" and "
        // a , b " both give a and b, and an empty column gives an empty list. A piece made only of
        // spaces, as in "a, ,b", survives the split and is added as an empty string. A null
        // argument makes Split throw. Items cannot themselves contain commas.
        string[] __CharacterActiveSkillConditionsArray = __CharacterActiveSkillConditions.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        for(int i=0; i < __CharacterActiveSkillConditionsArray.Length; i++) {
            _CharacterActiveSkillConditions.Add(__CharacterActiveSkillConditionsArray[i].Trim());
        }
        // The other four list columns follow the same split-and-trim rule. Each list is filled on
        // its own, so nothing here makes the skill and parameter lists the same length.
        string[] __CharacterActiveSkillsArray = __CharacterActiveSkills.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        for(int i=0; i < __CharacterActiveSkillsArray.Length; i++) {
            _CharacterActiveSkills.Add(__CharacterActiveSkillsArray[i].Trim());
        }
        string[] __CharacterActiveSkillParamsArray = __CharacterActiveSkillParams.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        for(int i=0; i < __CharacterActiveSkillParamsArray.Length; i++) {
            _CharacterActiveSkillParams.Add(__CharacterActiveSkillParamsArray[i].Trim());
        }
        string[] __CharacterPassiveSkillsArray = __CharacterPassiveSkills.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        for(int i=0; i < __CharacterPassiveSkillsArray.Length; i++) {
            _CharacterPassiveSkills.Add(__CharacterPassiveSkillsArray[i].Trim());
        }
        string[] __CharacterPassiveSkillParamsArray = __CharacterPassiveSkillParams.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        for(int i=0; i < __CharacterPassiveSkillParamsArray.Length; i++) {
            _CharacterPassiveSkillParams.Add(__CharacterPassiveSkillParamsArray[i].Trim());
        }
        _Description = __Description.Trim();
    }
			/// <summary>
			/// Ten columns at indexes 0 to 9, with each list counted as one column.
			/// </summary>
			public int Length { get { return 10;} }
			public string this[int i] { get { return GetStringDataByIndex(i);} }
			/// <summary>
			/// List columns are rejoined with a bare comma, so " a , b " read in comes back as
			/// "a,b". The delay is formatted with the current culture, so it can print a comma as
			/// the decimal mark where that culture uses one. Other indexes return string.Empty.
			/// </summary>
			public string GetStringDataByIndex(int index) {
				string ret = string.Empty;
				switch(index) {
					case 0: ret = _CharacterName.ToString(); break;
					case 1: ret = _CharacterPrefabName.ToString(); break;
					case 2: ret = _CharacterPortraitImageName.ToString(); break;
					case 3: ret = _CharacterSkillDelay.ToString(); break;
					case 4: ret = string.Join(",", _CharacterActiveSkillConditions.ToArray()); break;
					case 5: ret = string.Join(",", _CharacterActiveSkills.ToArray()); break;
					case 6: ret = string.Join(",", _CharacterActiveSkillParams.ToArray()); break;
					case 7: ret = string.Join(",", _CharacterPassiveSkills.ToArray()); break;
					case 8: ret = string.Join(",", _CharacterPassiveSkillParams.ToArray()); break;
					case 9: ret = _Description.ToString(); break;
				}
        		return ret;
			}
			
			/// <summary>
			/// Names are matched exactly and case-sensitively, without the underscore. List columns
			/// return the same joined text as the indexer, and an unknown name returns
			/// string.Empty.
			/// </summary>
			public string GetStringData(string colID) {
				string ret = string.Empty;
				switch(colID) {
					case "CharacterName": ret = _CharacterName.ToString(); break;
					case "CharacterPrefabName": ret = _CharacterPrefabName.ToString(); break;
					case "CharacterPortraitImageName": ret = _CharacterPortraitImageName.ToString(); break;
					case "CharacterSkillDelay": ret = _CharacterSkillDelay.ToString(); break;
					case "CharacterActiveSkillConditions": ret = string.Join(",", _CharacterActiveSkillConditions.ToArray()); break;
					case "CharacterActiveSkills": ret = string.Join(",", _CharacterActiveSkills.ToArray()); break;
					case "CharacterActiveSkillParams": ret = string.Join(",", _CharacterActiveSkillParams.ToArray()); break;
					case "CharacterPassiveSkills": ret = string.Join(",", _CharacterPassiveSkills.ToArray()); break;
					case "CharacterPassiveSkillParams": ret = string.Join(",", _CharacterPassiveSkillParams.ToArray()); break;
					case "Description": ret = _Description.ToString(); break;
				}
        		return ret;
			}

    /// <summary>
    /// Each list appears as its comma-joined items, and an empty list shows as an empty value, for
    /// example "{CharacterPassiveSkills : } ".
    /// </summary>
    public override string ToString() {
        string strTemp = string.Empty; 
        strTemp += "{CharacterName : " + _CharacterName.ToString() + "} ";
        strTemp += "{CharacterPrefabName : " + _CharacterPrefabName.ToString() + "} ";
        strTemp += "{CharacterPortraitImageName : " + _CharacterPortraitImageName.ToString() + "} ";
        strTemp += "{CharacterSkillDelay : " + _CharacterSkillDelay.ToString() + "} ";
        strTemp += "{CharacterActiveSkillConditions : " + string.Join(",", _CharacterActiveSkillConditions.ToArray()) + "} ";
        strTemp += "{CharacterActiveSkills : " + string.Join(",", _CharacterActiveSkills.ToArray()) + "} ";
        strTemp += "{CharacterActiveSkillParams : " + string.Join(",", _CharacterActiveSkillParams.ToArray()) + "} ";
        strTemp += "{CharacterPassiveSkills : " + string.Join(",", _CharacterPassiveSkills.ToArray()) + "} ";
        strTemp += "{CharacterPassiveSkillParams : " + string.Join(",", _CharacterPassiveSkillParams.ToArray()) + "} ";
        strTemp += "{Description : " + _Description.ToString() + "} ";
        return strTemp;
    }
}
}
