/*
 * Activates a warning panel with an open animation. OnExit runs delFinishWarning once, clears it,
 * and then plays the close animation.
 */
using UnityEngine;

public class GUIiCloudWarning : MonoBehaviour
{
    public delegate void OnFinishWarning();
    public OnFinishWarning delFinishWarning = null;

    public void Open()
    {
        gameObject.SetActive(true);
        // SendMessage ignores the call if no component on this object handles it.
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public void OnExit()
    {
        if(delFinishWarning != null)
        {
            delFinishWarning();
            delFinishWarning = null;
        }

        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }
}
