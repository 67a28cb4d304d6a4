// Stands in for AN_Permission of the Android plug-in: the runtime permissions the game asks for.
public enum AN_Permission
{
    ACCESS_COARSE_LOCATION,
    WRITE_EXTERNAL_STORAGE,
}
