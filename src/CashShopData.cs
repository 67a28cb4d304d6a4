/*
 * Holds one cash-shop product read from a parsed table; numbers and flags go through ParseUtil,
 * strings are taken as they come, and all properties are set only here.
 */
using System.Collections;

public class CashShopData
{
    public CashShopData(Hashtable shopTable)
    {
        ID = ParseUtil.ConvertInt(shopTable["ID"], 0);
        InternalName = shopTable["InternalName"] as string;
        Amount = ParseUtil.ConvertInt(shopTable["Amount"], 0);
        Price = ParseUtil.ConvertFloat(shopTable["Price"], 0f);
        IsSale = ParseUtil.ConvertBool(shopTable["IsSale"], false);
        // PurchaseCode comes from the AndroidCode key, not from a key of its own name.
        PurchaseCode = shopTable["AndroidCode"] as string;
        IconName = shopTable["IconName"] as string;
        IsPackage = ParseUtil.ConvertBool(shopTable["IsPackage"], false);
    }

    public int ID { get; private set; }
    public string InternalName { get; private set; }
    public int Amount { get; private set; }
    public float Price { get; private set; }
    public bool IsSale { get; private set; }
    public string PurchaseCode { get; private set; }
    public string IconName { get; private set; }
    public bool IsPackage { get; private set; }
}
