/*
 * Holds one parsed row of stage data and gives its columns back as text. The constructor trims the
 * text fields, parses the skill gauge as an integer, and splits the two list columns into string
 * and float lists with invariant-culture number rules. The row is then read through its public
 * fields or through the index and name accessors, which format each field as a string again.
 */
using UnityEngine;
using System;
using Google2u;
using System.Collections.Generic;  // Lists
using System.Linq;// LINQ
using System.Globalization;

namespace Google2u
{
[Serializable]
public class ClientStageDataRow : IGoogle2uRow {
	public string _BackgroundObjectPrefabName;
	/// <summary>
	/// Stays 0 when the text does not parse.
	/// </summary>
	public int _MaxSkillGauge;
	public string _BossID;
	public string _StageOpenEffectType;
	public List<string> _StageOpenEffectParam;
	/// <summary>
	/// A piece that fails to parse is stored as NaN, so the later entries keep their positions.
	/// </summary>
	public List<float> _StageOpenEffectDurationParam;
	public string _PGSAchievekey;
	public string _GCAchievekey;
	/// <summary>
	/// The first argument is not kept in any field. Both lists are created first, so they exist
	/// even when their source text is empty.
	/// </summary>
	public ClientStageDataRow(string __ID,	string __BackgroundObjectPrefabName,	string __MaxSkillGauge,	string __BossID,	string __StageOpenEffectType,	string __StageOpenEffectParam,	string __StageOpenEffectDurationParam,	string __PGSAchievekey,	string __GCAchievekey) {
		_StageOpenEffectParam = new List<string> ();
		_StageOpenEffectDurationParam = new List<float>();
		_BackgroundObjectPrefabName = __BackgroundObjectPrefabName.Trim();
		int _MaxSkillGaugeInt;
		// NumberStyles.Any with the invariant culture accepts " 1,000 " as 1000. Text such as
		// "12a" only logs an error.
		if (Int32.TryParse(__MaxSkillGauge, NumberStyles.Any, CultureInfo.InvariantCulture, out _MaxSkillGaugeInt)) {
			_MaxSkillGauge = _MaxSkillGaugeInt;
		} else{
			Debug.LogError("Failed To Convert _MaxSkillGauge string: " + __MaxSkillGauge + " to int");
		}
		_BossID = __BossID.Trim();
		_StageOpenEffectType = __StageOpenEffectType.Trim();
		{
			// "a | b||c" splits into "a ", " b" and "c", dropping the empty piece, and is stored
			// as a, b, c.
			string[] list =__StageOpenEffectParam.Split("|".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			for(int i=0;i<list.Length;++i){
				_StageOpenEffectParam.Add(list[i].Trim());
			}
		} 
		{
			// Pieces are not trimmed, but NumberStyles.Any allows surrounding white space. So
			// "0.5, 1,,x" yields 0.5, 1 and NaN, with one error logged for "x".
			string[] list =__StageOpenEffectDurationParam.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			for(int i=0;i<list.Length;++i){
				float duration;
				if (float.TryParse(list[i], NumberStyles.Any, CultureInfo.InvariantCulture, out duration)) {
					_StageOpenEffectDurationParam.Add(duration);
				}
				else {
					_StageOpenEffectDurationParam.Add(float.NaN);
					Debug.LogError("Failed To Convert _StageOpenEffectDurationParam string: " + list[i] + " to float");
				}
			}
		} 
		_PGSAchievekey = __PGSAchievekey.Trim();
		_GCAchievekey = __GCAchievekey.Trim();
	}
	private static Dictionary<string, int> fd = null;
	public int Length
	{
		get
		{
			return 8;
		}
	}
	public string this [int i] {
		get {
			return GetStringDataByIndex(i);
		}
	}
	/// <summary>
	/// Index order follows the constructor's parameters after the ID. An index outside 0–7 returns
	/// an empty string.
	/// </summary>
	public string GetStringDataByIndex(int index) 
	{
		string colData = string.Empty;
		switch(index)
		{
		case 0:
			colData = _BackgroundObjectPrefabName.ToString();
			break;
		case 1:
			colData = _MaxSkillGauge.ToString();
			break;
		case 2:
			colData = _BossID.ToString();
			break;
		case 3:
			colData = _StageOpenEffectType.ToString();
			break;
		case 4:
			// Rejoining with '|' gives "a|b|c" for "a | b||c", so the trimmed spaces and the
			// dropped pieces do not come back.
			colData = string.Join("|", _StageOpenEffectParam.ToArray());
			break;
		case 5:
			colData = string.Join(",", _StageOpenEffectDurationParam.ToArray());
			break;
		case 6:
			colData = _PGSAchievekey.ToString();
			break;
		case 7:
			colData = _GCAchievekey.ToString();
			break;
		default:
			break;
		}
		return colData;
	}
	/// <summary>
	/// Column names must match exactly, including case. An unknown name returns an empty string.
	/// </summary>
	public string GetStringData(string colID){
		string colData= string.Empty;
		switch (colID) 
		{
		case "BackgroundObjectPrefabName":
			colData = _BackgroundObjectPrefabName.ToString();
			break;
		case "MaxSkillGauge":
			colData = _MaxSkillGauge.ToString();
			break;
		case "BossID":
			colData = _BossID.ToString();
			break;
		case "StageOpenEffectType":
			colData = _StageOpenEffectType.ToString();
			break;
		case "StageOpenEffectParam":
			colData = string.Join("|", _StageOpenEffectParam.ToArray());
			break;
		case "StageOpenEffectDurationParam":
			colData = string.Join(",", _StageOpenEffectDurationParam.ToArray());
			break;
		case "PGSAchievekey":
			colData = _PGSAchievekey.ToString();
			break;
		case "GCAchievekey":
			colData = _GCAchievekey.ToString();
			break;
		default:
			break;
		}
		return colData;
	}
	public override string ToString(){
		string str = string.Empty;
		str += "{" + "BackgroundObjectPrefabName" + " : " + _BackgroundObjectPrefabName.ToString()+ "} ";
		str += "{" + "MaxSkillGauge" + " : " + _MaxSkillGauge.ToString()+ "} ";
		str += "{" + "BossID" + " : " + _BossID.ToString()+ "} ";
		str += "{" + "StageOpenEffectType" + " : " + _StageOpenEffectType.ToString()+ "} ";
		str += "{" + "StageOpenEffectParam" + " : " + string.Join("|", _StageOpenEffectParam.ToArray())+ "} ";
		str += "{" + "StageOpenEffectDurationParam" + " : " + string.Join(",", _StageOpenEffectDurationParam.ToArray())+ "} ";
		str += "{" + "PGSAchievekey" + " : " + _PGSAchievekey.ToString()+ "} ";
		str += "{" + "GCAchievekey" + " : " + _GCAchievekey.ToString()+ "} ";
		return str;
	}
}
}
