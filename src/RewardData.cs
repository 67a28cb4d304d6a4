/*
 * One reward, made of a type and two string parameters, built either from a JSON row or directly
 * in code.
 */
using System;
using System.Collections;
using UnityEngine;

public class RewardData
{
    public REWARD_TYPE Type { get; private set; }
    public string Param1 { get; private set; }
    public string Param2 { get; private set; }
    
    /// <summary>
    /// "Type" is read as an int and cast. Param1 and Param2 are null when absent or not strings.
    /// </summary>
    public RewardData(Hashtable rewardTable)
    {
        Type = (REWARD_TYPE)ParseUtil.ConvertInt(rewardTable["Type"]);
        Param1 = rewardTable["Param1"] as string;
        Param2 = rewardTable["Param2"] as string;
    }

    /// <summary>
    /// Used for rewards made at runtime, such as treasure box gold and cash, whose amount is
    /// carried as text in Param1.
    /// </summary>
    public RewardData(REWARD_TYPE type, string param1, string param2)
    {
        Type = type;
        Param1 = param1;
        Param2 = param2;
    }
}
