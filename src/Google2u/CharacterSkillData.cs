/*
 * Holds a fixed table of thirteen character skill rows, each with a skill name, an effect text and
 * a description text. CharacterSkillData builds every row in its private constructor and hands out
 * one lazily created Instance. It finds rows by a rowIds value or by that member's name, using the
 * enum value as the list index. The enum, rowNames and the order of the Rows.Add calls must
 * therefore stay aligned. CharacterSkillDataRow returns each column as text by position or by
 * column name.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Google2u;
using Google2u.Conversion;

namespace Google2u {
[System.Serializable]
public class CharacterSkillDataRow : IGoogle2uRow {
    //Column Annotation:SkillName:SkillName(String)
    public string _SkillName = null ;
    //Column Annotation:PlayEffect:PlayEffect(String)
    public string _PlayEffect = null ;
    //Column Annotation:Desc:Desc(String)
    public string _Desc = null ;

//Constructor
    public CharacterSkillDataRow (string __ID, string __SkillName, string __PlayEffect, string __Desc) {
        _SkillName = __SkillName.Trim();
        _PlayEffect = __PlayEffect.Trim();
        _Desc = __Desc.Trim();
    }
			/// <summary>
			/// Three columns, served at indexes 0 to 2.
			/// </summary>
			public int Length { get { return 3;} }
			public string this[int i] { get { return GetStringDataByIndex(i);} }
			/// <summary>
			/// Index 1 is _PlayEffect and index 2 is _Desc. Any index outside 0 to 2 falls through
			/// and returns string.Empty.
			/// </summary>
			public string GetStringDataByIndex(int index) {
				string ret = string.Empty;
				switch(index) {
					case 0: ret = _SkillName.ToString(); break;
					case 1: ret = _PlayEffect.ToString(); break;
					case 2: ret = _Desc.ToString(); break;
				}
        		return ret;
			}
			
			/// <summary>
			/// Names are matched exactly and case-sensitively, without the underscore. "Desc"
			/// works, while "Description" or any other name returns string.Empty.
			/// </summary>
			public string GetStringData(string colID) {
				string ret = string.Empty;
				switch(colID) {
					case "SkillName": ret = _SkillName.ToString(); break;
					case "PlayEffect": ret = _PlayEffect.ToString(); break;
					case "Desc": ret = _Desc.ToString(); break;
				}
        		return ret;
			}

    /// <summary>
    /// Each column becomes a brace-wrapped pair followed by a space. The active_score_up_1 row,
    /// whose name is empty, gives "{SkillName : } {PlayEffect : score_up(300);} {Desc :
    /// skill_desc_active_score_up_1} ".
    /// </summary>
    public override string ToString() {
        string strTemp = string.Empty; 
        strTemp += "{SkillName : " + _SkillName.ToString() + "} ";
        strTemp += "{PlayEffect : " + _PlayEffect.ToString() + "} ";
        strTemp += "{Desc : " + _Desc.ToString() + "} ";
        return strTemp;
    }
}

public sealed class CharacterSkillData : IGoogle2uDB {
    // Add Row ids
    public enum rowIds{
            /// <summary>
            /// Values run from 0 to 12 in declaration order and double as Rows indexes. For
            /// example, passive_add_turn is 5, so GetRow(rowIds.passive_add_turn) returns the row
            /// whose effect is "add_turn(1);".
            /// </summary>
            active_score_up_1
        ,     active_score_up_2
        ,     active_create_block_column
        ,     active_create_block_row
        ,     active_attack_disturb_block_random_1
        ,     passive_add_turn
        ,     active_create_block_cross
        ,     active_create_block_33
        ,     active_attack_disturb_block_random_2
        ,     active_score_up_3
        ,     active_score_up_4
        ,     active_score_up_5
        ,     active_score_up_6
    }
    public string[] rowNames = {
      "active_score_up_1"
    , "active_score_up_2"
    , "active_create_block_column"
    , "active_create_block_row"
    , "active_attack_disturb_block_random_1"
    , "passive_add_turn"
    , "active_create_block_cross"
    , "active_create_block_33"
    , "active_attack_disturb_block_random_2"
    , "active_score_up_3"
    , "active_score_up_4"
    , "active_score_up_5"
    , "active_score_up_6"
    };
    public List<CharacterSkillDataRow> Rows = new List<CharacterSkillDataRow>();
    /// <summary>
    /// The instance is created by the nested class's initializer, whose explicit static constructor
    /// delays the build until Instance is first read. The table is then built once and shared by
    /// every caller.
    /// </summary>
    public static CharacterSkillData Instance {
        get { return NestedCharacterSkillData.instance; }
    }
    private class NestedCharacterSkillData {
        static NestedCharacterSkillData() {
        }

        internal static readonly CharacterSkillData instance = new CharacterSkillData();
    }
    
    /// <summary>
    /// Appends rows in rowIds order, so each row sits at its member's value. An empty SkillName, as
    /// in the first row, stays an empty string after trimming.
    /// </summary>
    private CharacterSkillData() {
            	
            	Rows.Add (new CharacterSkillDataRow("active_score_up_1", "", "score_up(300);", "skill_desc_active_score_up_1"));
            	Rows.Add (new CharacterSkillDataRow("active_score_up_2", "skill_name_active_score_up_1", "score_up(500);", "skill_desc_active_score_up_2"));
            	Rows.Add (new CharacterSkillDataRow("active_create_block_column", "skill_name_active_create_block_column", "create_block(\"ColumnBomb1\", range(\"random\"), range(cell(0,0,1)));", "skill_desc_active_create_block_column"));
            	Rows.Add (new CharacterSkillDataRow("active_create_block_row", "skill_name_active_create_block_row", "create_block(\"RowBomb1\", range(\"random\"), range(cell(0,0,1)));", "skill_desc_active_create_block_row"));
            	Rows.Add (new CharacterSkillDataRow("active_attack_disturb_block_random_1", "skill_name_active_attack_disturb_block_random_1", "attack_disturb_block(1, 1);", "skill_desc_active_attack_disturb_block_random_1"));
            	Rows.Add (new CharacterSkillDataRow("passive_add_turn", "skill_name_passive_add_turn", "add_turn(1);", "skill_desc_passive_add_turn"));
            	Rows.Add (new CharacterSkillDataRow("active_create_block_cross", "skill_name_active_create_block_cross", "create_block(\"CrossBomb1\", range(\"random\"), range(cell(0,0,1)));", "skill_desc_active_create_block_cross"));
            	Rows.Add (new CharacterSkillDataRow("active_create_block_33", "skill_name_active_create_block_33", "create_block(\"Bomb1\", range(\"random\"), range(cell(0,0,1)));", "skill_desc_active_create_block_33"));
            	Rows.Add (new CharacterSkillDataRow("active_attack_disturb_block_random_2", "skill_name_active_attack_disturb_block_random_2", "attack_disturb_block(2, 1);", "skill_desc_active_attack_disturb_block_random_2"));
            	Rows.Add (new CharacterSkillDataRow("active_score_up_3", "skill_name_active_score_up_3", "score_up(1000);", "skill_desc_active_score_up_3"));
            	Rows.Add (new CharacterSkillDataRow("active_score_up_4", "skill_name_active_score_up_4", "score_up(1700);", "skill_desc_active_score_up_4"));
            	Rows.Add (new CharacterSkillDataRow("active_score_up_5", "skill_name_active_score_up_5", "score_up(3500);", "skill_desc_active_score_up_5"));
            	Rows.Add (new CharacterSkillDataRow("active_score_up_6", "skill_name_active_score_up_6", "score_up(5000);", "skill_desc_active_score_up_6"));
            	
    }
    /// <summary>
    /// Enum.Parse yields the member's value, so "active_create_block_33" gives 7 and returns
    /// Rows[7]. A null, empty or unknown name, or a numeric string past 12, ends in an
    /// ArgumentException subtype that is logged and turns into a null result.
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
    /// An undeclared value such as (rowIds)13 makes the List indexer throw
    /// ArgumentOutOfRangeException, which reaches the caller.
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
    /// Same index lookup as GetGenRow(rowIds), returned as CharacterSkillDataRow so that its fields
    /// can be read directly.
    /// </summary>
    public CharacterSkillDataRow GetRow (rowIds in_RowID) {
		CharacterSkillDataRow ret = null;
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
	public CharacterSkillDataRow GetRow (string in_RowString) {
		CharacterSkillDataRow ret = null;
		try {
			ret = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		}catch (System.ArgumentException) {
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
        return ret;
    }
    
}
}
