// Stands in for GooglePlayResult of the Android plug-in: a Google Play request's outcome with its message.
public class GooglePlayResult : SA.Common.Models.Result
{
    public GooglePlayResult(bool succeeded, string message) : base(succeeded)
    {
        Message = message;
    }

    public string Message { get; private set; }
}
