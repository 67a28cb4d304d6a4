/*
 * One treasure box row, holding display names and images, draw weights, a cost budget, gold and
 * cash ranges, and a price. The two random methods roll an amount inside an inclusive range and
 * turn it into a RewardData, or return null when the roll is zero.
 */
using System.Collections;
using UnityEngine;

public class TreasureBoxData
{
    /// <summary>
    /// Values count from 0 in order: TPT_GOLD is 0, TPT_CASH is 1 and TPT_MILEAGE is 2. The number
    /// in "Price" → "Type" is cast to this enum.
    /// </summary>
    public enum PriceType_e
    {
        TPT_GOLD,
        TPT_CASH,
        TPT_MILEAGE
    }

    public int ID { get; private set; }
    public string InternalName { get; private set; }
    public string DisplayName { get; private set; }
    /// <summary>
    /// Ratio and MileageRatio are the weights that TreasureBoxDataManager.GetFreeTreasureBox uses
    /// for normal and mileage draws.
    /// </summary>
    public float Ratio { get; private set; }
    public float MileageRatio { get; private set; }
    public string ClosedImage { get; private set; }
    public string OpenImage { get; private set; }

    /// <summary>
    /// Cost is the budget that TreasureBoxDataManager.OpenTreasureBox passes to the extra-reward
    /// draw.
    /// </summary>
    public int Cost { get; private set; }
    public int GoldMin { get; private set; }
    public int GoldMax { get; private set; }
    public int CashMin { get; private set; }
    public int CashMax { get; private set; }

    public RewardData GetRandomGoldReward()
    {
        // Unity's integer Random.Range excludes its upper bound, so the +1 makes GoldMax
        // reachable. With Min 10 and Max 20, the roll is 10 to 20. A roll of 0 returns null, so a
        // 0..0 range never gives gold.
        int amount = Random.Range(GoldMin, GoldMax + 1);

        if (amount == 0)
        {
            return null;
        }

        return new RewardData(REWARD_TYPE.RT_GOLD, amount.ToString(), string.Empty);
    }

    public RewardData GetRandomCashReward()
    {
        // Works the same way as the gold roll, but the result is typed RT_ESSENCE.
        int amount = Random.Range(CashMin, CashMax + 1);

        if (amount == 0)
        {
            return null;
        }

        return new RewardData(REWARD_TYPE.RT_ESSENCE, amount.ToString(), string.Empty);
    }

    public PriceType_e PriceType { get; private set; }
    public int PriceParam { get; private set; }

    public TreasureBoxData(Hashtable boxTable)
    {
        ID = ParseUtil.ConvertInt(boxTable["ID"]);
        InternalName = boxTable["InternalName"] as string;
        DisplayName = boxTable["DisplayName"] as string;
        Ratio = ParseUtil.ConvertFloat(boxTable["Ratio"]);
        MileageRatio = ParseUtil.ConvertFloat(boxTable["MileageRatio"]);
        ClosedImage = boxTable["ClosedImage"] as string;
        OpenImage = boxTable["OpenImage"] as string;
        Cost = ParseUtil.ConvertInt(boxTable["Cost"]);

        // "Gold", "Cash" and "Price" must each be nested objects. A missing one leaves the table
        // null, and the next index throws.
        Hashtable costTable = boxTable["Gold"] as Hashtable;
        GoldMin = ParseUtil.ConvertInt(costTable["Min"]);
        GoldMax = ParseUtil.ConvertInt(costTable["Max"]);

        Hashtable cashTable = boxTable["Cash"] as Hashtable;
        CashMin = ParseUtil.ConvertInt(cashTable["Min"]);
        CashMax = ParseUtil.ConvertInt(cashTable["Max"]);

        Hashtable priceTable = boxTable["Price"] as Hashtable;
        PriceType = (PriceType_e)ParseUtil.ConvertInt(priceTable["Type"]);
        PriceParam = ParseUtil.ConvertInt(priceTable["Param"]);
    }
}
