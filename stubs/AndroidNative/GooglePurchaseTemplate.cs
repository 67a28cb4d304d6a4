// Stands in for GooglePurchaseTemplate of the Android plug-in: a paid purchase with the store's receipt.
public class GooglePurchaseTemplate
{
    public GooglePurchaseTemplate(string sku, string originalJson, string signature)
    {
        SKU = sku;
        OriginalJson = originalJson;
        Signature = signature;
    }

    public string SKU { get; private set; }
    public string OriginalJson { get; private set; }
    public string Signature { get; private set; }
}
