/*
 * Opens and closes the shop terms view by sending animation messages to components on this object.
 * Nothing happens if no component handles them.
 */
using UnityEngine;

public class GUIShopTermsCtrl : MonoBehaviour
{
    public void Open()
    {
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public void OnClose()
    {
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }
}
