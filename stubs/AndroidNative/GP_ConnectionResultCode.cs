// Stands in for GP_ConnectionResultCode of the Android plug-in: the code of a Google Play connection attempt.
public enum GP_ConnectionResultCode
{
    SUCCESS,
}
