/*
 * Shows one social request in the message list and acts on it when OK is pressed.
 * SetAppRequestInfo fills the icon and texts for a sent or requested heart and loads the sender's
 * profile photo. OKBtnClicked then applies the request, deletes it and tells the owning
 * GUIMenuPanel, which must have been set through SetMenuPanel first.
 */
using UnityEngine;
using System.Collections.Generic;
using SA.Common.Pattern;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Events;

public class GUIMessageListItem : MonoBehaviour 
{
	public UISprite m_messageTypeSprite;
	public UILabel m_messageLabel;
	public UILabel m_okBtnLabel;

	public UITexture m_profileTexture;
	
	private GUIMenuPanel m_menuPanel;

	public SocialMessageData SocialMessageData
	{
		get;
		private set;
	}

	public void SetMenuPanel(GUIMenuPanel panel)
	{
		m_menuPanel = panel;
	}

	public void SetAppRequestInfo(SocialMessageData message)
	{
		SocialMessageData = message;

		// Only the two heart types set widgets; any other type leaves the sprite and labels
		// unchanged. "&name" in the text is replaced with the sender's name.
		switch(message.Type)
		{
			case SocialMessageData.SocialMessageType.SendHeart:
				m_messageTypeSprite.spriteName = "ilfe_icon";
				m_messageLabel.text = DataManager.instance.String.Get("message_send_heart").Replace("&name", message.FromName);
				m_okBtnLabel.text = DataManager.instance.String.Get("ui_message_receive");
				break;
			case SocialMessageData.SocialMessageType.RequestHeart:
				m_messageTypeSprite.spriteName = "ilfe_icon";
				m_messageLabel.text = DataManager.instance.String.Get("message_request_heart").Replace("&name", message.FromName);
				m_okBtnLabel.text = DataManager.instance.String.Get("ui_message_send");
				break;
		}

		SocialManager.SocialFriend friend = (XCSingleton<SocialManager>.instance).GetFriend(message.FromID);
		// A sender who is not in the friend list gets a temporary SocialFriend built from the
		// request's id and name, so the photo still loads.
		if(friend == null)
		{
			friend = new SocialManager.SocialFriend(message.FromID, message.FromName);
		}

		friend.LoadProfilePhoto(LoadPhotoCallback);
	}

	private void LoadPhotoCallback(Texture2D texture)
	{
		m_profileTexture.mainTexture = texture;
	}

	public void OKBtnClicked()
	{
		ProcessSocialMessage();

		m_menuPanel.MessageListItemBtnClicked(this);
	}

	private void ProcessSocialMessage()
	{
		// A received heart adds one heart and saves; a heart request is answered by sending a
		// SendHeart request to that sender only.
		switch(SocialMessageData.Type)
		{
			case SocialMessageData.SocialMessageType.SendHeart:
                XCSingleton<UserDataManager>.instance.UserData.AddHeart(1);     // 하트 추가
                XCSingleton<UserDataManager>.instance.SaveUserData();
				break;
			case SocialMessageData.SocialMessageType.RequestHeart:

				string _inviteMessageHeader = DataManager.instance.String.Get("social_send_heart_message");
				string _inviteMessageTitle = DataManager.instance.String.Get("social_send_heart_title");
				string _inviteMessage = SocialMessageData.GetSocialMessageData(SocialMessageData.SocialMessageType.SendHeart);
				List<string> _frienIds = new List<string>();
				_frienIds.Add(SocialMessageData.FromID);

				XCSingleton<SocialManager>.instance.SendRequest(_inviteMessageHeader, _frienIds, _inviteMessage, _inviteMessageTitle);
				break;
		}

		// The request is deleted whatever its type, after the switch has acted on it.
		XCSingleton<SocialManager>.instance.DeleteRequest(SocialMessageData.ID);

		if(SocialMessageData.Type == SocialMessageData.SocialMessageType.SendHeart)
		{
			// Only received hearts are reported to the server, as a GoldBuy packet with shop_id 0
			// and the current session key, and only when the session check succeeds.
			XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((bool success) => {
				// 선물받기의 경우 서버로 골드 구매 경로로 보냄
				//접속이 정상적으로 되지 않아도 로컬 정보를 반영함.
				c2s.GoldBuy packet = new c2s.GoldBuy();
				packet.session_key = XCSingleton<SessionManager>.instance.SessionKey;
				packet.shop_id = 0;
				if(success)
				{
					XCSingleton<NetworkManager>.instance.SendPacket(packet, null, false);
				}
			});
		}
	}
}
