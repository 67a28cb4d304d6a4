/*
 * Groups treasure reward rows by the hash code of their box name. It draws weighted random rewards
 * for a box until the cost budget is used up or nothing left fits.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class TreasureRewardDataManager
{
    /// <summary>
    /// Each list holds a box's rows in file order.
    /// </summary>
    private Dictionary<int, List<TreasureRewardData>> m_data = new Dictionary<int, List<TreasureRewardData>>();

    public TreasureRewardDataManager(Hashtable jsonHash)
    {
        var root = jsonHash["root"] as ArrayList;

        foreach (var item in root)
        {
            var hash = item as Hashtable;
            var data = new TreasureRewardData(hash);

            try
            {
                // A null BoxName throws here, and the catch logs the row and skips it.
                if (!m_data.ContainsKey(data.BoxName.GetHashCode()))
                {
                    m_data.Add(data.BoxName.GetHashCode(), new List<TreasureRewardData>());
                }

                m_data[data.BoxName.GetHashCode()].Add(data);
            }
            catch (Exception e)
            {
                Debug.LogError("TreasureRewardData Error : " + data.InternalName + "\n" + e);
            }
        }
    }

    /// <summary>
    /// Example: budget 10, with A costing 4 and B costing 8, both at ratio 1. If B is drawn first,
    /// the budget drops to 2, both are pruned, and the result is [B]. If A is drawn, the budget
    /// drops to 6, B is pruned, A can be drawn again down to 2, and the result is [A, A]. A box
    /// with no rows, or a budget of 0 or less, gives an empty list.
    /// </summary>
    public List<TreasureRewardData> GetTreasureRandomReward(string boxName, int cost)
    {
        if (!m_data.ContainsKey(boxName.GetHashCode()))
        {
            return new List<TreasureRewardData>();
        }

        // Works on a copy, so pruning never changes the stored list.
        List<TreasureRewardData> source = new List<TreasureRewardData>(m_data[boxName.GetHashCode()]);
        List<TreasureRewardData> result = new List<TreasureRewardData>();

        // An item with a cost of zero or below never lowers the budget, so it is taken out of the
        // pool once picked and the loop still ends.
        while (cost > 0)
        {
            var picked = PickTreasureReward(source, cost);

            if (picked == null)
            {
                break;
            }

            cost -= picked.Cost;
            result.Add(picked);

            if (picked.Cost <= 0)
            {
                source.Remove(picked);
            }
        }

        return result;
    }

    /// <summary>
    /// First removes every entry costing more than the remaining budget, changing the caller's list
    /// in place. The budget only falls, so a removed entry never becomes affordable again. The i--
    /// re-checks the element that shifts into the freed slot.
    /// </summary>
    private TreasureRewardData PickTreasureReward(List<TreasureRewardData> source, int cost)
    {
        for (int i = 0; i < source.Count; i++)
        {
            if (source[i].Cost > cost)
            {
                source.RemoveAt(i--);
            }
        }

        if (source.Count == 0)
        {
            return null;
        }

        var ratioList = new float[source.Count];

        for (int i = 0; i < source.Count; i++)
        {
            ratioList[i] = source[i].Ratio;
        }

        // ratioList shares indices with the pruned source, so the returned index selects the
        // matching entry.
        int index = MathUtil.PickRandomByRatio(ratioList);

        return source[index];
    }
}
