/*
 * Holds one gold-shop item read from a parsed table, with values converted through ParseUtil and
 * set only in the constructor; unlike the cash shop, Price is an integer and there is no purchase
 * code.
 */
using System.Collections;

public class GoldShopData
{
    public GoldShopData(Hashtable shopTable)
    {
        ID = ParseUtil.ConvertInt(shopTable["ID"], 0);
        InternalName = shopTable["InternalName"] as string;
        Amount = ParseUtil.ConvertInt(shopTable["Amount"], 0);
        Price = ParseUtil.ConvertInt(shopTable["Price"], 0);
        IsSale = ParseUtil.ConvertBool(shopTable["IsSale"], false);
        IconName = shopTable["IconName"] as string;
    }

    public int ID { get; private set; }
    public string InternalName { get; private set; }
    public int Amount { get; private set; }
    public int Price { get; private set; }
    public bool IsSale { get; private set; }
    public string IconName { get; private set; }
}
