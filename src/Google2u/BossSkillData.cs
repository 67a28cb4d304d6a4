/*
 * Holds a fixed table of ten boss skill rows, each with a skill name, a play condition and a play
 * effect, all kept as text. BossSkillData builds every row in its private constructor and exposes
 * one lazily created Instance. Callers look rows up by a rowIds value or by that member's name,
 * and the enum value is used directly as the index into Rows. The rowIds members, rowNames and the
 * Rows.Add calls must therefore stay in the same order. BossSkillDataRow returns each column's
 * text either by position or by column name.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Google2u;
using Google2u.Conversion;

namespace Google2u {
[System.Serializable]
public class BossSkillDataRow : IGoogle2uRow {
    //Column Annotation:SkillName:SkillName(String)
    public string _SkillName = null ;
    //Column Annotation:PlayCondition:PlayCondition(String)
    public string _PlayCondition = null ;
    //Column Annotation:PlayEffect:PlayEffect(String)
    public string _PlayEffect = null ;

//Constructor
    public BossSkillDataRow (string __ID, string __SkillName, string __PlayCondition, string __PlayEffect) {
        _SkillName = __SkillName.Trim();
        _PlayCondition = __PlayCondition.Trim();
        _PlayEffect = __PlayEffect.Trim();
    }
			/// <summary>
			/// Column count, matching the three indexes 0 to 2 that GetStringDataByIndex and the
			/// indexer serve.
			/// </summary>
			public int Length { get { return 3;} }
			public string this[int i] { get { return GetStringDataByIndex(i);} }
			/// <summary>
			/// Maps a position to a column in declaration order. Any other index, whether negative
			/// or 3 and above, falls through the switch and returns string.Empty instead of
			/// throwing.
			/// </summary>
			public string GetStringDataByIndex(int index) {
				string ret = string.Empty;
				switch(index) {
					case 0: ret = _SkillName.ToString(); break;
					case 1: ret = _PlayCondition.ToString(); break;
					case 2: ret = _PlayEffect.ToString(); break;
				}
        		return ret;
			}
			
			/// <summary>
			/// Column names are matched exactly and case-sensitively, without the field's leading
			/// underscore. GetStringData("PlayEffect") returns _PlayEffect, while "playeffect" or
			/// an unknown name returns string.Empty.
			/// </summary>
			public string GetStringData(string colID) {
				string ret = string.Empty;
				switch(colID) {
					case "SkillName": ret = _SkillName.ToString(); break;
					case "PlayCondition": ret = _PlayCondition.ToString(); break;
					case "PlayEffect": ret = _PlayEffect.ToString(); break;
				}
        		return ret;
			}

    /// <summary>
    /// Produces one brace-wrapped pair per column, each followed by a space. For the
    /// skill_template3 row this gives "{SkillName : SkillTemplate3} {PlayCondition : } {PlayEffect
    /// : blocking_normal_attack(3);} ".
    /// </summary>
    public override string ToString() {
        string strTemp = string.Empty; 
        strTemp += "{SkillName : " + _SkillName.ToString() + "} ";
        strTemp += "{PlayCondition : " + _PlayCondition.ToString() + "} ";
        strTemp += "{PlayEffect : " + _PlayEffect.ToString() + "} ";
        return strTemp;
    }
}

public sealed class BossSkillData : IGoogle2uDB {
    // Add Row ids
    public enum rowIds{
            boss1_skill1
        ,     boss1_skill2
        ,     skill_template1
        ,     skill_template2
        ,     skill_template3
        ,     skill_template4
        ,     skill_template5
        ,     skill_template6
        ,     boss2_skill1
        ,     boss2_skill2
    }
    public string[] rowNames = {
      "boss1_skill1"
    , "boss1_skill2"
    , "skill_template1"
    , "skill_template2"
    , "skill_template3"
    , "skill_template4"
    , "skill_template5"
    , "skill_template6"
    , "boss2_skill1"
    , "boss2_skill2"
    };
    public List<BossSkillDataRow> Rows = new List<BossSkillDataRow>();
    /// <summary>
    /// The nested class's explicit static constructor stops the runtime from initializing the
    /// instance early. As a result, the table is built the first time Instance is read, and only
    /// once.
    /// </summary>
    public static BossSkillData Instance {
        get { return NestedBossSkillData.instance; }
    }
    private class NestedBossSkillData {
        static NestedBossSkillData() {
        }

        internal static readonly BossSkillData instance = new BossSkillData();
    }
    
    /// <summary>
    /// Rows are appended in rowIds order, which is what makes the enum-to-index cast in the lookups
    /// valid. PlayCondition may be an empty string, and no condition or effect text is parsed here.
    /// </summary>
    private BossSkillData() {
            	
            	Rows.Add (new BossSkillDataRow("boss1_skill1", "Boss1Skill1Name", "", "create_block(\"WaffleHP1\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"WaffleHP1\",1, range(\"random\"), range(cell(0,0,1)));"));
            	Rows.Add (new BossSkillDataRow("boss1_skill2", "Boss1Skill2Name", "", "create_block(\"Waffle\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"Waffle\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"Waffle\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"Waffle\",1, range(\"random\"), range(cell(0,0,1)));"));
            	Rows.Add (new BossSkillDataRow("skill_template1", "SkillTemplate1", "is_turn_number_bigger(5);is_turn_number_smaller(4);is_turn_number_equal(4);", "change_block_status(range(\"random\"), range(cell(0,0,1), \"unpickable\", 2);"));
            	Rows.Add (new BossSkillDataRow("skill_template2", "SkillTemplate2", "is_block_number_bigger(\"Block1\",2);is_block_number_smaller(\"Block1\",2);is_block_number_equal(\"Block1\",2);", "change_block_status(range(cell(2,3,1), range(cell(0,0,1), \"unmovable\", 3);"));
            	Rows.Add (new BossSkillDataRow("skill_template3", "SkillTemplate3", "", "blocking_normal_attack(3);"));
            	Rows.Add (new BossSkillDataRow("skill_template4", "SkillTemplate4", "", "blocking_special_attack(4);"));
            	Rows.Add (new BossSkillDataRow("skill_template5", "SkillTemplate5", "not_fever_mode(), only_fever_mode()", "decrease_fever_gauge(10);"));
            	Rows.Add (new BossSkillDataRow("skill_template6", "SkillTemplate6", "", "blocking_fever_gauge(2);"));
            	Rows.Add (new BossSkillDataRow("boss2_skill1", "Boss2Skill1Name", "", "create_block(\"InfectBlock\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"InfectBlock\",1, range(\"random\"), range(cell(0,0,1)));"));
            	Rows.Add (new BossSkillDataRow("boss2_skill2", "Boss2Skill2Name", "", "create_block(\"Waffle\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"Waffle\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"Waffle\",1, range(\"random\"), range(cell(0,0,1)));create_block(\"InfectBlock\",1, range(\"random\"), range(cell(0,0,1)));"));
            	
    }
    /// <summary>
    /// Enum.Parse matches member names case-sensitively, so "skill_template3" parses to 4 and
    /// returns Rows[4]. A null, empty or unknown name throws an ArgumentException subtype, which is
    /// logged and yields null. A numeric string such as "3" also parses and returns Rows[3]. A
    /// number past the end makes the indexer throw ArgumentOutOfRangeException, which is caught the
    /// same way.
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
    /// Indexes Rows directly with the enum value. A value outside the declared members, such as
    /// (rowIds)20, makes the List indexer throw ArgumentOutOfRangeException to the caller.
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
    /// Same lookup as GetGenRow(rowIds), but typed as BossSkillDataRow, so fields such as
    /// _PlayEffect can be reached without a cast.
    /// </summary>
    public BossSkillDataRow GetRow (rowIds in_RowID) {
		BossSkillDataRow ret = null;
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
	public BossSkillDataRow GetRow (string in_RowString) {
		BossSkillDataRow ret = null;
		try {
			ret = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		}catch (System.ArgumentException) {
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
        return ret;
    }
    
}
}
