/*
 * Holds treasure boxes under the hash code of their internal name. It picks a free box by weight
 * and opens a box into a list of rewards. Opening combines the box's own random gold and cash with
 * extra rewards drawn by DataManager.instance.TreasureReward against the box's Cost.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class TreasureBoxDataManager
{
    private Dictionary<int, TreasureBoxData> m_data = new Dictionary<int, TreasureBoxData>();
    private Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();
    
    public TreasureBoxDataManager(Hashtable jsonHash)
    {
        var root = jsonHash["root"] as ArrayList;

        foreach (var item in root)
        {
            var hash = item as Hashtable;
            var data = new TreasureBoxData(hash);

            // A duplicate or null name, or a duplicate ID, is logged and the row is skipped.
            try
            {
                m_data.Add(data.InternalName.GetHashCode(), data);
                m_idToInternalName.Add(data.ID, data.InternalName);
            }
            catch (Exception e)
            {
                Debug.LogError("TreasureBox Error : " + data.InternalName + "\n" + e);
            }
        }
    }

    /// <summary>
    /// Returns "" for an unknown ID so the name lookup can hash it.
    /// </summary>
    public string GetInternalName(int id)
    {
        string internalName;

        if (m_idToInternalName.TryGetValue(id, out internalName))
        {
            return internalName;
        }

        return string.Empty;
    }

    public TreasureBoxData GetTreasureBoxData(int id)
    {
        return GetTreasureBoxData(GetInternalName(id));
    }

    /// <summary>
    /// name must not be null. A miss logs a warning and returns null.
    /// </summary>
    public TreasureBoxData GetTreasureBoxData(string name)
    {
        TreasureBoxData data;

        if (m_data.TryGetValue(name.GetHashCode(), out data))
        {
            return data;
        }

        Debug.LogWarning("TreasureBoxData Missing : " + name);
        return null;
    }

    public Dictionary<int, TreasureBoxData>.ValueCollection GetTreasureBoxList()
    {
        return m_data.Values;
    }

    /// <summary>
    /// Fills two arrays in the same dictionary order, so the index from MathUtil.PickRandomByRatio
    /// picks the box whose weight sat at that position. When isMileage is true, MileageRatio
    /// replaces Ratio as the weight.
    /// </summary>
    public TreasureBoxData GetFreeTreasureBox(bool isMileage = false)
    {
        var ratios = new float[m_data.Count];
        var dataList = new TreasureBoxData[m_data.Count];

        int count = 0;

        foreach (var data in GetTreasureBoxList())
        {
            ratios[count] = isMileage ? data.MileageRatio : data.Ratio;
            dataList[count] = data;
            count++;
        }

        int index = MathUtil.PickRandomByRatio(ratios);

        return dataList[index];
    }

    /// <summary>
    /// The result lists gold first, then cash, then the extra rewards in draw order. It can be
    /// empty when both rolls are zero and nothing fits the budget.
    /// </summary>
    public List<RewardData> OpenTreasureBox(TreasureBoxData boxData)
    {
        var rewards = new List<RewardData>();

        // The box's InternalName is matched against each reward row's BoxName, and the box's Cost
        // is the budget.
        var additionalRewards = DataManager.instance.TreasureReward.GetTreasureRandomReward(boxData.InternalName, boxData.Cost);

        var goldReward = boxData.GetRandomGoldReward();

        if (goldReward != null)
        {
            rewards.Add(goldReward);
        }

        var cashReward = boxData.GetRandomCashReward();

        if (cashReward != null)
        {
            rewards.Add(cashReward);
        }

        foreach (var reward in additionalRewards)
        {
            rewards.Add(reward.Reward);
        }

        return rewards;
    }
}
