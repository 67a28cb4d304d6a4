/// <summary>
/// Common data.
/// </summary>
public class CommonData
{
    public int MaxHeart { get; private set; }
    public int HeartRefreshSeconds { get; private set; }
    public int TreasureOpenSeconds { get; private set; }
    public string TreasureOpenStage { get; private set; }
    public float PortPriceCash { get; private set; }
    public float PortPriceGold { get; private set; }
    public float PortPriceConstant { get; private set; }
    public int MileageMax { get; private set; }
    /// <summary>
    /// Read as a float and subtracted from a character's grade in
    /// CharacterData.GetMileageConvertNum.
    /// </summary>
    public float MileageConstant { get; private set; }

    public CommonData(System.Collections.Hashtable table)
    {
        // Every setter is private, so these values stay fixed once this constructor has read the
        // table.
        MaxHeart = ParseUtil.ConvertInt(table["MaxHeart"], 0);
        HeartRefreshSeconds = ParseUtil.ConvertInt(table["HeartRefreshSeconds"], 0);
        TreasureOpenSeconds = ParseUtil.ConvertInt(table["TreasureOpenSeconds"], 0);
        // Unlike its neighbours this is kept as a raw string; `as string` gives null when the key
        // is missing or is not a string.
        TreasureOpenStage = table["TreasureOpenStage"] as string;
        PortPriceCash = ParseUtil.ConvertFloat(table["PortPriceCash"], 0);
        PortPriceGold = ParseUtil.ConvertFloat(table["PortPriceGold"], 0);
        PortPriceConstant = ParseUtil.ConvertFloat(table["PortPriceConstant"], 0);
        MileageMax = ParseUtil.ConvertInt(table["MileageMax"], 0);
        MileageConstant = ParseUtil.ConvertFloat(table["MileageConstant"], 0);
    }
}
