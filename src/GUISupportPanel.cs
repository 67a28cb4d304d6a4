/*
 * Support panel that opens and closes through animation messages, links to a help page chosen by
 * language, and claims a reward from a server. RequestSupport starts a coroutine that shows a
 * loading panel, posts the player's id and reads the reply as an amount. Zero shows a failure
 * message; any other amount is added as essence, saved and followed by a session-checked packet.
 * In both cases the loading panel and this panel close at the end.
 */
using UnityEngine;
using System.Collections;

public class GUISupportPanel : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void Open()
	{
        gameObject.SetActive(true);

        // DontRequireReceiver lets this go on when no component handles the animation message.
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
	}

	public void OnClose()
	{
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
	}

	public void ConnectToSupportPage()
	{
        // Only the "ko" language code gets the Korean page; every other code gets the English one.
        if(DataManager.instance.LanguageCode.Equals("ko"))
        {
            Application.OpenURL("https://support.example/hc/ko");
        }
        else
        {
            Application.OpenURL("https://support.example/hc/en-us");
        }
	}
	public void RequestSupport()
	{
		StartCoroutine(OnRequestSupport());
	}
	IEnumerator OnRequestSupport()
	{
		GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting, true);

		WWWForm form = new WWWForm();
		form.AddField("idx", PlayerPrefsData.VelrovoUUID);
        form.AddField("gameid", 1271);

		string url = "http://reward.example:33364/GameData/GameReward.aspx";
		WWW www = new WWW(url, form);

		// The request is polled once per frame until it completes.
		while(!www.isDone)
		{
			yield return null;
		}

		string result = www.text;

		// The reply is parsed with a default of 0, so a reply that is not a number takes the
		// failure branch.
		int amount = ParseUtil.ConvertInt(result, 0);
		if(amount == 0)
		{
            string title = DataManager.instance.String.Get("ui_synchronize_fail_btn");
			string message = DataManager.instance.String.Get("ui_inquiry_description2");
            GUISystemPanel.instance.OpenWithString(title, message);
		}
		else
		{
            string title = DataManager.instance.String.Get("ui_synchronize_success_btn");
            // The "%d" in the localized text is replaced with the amount, so an amount of 50 puts
            // "50" in the message.
            string message = DataManager.instance.String.Get("ui_inquiry_description3").Replace("%d", amount.ToString());
            GUISystemPanel.instance.OpenWithString(title, message);

			XCSingleton<UserDataManager>.instance.UserData.AddEssence(amount);
			XCSingleton<UserDataManager>.instance.SaveUserData();

			XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(delegate(bool success)
			{
				if (!success)
				{
					return;
				}

				// 메시지 구조 채운다
				c2s.GoldBuy sendPacket = new c2s.GoldBuy();
				sendPacket.session_key = XCSingleton<SessionManager>.instance.SessionKey;
				sendPacket.shop_id = 0;

				if (success)
				{
					XCSingleton<NetworkManager>.instance.SendPacket(sendPacket, null, false);
				}
			});
		}

		GUIServerLoadingPanel.instance.ClosePanel();

		OnClose();
	}
}
