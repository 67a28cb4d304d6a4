// Stands in for IOSStoreKitRestoreResult of the iOS part of the plug-in: the outcome of restoring StoreKit purchases
// (only named as a handler's parameter type; no iOS store is reached).
public class IOSStoreKitRestoreResult : SA.Common.Models.Result
{
    public IOSStoreKitRestoreResult(bool succeeded) : base(succeeded)
    {
    }
}
