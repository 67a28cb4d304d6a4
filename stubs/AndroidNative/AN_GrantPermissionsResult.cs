// Stands in for AN_GrantPermissionsResult of the Android plug-in: the state of each permission a request asked for.
using System.Collections.Generic;

public class AN_GrantPermissionsResult
{
    public AN_GrantPermissionsResult(Dictionary<AN_Permission, AN_PermissionState> states)
    {
        RequestedPermissionsState = states;
    }

    public Dictionary<AN_Permission, AN_PermissionState> RequestedPermissionsState { get; private set; }
}
