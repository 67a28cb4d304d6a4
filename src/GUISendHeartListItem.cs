/*
 * One friend row. It shows the friend's name, loads the profile photo through a callback, and
 * forwards toggle changes to the owning panel.
 */
using UnityEngine;

public class GUISendHeartListItem : MonoBehaviour
{
    public UITexture m_profilePhoto;
    public UILabel m_nameLabel;
    public UIToggle m_toggle;

    GUISendHeart m_sendHeart;

    public void SetSendHeart(GUISendHeart sendHeart)
    {
        m_sendHeart = sendHeart;
    }

    /// <summary>
    /// Set by SetFriendInfo and read by GUISendHeart.Send for the friend's social ID.
    /// </summary>
    public SocialManager.SocialFriend FriendData { get; private set; }
    public void SetFriendInfo(SocialManager.SocialFriend friend)
    {
        FriendData = friend;
        m_nameLabel.text = friend.Name;
        friend.LoadProfilePhoto(LoadPhotoCallback);
    }

    void LoadPhotoCallback(Texture2D tex)
    {
        m_profilePhoto.mainTexture = tex;
    }

    public void ToggleChanged()
    {
        // Toggle changes before SetSendHeart has been called are ignored.
        if (null != m_sendHeart)
        {
            m_sendHeart.ItemSeleced();
        }
    }
}
