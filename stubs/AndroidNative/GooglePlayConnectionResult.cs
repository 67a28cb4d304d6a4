// Stands in for GooglePlayConnectionResult of the Android plug-in: the outcome of GooglePlayConnection.Connect.
public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(GP_ConnectionResultCode code)
    {
        this.code = code;
    }

    public GP_ConnectionResultCode code { get; private set; }
    public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}
