/*
 * Test component whose button handlers drive the social, network and Firebase singletons and write
 * messages to a UI Text. OnButton starts a social connect unless one is pending or already logged
 * in, and OnButton2 starts a server load. Each sets a flag that blocks repeat presses until its
 * finish callback clears it. OnButton3 passes a fixed JSON record to FirebaseManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FirebaseTest : MonoBehaviour
{
    public Text m_text;

    AndroidJavaObject m_managerObject;

    void Start()
    {
        // Clears the display so Log output starts from an empty text.
        m_text.text = String.Empty;
    }

    void Update()
    {
    }

    bool m_isActivatingFacebook = false;

    public void OnButton()
    {
        if (m_isActivatingFacebook)
            return;

        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
        {
            Log("FB is already logged in!");
            return;
        }

        // The handler is added on each connect; NetworkManager clears connectFinishedEvent once it
        // reports a finish.
        XCSingleton<NetworkManager>.instance.connectFinishedEvent += ConnectSocialFinished;
        XCSingleton<NetworkManager>.instance.ConnectSocial();

        m_isActivatingFacebook = true;
    }

    void ConnectSocialFinished(bool success, int state, string error)
    {
        m_isActivatingFacebook = false;
    }

    bool m_isLoadingFromServer = false;

    public void OnButton2()
    {
        if (m_isLoadingFromServer)
            return;

        m_isLoadingFromServer = true;

        // The handler is added on each accepted press; the flag keeps it to one pending load.
        XCSingleton<NetworkManager>.instance.loadAllFinishedEvent += LoadAllFromServerFinished;
        XCSingleton<NetworkManager>.instance.LoadAllFromServer();
    }

    void LoadAllFromServerFinished(bool success)
    {
        m_isLoadingFromServer = false;
    }

    string m_cachedJson;

    public void OnButton3()
    {
        // Fixed sample record, so LoadFromJson can run without a server.
        string json = "{\"info\":{\"last_heart_update_time\":0,\"card_mileage\":0,\"last_treasure_time\":636083290337582976,\"essence\":0,\"heart\":5,\"equipped_card\":0,\"gold\":0},\"user_id\":\"ExampleUserId000000000000001\"}";

        XCSingleton<FirebaseManager>.instance.LoadFromJson(json);
    }

    bool m_isClicked = true;

    public void Log(string log)
    {
        // Appends rather than replaces, so earlier messages stay visible, one per line.
        m_text.text += log + "\n";
    }
}
