/*
 * A localised string table for one language. The constructor reads each "root" row's "n" key as
 * the string ID and the column named by languageCode as its text. It stores the text under the
 * hash code of that ID. Get hashes a key the same way and returns an empty string when the key is
 * not found. The constants name keys that must match the "n" column.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StringData
{
	public const string SOCIAL_SEND_HEART_TITLE = "social_send_heart_title";
	public const string SOCIAL_SEND_HEART_MESSAGE = "social_send_heart_message";
	public const string SOCIAL_REQUEST_HEART_TITLE = "social_request_heart_title";
	public const string SOCIAL_REQUEST_HEART_MESSAGE = "social_request_heart_message";
	public const string MESSAGE_SEND_HEART = "message_send_heart";
	public const string MESSAGE_REQUEST_HEART = "message_request_heart";
    public const string UI_COMMON_CANCEL = "ui_common_cancel";
    public const string UI_COMMON_BUY = "ui_common_buy";
	public const string UI_MESSAGE_RECEIVE = "ui_message_receive";
	public const string UI_MESSAGE_SEND = "ui_message_send";
	public const string UI_CONNECT_SOCIAL_DESCRIPTION = "ui_connect_social_description";
	public const string UI_INVITE_FRIENDS_DESCRIPTION = "ui_invite_friends_description";
	public const string UI_CONNECT = "ui_connect";
	public const string UI_INVITE = "ui_invite";
	public const string UI_SEND_HEART = "ui_send_heart";
	public const string UI_REQUEST_HEART = "ui_request_heart";
	public const string UI_HEART_EMPTY_TITLE = "ui_heart_empty_title";
	public const string UI_HEART_REQUEST_TITLE = "ui_heart_request_title";
	public const string UI_HEART_EMPTY_DESCRIPTION = "ui_heart_empty_description";
	public const string UI_HEART_REQUEST_DESCRIPTION = "ui_heart_request_description";
	public const string UI_HEART_FULL = "ui_heart_full";
	public const string UI_NPC_BOOSTER_LOCK_STAGE_CLEAR = "ui_npc_booster_lock_stage_clear";
	public const string UI_NPC_BOOSTER_READY = "ui_npc_booster_ready";
	public const string UI_NPC_BOOSTER_MAX = "ui_npc_booster_max";
	public const string UI_NPC_BOOSTER_DONE = "ui_npc_booster_done";
	public const string UI_STAGE_BONUS_LEFT = "ui_stage_bonus_left";
    public const string UI_TREASURE_OPEN = "ui_treasure_open";
    public const string UI_YESORNO_BUY_TITLE = "ui_yesorno_buy_title";
    public const string UI_YESORNO_BUY_ASK = "ui_yesorno_buy_ask";

	/// <summary>
	/// Maps the hash code of a string ID to its text. Two IDs that share a hash code count as a
	/// duplicate.
	/// </summary>
	Dictionary<int, string> m_data = new Dictionary<int, string>();
	
	public StringData(Hashtable jsonHash, string languageCode)
	{
		var root = jsonHash["root"] as ArrayList;
		
		foreach (var item in root)
		{
			var hash = item as Hashtable;
			string internalName = hash["n"] as string;
			string text = hash[languageCode] as string;

			try
			{
				// A row with no text for this language stores "" rather than null, so Get returns
				// empty text for it without logging an error.
				if (string.IsNullOrEmpty(text))
				{
					text = string.Empty;
				}

				// A null "n" or a duplicate ID throws here. The catch logs it with the language
				// code, and the first stored text for that ID is kept.
				m_data.Add(internalName.GetHashCode(), text);
			}
			catch (Exception e)
			{
				Debug.LogError("String_" + languageCode + " Error : " + internalName + "\n" + e);
			}
		}
	}

	public string Get(string internalName)
	{
        // Guards against null before GetHashCode, returning "" with a warning instead of throwing.
        if (internalName == null)
        {
            Debug.LogWarning("String Missing : internalName is null");
            return string.Empty;
        }

	    string text;
		
		if (m_data.TryGetValue(internalName.GetHashCode(), out text))
		{
			return text;
		}
		
		// An unknown key is logged as an error and still yields "", so callers can show the result
		// without a null check.
		Debug.LogError("String Missing : " + internalName);
		return string.Empty;
	}
}
