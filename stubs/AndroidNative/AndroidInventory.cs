// Stands in for AndroidInventory of the Android plug-in: the products the store lists and the purchases not yet
// consumed.
using System.Collections.Generic;

public class AndroidInventory
{
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

    public bool IsProductPurchased(string SKU)
    {
        return Purchases.Exists(p => p.SKU == SKU);
    }
}
