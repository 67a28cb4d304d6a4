// Stands in for AN_PermissionState of the Android plug-in: the answer to a permission request.
public enum AN_PermissionState
{
    Granted,
    Denied,
}
