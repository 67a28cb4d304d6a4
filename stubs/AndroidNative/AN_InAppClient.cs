// Stands in for AN_InAppClient of the Android plug-in: the billing connection to the store.
using System;

public interface AN_InAppClient
{
    event Action<BillingResult> ActionBillingSetupFinished;
    event Action<BillingResult> ActionProductConsumed;

    AndroidInventory Inventory { get; }
    bool IsConnected { get; }

    void Connect();
    void RetrieveProducDetails();
    void Purchase(string SKU);
    void Consume(string SKU);
}
