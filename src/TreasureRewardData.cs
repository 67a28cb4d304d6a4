/*
 * One candidate extra reward for a treasure box. BoxName links it to a box's InternalName, and
 * Ratio weights the draw. Cost is charged against the box's budget, and Reward is read from a
 * nested "Reward" object, which must be present.
 */
using System.Collections;
using UnityEngine;

public class TreasureRewardData
{
    public int ID { get; private set; }
    public string BoxName { get; private set; }
    public string InternalName { get; private set; }
    public float Ratio { get; private set; }
    public int Cost { get; private set; }
    public RewardData Reward { get; private set; }
    public TreasureRewardData(Hashtable rewardTable)
    {
        ID = ParseUtil.ConvertInt(rewardTable["ID"]);
        BoxName = rewardTable["BoxName"] as string;
        InternalName = rewardTable["InternalName"] as string;
        // Ratio and Cost go through ParseUtil. A row's Cost can be zero or negative, which
        // TreasureRewardDataManager handles.
        Ratio = ParseUtil.ConvertFloat(rewardTable["Ratio"]);
        Cost = ParseUtil.ConvertInt(rewardTable["Cost"]);
        Reward = new RewardData(rewardTable["Reward"] as Hashtable);
    }
}
