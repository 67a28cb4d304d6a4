/*
 * Maps reward and price types to sprite names and localized labels for the UI, returning an empty
 * string for any type without a mapping. Labels come from DataManager's string table, and booster
 * or character icons come from its data tables.
 */
using UnityEngine;
using Protocol;

/// <summary>
/// Generic UI helper functions for rewards and prices.
/// </summary>

public static class GUICommon
{
	// reward_data_key.txt 에 추가되는 row 당 이쪽에도 항목을 추가해야 함
	public static string RewardTypeSpriteName(REWARD_TYPE type, string param1 = "", string param2="")
	{
		// Only booster and character rewards read param2, which they use as the data key; param1
		// is not read here.
		switch(type)
		{
		case REWARD_TYPE.RT_GOLD:
			return "gold_icon";
			
		case REWARD_TYPE.RT_ESSENCE:
			return "cash_icon";
			
		case REWARD_TYPE.RT_HEART:
			return "ilfe_icon";
			
		case REWARD_TYPE.RT_BOOSTER:
			BoosterData boosterData = DataManager.instance.Booster.GetBoosterData(param2);
			return boosterData.IconName; 
			
		case REWARD_TYPE.RT_CHAR:
			CharacterData characterData = DataManager.instance.Character.GetCharacterData(param2);
			return characterData.IconName; 			
			
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Only gold and essence have localized labels; every other reward type yields an empty string.
	/// </summary>
	public static string RewardTypeString(REWARD_TYPE type)
	{
		switch(type)
		{
		case REWARD_TYPE.RT_GOLD:
			return DataManager.instance.String.Get("common_reward_gold");
			
		case REWARD_TYPE.RT_ESSENCE:
			return DataManager.instance.String.Get("common_reward_essence");
			
		default:
			return string.Empty;
		}
	}
	
	public static string RewardToString(REWARD_TYPE type, string param1, string param2)
	{
		switch(type)
		{
		case REWARD_TYPE.RT_GOLD:
		case REWARD_TYPE.RT_ESSENCE:
		case REWARD_TYPE.RT_HEART:
		case REWARD_TYPE.RT_BOOSTER:
		case REWARD_TYPE.RT_CHAR:
			// Joins the type label and param1 with a space, so a gold reward with param1 "100"
			// gives the gold label followed by " 100".
			return RewardTypeString(type) + " " + param1;
			
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Essence prices use the same "cash_icon" sprite as essence rewards, and gold prices use
	/// "gold_icon".
	/// </summary>
	public static string GetBoosterPriceSpriteName(BoosterData.PRICE_TYPE priceType)
	{
		switch(priceType)
		{
		case BoosterData.PRICE_TYPE.BPT_ESSENCE:
			return "cash_icon";

		case BoosterData.PRICE_TYPE.BPT_GOLD:
			return "gold_icon";
		}
		return string.Empty;
	}	

	public static string GetTreasurePriceSpriteName(TreasureBoxData.PriceType_e priceType)
	{
		switch(priceType)
		{
		case TreasureBoxData.PriceType_e.TPT_CASH:
			return "cash_icon";
			
		case TreasureBoxData.PriceType_e.TPT_GOLD:
			return "gold_icon";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Cash prices reuse the essence reward label.
	/// </summary>
	public static string TreasurePriceTypeString(TreasureBoxData.PriceType_e type)
	{
		switch(type)
		{
		case TreasureBoxData.PriceType_e.TPT_GOLD:
			return DataManager.instance.String.Get("common_reward_gold");
		case TreasureBoxData.PriceType_e.TPT_CASH:
			return DataManager.instance.String.Get("common_reward_essence");
		default: return string.Empty;
		}
	}
	
}
