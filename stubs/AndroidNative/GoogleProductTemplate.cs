// Stands in for GoogleProductTemplate of the Android plug-in: a product the store sells, with its price.
public class GoogleProductTemplate
{
    public GoogleProductTemplate(string sku, string localizedPrice)
    {
        SKU = sku;
        LocalizedPrice = localizedPrice;
    }

    public string SKU { get; private set; }
    public string LocalizedPrice { get; private set; }
}
