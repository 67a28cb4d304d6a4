/*
 * Fills one ranking row with a rank, score, name and profile photo, drawn either for the player or
 * for a friend.
 */
using UnityEngine;

public class GUIFriendRankListItemCtrl : MonoBehaviour {
    public UITexture m_profilePhoto;
    public UILabel m_rankLabel;
    public UILabel m_nameLabel;
    public UILabel m_scoreLabel;
    public UISprite m_boxLineSprite;

    public GUIFriendRankListItemCtrl() {
    }

    /// <summary>
    /// When isMe is true the friend argument is not read, so it may be null.
    /// </summary>
    public void SetFriendData(int rank, SocialManager.SocialFriend friend, int score, bool isMe = false) {
        m_rankLabel.text = rank.ToString();
        m_scoreLabel.text = score.ToString();

        if (isMe) {
            // The player's row takes the name and photo from SocialManager and uses the
            // "box_line2" frame.
            m_nameLabel.text = XCSingleton<SocialManager>.instance.UserName;
            XCSingleton<SocialManager>.instance.LoadProfilePhoto(LoadPhotoCallback);
            m_boxLineSprite.spriteName = "box_line2";
        }
        else {
            m_nameLabel.text = friend.Name;
            friend.LoadProfilePhoto(LoadPhotoCallback);
            m_boxLineSprite.spriteName = "box_line";
        }
    }

    /// <summary>
    /// The photo is applied whenever the load calls back, not inside SetFriendData.
    /// </summary>
    void LoadPhotoCallback(Texture2D tex) {
        m_profilePhoto.mainTexture = tex;
    }
}
