// Stands in for the Google Play store behind AndroidInAppPurchaseManager.Client: it connects, lists the products of
// the game's own shop tables (each row's "AndroidCode" in Resources/MagneticPuzzle/GameData/CashShopData and
// PackageData, priced from its "Price"), and answers every purchase unpaid (cancelled) unless a test has set
// PayNextPurchase. Answers come a frame later.
using System;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public class AN_BillingClient : AN_InAppClient
{
    private static readonly string[] ShopTables = { "MagneticPuzzle/GameData/CashShopData", "MagneticPuzzle/GameData/PackageData" };

    private readonly MonoBehaviour m_host;

    public AN_BillingClient(MonoBehaviour host)
    {
        m_host = host;
        Inventory = new AndroidInventory();
    }

    public event Action<BillingResult> ActionBillingSetupFinished;
    public event Action<BillingResult> ActionProductConsumed;

    public AndroidInventory Inventory { get; private set; }
    public bool IsConnected { get; private set; }

    public void Connect()
    {
        IsConnected = true;
        AN_Java.Answer(m_host, () => { if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(true, "Setup successful.")); });
    }

    public void RetrieveProducDetails()
    {
        Inventory.Products.Clear();
        foreach (string table in ShopTables)
        {
            TextAsset asset = Resources.Load<TextAsset>(table);
            if (asset != null)
                AddProducts(JsonDocument.Parse(asset.text).RootElement);
        }
        AN_Java.Answer(m_host, () => AndroidInAppPurchaseManager.RetrieveProducsFinished(new BillingResult(true, "Products retrieved.")));
    }

    private void AddProducts(JsonElement element)
    {
        if (element.ValueKind == JsonValueKind.Array)
        {
            foreach (JsonElement item in element.EnumerateArray())
                AddProducts(item);
        }
        else if (element.ValueKind == JsonValueKind.Object)
        {
            JsonElement code, price;
            if (element.TryGetProperty("AndroidCode", out code) && code.ValueKind == JsonValueKind.String && code.GetString() != string.Empty
                && !Inventory.Products.Exists(p => p.SKU == code.GetString()))
            {
                double value = 0;
                if (element.TryGetProperty("Price", out price))
                    double.TryParse(price.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                // Every price here is "$" plus two decimals from the table's Price, and a missing
                // or unreadable Price gives $0.00, whereas Google Play reports each product's
                // price already formatted in the buyer's own store currency.
                Inventory.Products.Add(new GoogleProductTemplate(code.GetString(), "$" + value.ToString("0.00", CultureInfo.InvariantCulture)));
            }
            foreach (JsonProperty property in element.EnumerateObject())
                AddProducts(property.Value);
        }
    }

    // Only a test's own call sets this: the next purchase is paid (with a receipt no store signed).
    public bool PayNextPurchase;

    public void Purchase(string SKU)
    {
        if (!PayNextPurchase)
        {
            Debug.Log("Google Play billing: purchase of " + SKU + " cancelled (no payment here)");
            AN_Java.Answer(m_host, () => AndroidInAppPurchaseManager.ProductPurchased(new BillingResult(false, "User cancelled.")));
            return;
        }
        PayNextPurchase = false;
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate(SKU, "{\"productId\":\"" + SKU + "\",\"purchaseState\":0}", string.Empty);
        Inventory.Purchases.Add(purchase);
        AN_Java.Answer(m_host, () => AndroidInAppPurchaseManager.ProductPurchased(new BillingResult(true, "Purchased.", purchase)));
    }

    public void Consume(string SKU)
    {
        GooglePurchaseTemplate purchase = Inventory.Purchases.Find(p => p.SKU == SKU);
        BillingResult result = purchase != null ? new BillingResult(true, "Consumed.", purchase) : new BillingResult(false, "Item not owned.");
        Inventory.Purchases.Remove(purchase);
        AN_Java.Answer(m_host, () =>
        {
            if (ActionProductConsumed != null)
                ActionProductConsumed(result);
            AndroidInAppPurchaseManager.ProductConsumed(result);
        });
    }
}
