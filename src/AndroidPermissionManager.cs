/*
 * Runs a dialog-driven Android runtime permission flow. RequestPermissions checks the given
 * permissions and, if any is not granted, stores them and shows an explanatory dialog; closing it
 * calls OKRequestPermissions, which asks the system only for those still missing and waits on a
 * one-shot result handler. A denial shows a failure dialog whose completion quits the application.
 * IsPermissionManagerActive stays true while the flow is pending and is set false at each exit
 * point.
 */
using UnityEngine;
using System.Collections.Generic;




public class AndroidPermissionManager : MonoBehaviour {

    public bool IsPermissionManagerActive = true;
    private bool isShowGameOverWindow = false;
    
    public string permissionStartTitle = string.Empty;
    public string permissionStartDesc = string.Empty;
    public string permissionStartOK = string.Empty;  

    public string permissionFailedTitle = string.Empty;
    public string permissionFailedDesc = string.Empty;
    public string permissionFailedOK = string.Empty;  

    private AN_Permission[] requestPermissions;
    private static AndroidPermissionManager s_instance;

    /// <summary>
    /// Lazily creates a new GameObject carrying this component when no instance is stored; Awake
    /// then keeps that object alive across scene loads.
    /// </summary>
    public static AndroidPermissionManager instance {
        get {
            if (s_instance == null) {
                GameObject go = new GameObject();
                s_instance = go.AddComponent<AndroidPermissionManager>();
            }
            return s_instance;
        }
    }

	#region MonoCallbacks
    
	private void Awake() {        
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
	#endregion


    /**
    * Request android App Permissions
    * param list of target permissions
    */
    public void RequestPermissions(params AN_Permission[] permissions)
    {
        // Null or empty input ends the flow at once; for an empty array the loop never runs and
        // isAnyNotGranted stays false.
        if (permissions == null)
        {
            IsPermissionManagerActive = false;
            return;
        }

        bool isAnyNotGranted = false;

        for ( int i = 0; i < permissions.Length; ++i)
        {
            if (!PermissionsManager.IsPermissionGranted(permissions[i]))
            {
                isAnyNotGranted = true;
                break;
            }
        }

        if (!isAnyNotGranted)
        {
            IsPermissionManagerActive = false;
            return;
        }

        requestPermissions = permissions;

        var message = AndroidMessage.Create(permissionStartTitle, permissionStartDesc, permissionStartOK);
        message.ActionComplete += OKRequestPermissions;
    }
    
    void OKRequestPermissions(AndroidDialogResult result)
    {
        var toRequest = new List<AN_Permission>();
        // Grant state is checked again after the dialog closes, so only permissions still missing
        // at that moment are requested.
        for (int i = 0; i < requestPermissions.Length; i++)
        {
            if (!PermissionsManager.IsPermissionGranted(requestPermissions[i]))
            {
                toRequest.Add(requestPermissions[i]);
            }
        }

        if (toRequest.Count > 0)
        {
            // Subscribed before the request is sent; the handler unsubscribes itself, so it runs
            // once per request.
            PermissionsManager.ActionPermissionsRequestCompleted += HandleActionPermissionsRequestCompleted;
            PermissionsManager.Instance.RequestPermissions(toRequest.ToArray());
        }
        else
        {
            // isShowGameOverWindow is true here only if an earlier request result contained a
            // denial.
            if(isShowGameOverWindow)
            {
                OpenWindow();
            }
            else
            {
                IsPermissionManagerActive = false;
            }
        }
    }

   void HandleActionPermissionsRequestCompleted(AN_GrantPermissionsResult res)
   {
       PermissionsManager.ActionPermissionsRequestCompleted -= HandleActionPermissionsRequestCompleted;

       isShowGameOverWindow = false;

       // A single denied permission among the results is enough to show the failure dialog.
       foreach (KeyValuePair<AN_Permission, AN_PermissionState> p in res.RequestedPermissionsState)
       {
           if (p.Value == AN_PermissionState.Denied)
           {
               isShowGameOverWindow = true;
           }
       }

       if(isShowGameOverWindow)
       {
           OpenWindow();
       }
       else
       {
           IsPermissionManagerActive = false;
       }
   }

     public  void OpenWindow()
    {
        var message = AndroidMessage.Create(permissionFailedTitle, permissionFailedDesc, permissionFailedOK);
        // Any completion of this dialog quits; the dialog result is not inspected.
        message.ActionComplete += QuitGame;
    }

    public void QuitGame(AndroidDialogResult result)
    {
        IsPermissionManagerActive = false;
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        Application.Quit();
    }
}
