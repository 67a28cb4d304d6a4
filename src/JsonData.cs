/*
 * Loads JSON text assets from Resources and defines row classes that copy fields out of parsed
 * Hashtables. Each constructor reads fixed column keys through ToString and int.Parse. A missing
 * key throws NullReferenceException, and a non-numeric value throws FormatException.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class JsonData
{
	public JsonData()
	{
	}

	public static string GetJsonText(string textName)
	{
		// The path is relative to a Resources folder and has no file extension. If no asset
		// exists, Load returns null and the ToString call throws.
		var texAsset = Resources.Load<TextAsset>("MagneticPuzzle/JsonData/" + textName);
		return texAsset.ToString();
	}
}

public class Internal_RewardDataJson
{
	public REWARD_TYPE Type;
	public string RewardName;
	public int Amount;

	public Internal_RewardDataJson(Hashtable hash)
	{
		// The numeric "Type" cell is cast straight to REWARD_TYPE with no range check.
		Type = (REWARD_TYPE)int.Parse(hash["Type"].ToString());
		RewardName = hash["#Reward Name"].ToString();
		Amount = int.Parse(hash["Amount"].ToString());
	}
}

public class ThemeDataJson
{
	public int ID;
	public string InternalName;
	public string ThemeName;
	public string ThemeDescription;
	public string BonusStageName;
	public List<string> StageNames = new List<string>();

	public ThemeDataJson(Hashtable hash)
	{
		ID = int.Parse(hash["ID"].ToString());
		InternalName = hash["Internal Name"].ToString();
		ThemeName = hash["#Theme Name"].ToString();
		ThemeDescription = hash["#Theme Description"].ToString();
		StageNames.Clear();
		string stageData = hash["Stage Data"].ToString();
		string[] stageDatas = stageData.Split(',');
		// Every space is removed from each comma-separated name, not only the outer ones: "stage
		// 1, stage2" becomes "stage1" and "stage2".
		for (int i = 0 ; i < stageDatas.Length ; ++i)
			StageNames.Add(stageDatas[i].Replace(" ", string.Empty));
		BonusStageName = hash["Bonus Stage"].ToString();
	}
}

public class StageDataJson
{
	public int ID;
	public int Theme;
	public int Step;
	public string InternalName;
	public string StageName;
	public string StageData;
	public STAGE_OPEN_CONDITION StageOpenConditionType;
	public string StageOpenConditionParamString;
	public int StageOpenConditionParamInt;

	List<int> ScoreLimits = new List<int>();
	List<Internal_RewardDataJson> RewardDatas = new List<Internal_RewardDataJson>();

	public StageDataJson(Hashtable hash)
	{
		ID = int.Parse(hash["ID"].ToString());
		Theme = int.Parse(hash["Theme"].ToString());
		Step = int.Parse(hash["Step"].ToString());
		InternalName = hash["Internal Name"].ToString();
		StageName = hash["#Stage Name"].ToString();
		StageData = hash["Stage Data"].ToString();
		// "Stage Open Condition" is a nested object. Its "Type", "Param String" and "Param Int"
		// keys must all be present, or this constructor throws.
		Hashtable tempHash = hash["Stage Open Condition"] as Hashtable;
		StageOpenConditionType = (STAGE_OPEN_CONDITION)int.Parse(tempHash["Type"].ToString());
		StageOpenConditionParamString = tempHash["Param String"].ToString();
		StageOpenConditionParamInt = int.Parse(tempHash["Param Int"].ToString());
		ScoreLimits.Clear();
		// "Score Limit" is an array of objects, each holding a "Score Value". Limits are added in
		// array order. A missing array throws when Count is read.
		ArrayList scoreLimitArray = hash["Score Limit"] as ArrayList;
		for (int i = 0 ; i < scoreLimitArray.Count ; ++i)
		{
			Hashtable tempHash2 = scoreLimitArray[i] as Hashtable;
			this.ScoreLimits.Add(int.Parse(tempHash2["Score Value"].ToString()));
		}
		RewardDatas.Clear();
		// Each "Reward" entry is handed to Internal_RewardDataJson as a Hashtable, so every entry
		// needs "Type", "#Reward Name" and "Amount".
		ArrayList rewardDataArray = hash["Reward"] as ArrayList;
		for (int i = 0 ; i < rewardDataArray.Count ; ++i)
			this.RewardDatas.Add(new Internal_RewardDataJson(rewardDataArray[i] as Hashtable));
	}
}

public class StringJson
{
	public string InternalName;
	public string Text;

	/// <summary>
	/// Maps one "Internal Name" key to its "Text". Both keys are required.
	/// </summary>
	public StringJson(Hashtable hash)
	{
		InternalName = hash["Internal Name"].ToString();
		Text = hash["Text"].ToString();
	}
}
