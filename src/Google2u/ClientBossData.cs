/*
 * Holds a fixed table of seven bosses. Each row has name, prefab and portrait texts, three integer
 * stats, a normal and a rage turn-scheduler text, and a description. ClientBossDataRow converts
 * the integer columns from text when it is built and serves every column back as text by position
 * or by name. ClientBossData builds all rows in its private constructor, exposes one lazily
 * created Instance, and looks rows up by rowIds value or by name, using the enum value as the Rows
 * index. The skill entries in the scheduler texts name members of BossSkillData.rowIds.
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
public class ClientBossDataRow : IGoogle2uRow {
    //Column Annotation:BossName:BossName(String)
    public string _BossName = null ;
    //Column Annotation:BossPrefabName:BossPrefabName(String)
    public string _BossPrefabName = null ;
    //Column Annotation:BossPortraitImageName:BossPortraitImageName(String)
    public string _BossPortraitImageName = null ;
    //Column Annotation:BossHP:BossHP(Int)
    public int _BossHP;
    //Column Annotation:BossTurnScheduler:BossTurnScheduler(String)
    public string _BossTurnScheduler = null ;
    //Column Annotation:RageBossHP:RageBossHP(Int)
    public int _RageBossHP;
    //Column Annotation:RestoreHPWhenRage:RestoreHPWhenRage(Int)
    public int _RestoreHPWhenRage;
    //Column Annotation:BossRageTurnScheduler:BossRageTurnScheduler(String)
    public string _BossRageTurnScheduler = null ;
    //Column Annotation:Description:Description(String)
    public string _Description = null ;

//Constructor
    public ClientBossDataRow (string __ID, string __BossName, string __BossPrefabName, string __BossPortraitImageName, string __BossHP, string __BossTurnScheduler, string __RageBossHP, string __RestoreHPWhenRage, string __BossRageTurnScheduler, string __Description) {
        _BossName = __BossName.Trim();
        _BossPrefabName = __BossPrefabName.Trim();
        _BossPortraitImageName = __BossPortraitImageName.Trim();
        int BossHPInt;
        // Example: the boss1 row passes "10", so _BossHP becomes 10. A text such as "ten" fails
        // the parse, and _BossHP stays at its default of 0.
        if (int.TryParse(__BossHP, NumberStyles.Any, CultureInfo.InvariantCulture, out BossHPInt)) {
            _BossHP = BossHPInt;
        } else {
            Debug.LogError("Failed To Convert _BossHP string: " + __BossHP + " to int");
        }
        _BossTurnScheduler = __BossTurnScheduler.Trim();
        // Parsed the same way as BossHP. In every row of the table this value is below BossHP, for
        // example 10 and 3 for boss1, although the constructor never compares the two.
        int RageBossHPInt;
        if (int.TryParse(__RageBossHP, NumberStyles.Any, CultureInfo.InvariantCulture, out RageBossHPInt)) {
            _RageBossHP = RageBossHPInt;
        } else {
            Debug.LogError("Failed To Convert _RageBossHP string: " + __RageBossHP + " to int");
        }
        // Every row in the table passes "0" here, so this field is 0 for all seven bosses.
        int RestoreHPWhenRageInt;
        if (int.TryParse(__RestoreHPWhenRage, NumberStyles.Any, CultureInfo.InvariantCulture, out RestoreHPWhenRageInt)) {
            _RestoreHPWhenRage = RestoreHPWhenRageInt;
        } else {
            Debug.LogError("Failed To Convert _RestoreHPWhenRage string: " + __RestoreHPWhenRage + " to int");
        }
        _BossRageTurnScheduler = __BossRageTurnScheduler.Trim();
        _Description = __Description.Trim();
    }
			public int Length { get { return 9;} }
			public string this[int i] { get { return GetStringDataByIndex(i);} }
			/// <summary>
			/// The integer columns at indexes 3, 5 and 6 are turned back into text with
			/// int.ToString, so a value read from "1,000" comes back as "1000". Indexes outside 0
			/// to 8 return string.Empty.
			/// </summary>
			public string GetStringDataByIndex(int index) {
				string ret = string.Empty;
				switch(index) {
					case 0: ret = _BossName.ToString(); break;
					case 1: ret = _BossPrefabName.ToString(); break;
					case 2: ret = _BossPortraitImageName.ToString(); break;
					case 3: ret = _BossHP.ToString(); break;
					case 4: ret = _BossTurnScheduler.ToString(); break;
					case 5: ret = _RageBossHP.ToString(); break;
					case 6: ret = _RestoreHPWhenRage.ToString(); break;
					case 7: ret = _BossRageTurnScheduler.ToString(); break;
					case 8: ret = _Description.ToString(); break;
				}
        		return ret;
			}
			
			/// <summary>
			/// Column names are matched exactly and case-sensitively. "BossHP" returns _BossHP as
			/// text, and any other name returns string.Empty.
			/// </summary>
			public string GetStringData(string colID) {
				string ret = string.Empty;
				switch(colID) {
					case "BossName": ret = _BossName.ToString(); break;
					case "BossPrefabName": ret = _BossPrefabName.ToString(); break;
					case "BossPortraitImageName": ret = _BossPortraitImageName.ToString(); break;
					case "BossHP": ret = _BossHP.ToString(); break;
					case "BossTurnScheduler": ret = _BossTurnScheduler.ToString(); break;
					case "RageBossHP": ret = _RageBossHP.ToString(); break;
					case "RestoreHPWhenRage": ret = _RestoreHPWhenRage.ToString(); break;
					case "BossRageTurnScheduler": ret = _BossRageTurnScheduler.ToString(); break;
					case "Description": ret = _Description.ToString(); break;
				}
        		return ret;
			}

    /// <summary>
    /// Joins all nine columns as brace-wrapped pairs, each followed by a space. The scheduler texts
    /// appear in full, so the result can be long.
    /// </summary>
    public override string ToString() {
        string strTemp = string.Empty; 
        strTemp += "{BossName : " + _BossName.ToString() + "} ";
        strTemp += "{BossPrefabName : " + _BossPrefabName.ToString() + "} ";
        strTemp += "{BossPortraitImageName : " + _BossPortraitImageName.ToString() + "} ";
        strTemp += "{BossHP : " + _BossHP.ToString() + "} ";
        strTemp += "{BossTurnScheduler : " + _BossTurnScheduler.ToString() + "} ";
        strTemp += "{RageBossHP : " + _RageBossHP.ToString() + "} ";
        strTemp += "{RestoreHPWhenRage : " + _RestoreHPWhenRage.ToString() + "} ";
        strTemp += "{BossRageTurnScheduler : " + _BossRageTurnScheduler.ToString() + "} ";
        strTemp += "{Description : " + _Description.ToString() + "} ";
        return strTemp;
    }
}

public sealed class ClientBossData : IGoogle2uDB {
    // Add Row ids
    public enum rowIds{
              /// <summary>
              /// The members boss1 to boss7 have values 0 to 6 and index Rows directly. For
              /// example, GetRow("boss3") returns the row built with prefab "FlowerShark_4".
              /// </summary>
              boss1
        ,     boss2
        ,     boss3
        ,     boss4
        ,     boss5
        ,     boss6
        ,     boss7
    }
    public string[] rowNames = {
      "boss1"
    , "boss2"
    , "boss3"
    , "boss4"
    , "boss5"
    , "boss6"
    , "boss7"
    };
    public List<ClientBossDataRow> Rows = new List<ClientBossDataRow>();
    /// <summary>
    /// The nested class's explicit static constructor delays building the table until Instance is
    /// first read. After that, the same object is returned each time.
    /// </summary>
    public static ClientBossData Instance {
        get { return NestedClientBossData.instance; }
    }
    private class NestedClientBossData {
        static NestedClientBossData() {
        }

        internal static readonly ClientBossData instance = new ClientBossData();
    }
    
    /// <summary>
    /// Rows are appended in rowIds order. After the id, the arguments follow the row constructor's
    /// order: name, prefab, portrait, HP text, turn scheduler, rage HP text, restore text, rage
    /// scheduler, description. The skill(...) entries name BossSkillData row ids such as
    /// boss1_skill1, and renaming a member there does not update these texts.
    /// </summary>
    private ClientBossData() {
            	
            	Rows.Add (new ClientBossDataRow("boss1", "Boss1Name", "BlackShark_2", "Boss1", "10", "none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);", "3", "0", "none();none();skill(\"boss1_skill2\",1.4);none();none();skill(\"boss1_skill2\",1.4);", "Boss1Description"));
            	Rows.Add (new ClientBossDataRow("boss2", "Boss2Name", "IcecreamShark_3", "Boss2", "13", "none();none();none();skill(\"boss2_skill1\",0.7);none();none();none();skill(\"boss2_skill1\",0.7);none();none();none();skill(\"boss2_skill1\",0.7);", "4", "0", "none();none();skill(\"boss2_skill2\",1.4);none();none();skill(\"boss2_skill2\",1.4);", "Boss2Description"));
            	Rows.Add (new ClientBossDataRow("boss3", "Boss3Name", "FlowerShark_4", "Boss3", "15", "none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);", "6", "0", "none();none();skill(\"boss1_skill2\",1.4);none();none();skill(\"boss1_skill2\",1.4);", "Boss3Description"));
            	Rows.Add (new ClientBossDataRow("boss4", "Boss4Name", "BullShark_1", "Boss4", "20", "none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);", "9", "0", "none();none();skill(\"boss1_skill2\",1.4);none();none();skill(\"boss1_skill2\",1.4);", "Boss4Description"));
            	Rows.Add (new ClientBossDataRow("boss5", "Boss5Name", "JungleShark_5", "Boss5", "23", "none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);", "10", "0", "none();none();skill(\"boss1_skill2\",1.4);none();none();skill(\"boss1_skill2\",1.4);", "Boss5Description"));
            	Rows.Add (new ClientBossDataRow("boss6", "Boss6Name", "ToyShark_6", "Boss6", "25", "none();none();none();skill(\"boss2_skill1\",0.7);none();none();none();skill(\"boss2_skill1\",0.7);none();none();none();skill(\"boss2_skill1\",0.7);", "11", "0", "none();none();skill(\"boss2_skill2\",1.4);none();none();skill(\"boss2_skill2\",1.4);", "Boss6Description"));
            	Rows.Add (new ClientBossDataRow("boss7", "Boss7Name", "BonnyShark_7", "Boss7", "26", "none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);none();none();none();skill(\"boss1_skill1\",0.7);", "12", "0", "none();none();skill(\"boss1_skill2\",1.4);none();none();skill(\"boss1_skill2\",1.4);", "Boss7Description"));
            	
    }
    /// <summary>
    /// Enum.Parse maps the name to its value, so "boss7" gives 6. A null, empty or unknown name, or
    /// a numeric string past 6, raises an ArgumentException subtype that is logged and returns
    /// null.
    /// </summary>
    public IGoogle2uRow GetGenRow (string in_RowString) {
		IGoogle2uRow ret = null;
		try {
			ret = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		}catch (System.ArgumentException) {
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
        return ret;
    }
    /// <summary>
    /// Casts the enum value straight to an index. An undeclared value such as (rowIds)7 makes the
    /// List indexer throw ArgumentOutOfRangeException to the caller.
    /// </summary>
    public IGoogle2uRow GetGenRow (rowIds in_RowID) {
		IGoogle2uRow ret = null;
		try {
			ret = Rows[(int)in_RowID];
		}catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
        return ret;
    }
    
    /// <summary>
    /// Same index lookup as GetGenRow(rowIds), typed so that fields like _BossHP can be read
    /// without a cast.
    /// </summary>
    public ClientBossDataRow GetRow (rowIds in_RowID) {
		ClientBossDataRow ret = null;
		try {
			ret = Rows[(int)in_RowID];
		}catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
        return ret;
    }
    
	/// <summary>
	/// Typed form of GetGenRow(string), with the same parsing, logging and null result for a bad
	/// name.
	/// </summary>
	public ClientBossDataRow GetRow (string in_RowString) {
		ClientBossDataRow ret = null;
		try {
			ret = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		}catch (System.ArgumentException) {
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
        return ret;
    }
    
}
}
