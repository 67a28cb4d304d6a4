// Stands in for BillingResult of the Android plug-in: the outcome of a billing request.
public class BillingResult
{
    public BillingResult(bool success, string message, GooglePurchaseTemplate purchase = null)
    {
        IsSuccess = success;
        Message = message;
        Purchase = purchase;
    }

    public bool IsSuccess { get; private set; }
    public bool IsFailure { get { return !IsSuccess; } }
    public string Message { get; private set; }
    public GooglePurchaseTemplate Purchase { get; private set; }
}
