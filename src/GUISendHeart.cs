/*
 * A friend picker for sending or requesting hearts. OpenPanel stores the mode, activates the
 * panel, and SetInfo sets the title and fills the rows. Rows are pooled: existing ones are reused,
 * extra ones are made from the prefab, and any surplus is hidden. Every row starts checked. The
 * select-all toggle pushes its value to all rows, and each row's toggle change calls ItemSeleced,
 * which recomputes select-all. Send gathers the social IDs of visible checked rows into one app
 * request. The panel closes only when that request reports success.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISendHeart : MonoBehaviour
{
    public enum Type
    {
        SendHeart,
        RequestHeart,
    }

    Type m_type;

    public UILabel m_titleLabel;
    public UIGrid m_grid;
    public GameObject m_listItemPrefab;
    public UIToggle m_selectAllToggle;

    List<GUISendHeartListItem> m_itemList = new List<GUISendHeartListItem>();

    public void SetInfo()
    {
        if (m_type == Type.SendHeart)
        {
            m_titleLabel.text = DataManager.instance.String.Get("ui_send_heart");
        }
        else
        {
            m_titleLabel.text = DataManager.instance.String.Get("ui_request_heart");
        }

        SetList();
    }

    void SetList()
    {
        int index = 0;
        foreach (SocialManager.SocialFriend friend in XCSingleton<SocialManager>.instance.FriendList)
        {
            // A new row is created only when the pool runs out. With 5 pooled rows and 7 friends,
            // 2 are created.
            if (index >= m_itemList.Count)
            {
                GUISendHeartListItem item = Object.Instantiate(m_listItemPrefab).GetComponent<GUISendHeartListItem>();
                // The local transform is reset after reparenting so the grid can lay the row out.
                item.transform.parent = m_grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                m_itemList.Add(item);
            }

            m_itemList[index].gameObject.SetActive(true);
            m_itemList[index].SetSendHeart(this);
            m_itemList[index].SetFriendInfo(friend);
            m_itemList[index].m_toggle.value = true;

            m_selectAllToggle.value = true;
            index++;
        }

        // Pooled rows past the friend count are hidden. With 3 friends and 7 rows, rows 3 to 6
        // hide.
        for (index = XCSingleton<SocialManager>.instance.FriendList.Count; index < m_itemList.Count; index++)
        {
            m_itemList[index].gameObject.SetActive(false);
        }

        m_grid.Reposition();
    }

    public void SelectAll()
    {
        bool check = m_selectAllToggle.value;

        // This also sets hidden rows. Only visible rows are counted by isAllSelected and Send.
        foreach (GUISendHeartListItem item in m_itemList)
        {
            item.m_toggle.value = check;
        }
    }

    /// <summary>
    /// True when every shown row is checked.
    /// </summary>
    private bool isAllSelected()
    {
        foreach (GUISendHeartListItem item in m_itemList)
        {
            if (item.gameObject.activeSelf && !item.m_toggle.value)
            {
                return false;
            }
        }
        return true;
    }

    public void ItemSeleced()
    {
        m_selectAllToggle.value = isAllSelected();
    }

    public void Send()
    {
        List<string> socialFriends = new List<string>();

        foreach (GUISendHeartListItem item in m_itemList)
        {
            if (item.gameObject.activeSelf && item.m_toggle.value)
            {
                socialFriends.Add(item.FriendData.SocialID);
            }
        }

		// If no friend is checked, nothing is sent.
		if (socialFriends.Count > 0)
		{
			if (m_type == Type.SendHeart)
	        {
	            string message = DataManager.instance.String.Get("social_send_heart_message");
	            string title = DataManager.instance.String.Get("social_send_heart_title");
	            string data = SocialMessageData.GetSocialMessageData(SocialMessageData.SocialMessageType.SendHeart);
	            XCSingleton<SocialManager>.instance.sendAppRequestFinishEvent += SendAppRequestFinished;
	            XCSingleton<SocialManager>.instance.SendRequest(message, socialFriends, data, title);
	        }
	        else
	        {
	            string message = DataManager.instance.String.Get("social_request_heart_message");
	            string title = DataManager.instance.String.Get("social_request_heart_title");
	            string data = SocialMessageData.GetSocialMessageData(SocialMessageData.SocialMessageType.RequestHeart);
	            XCSingleton<SocialManager>.instance.sendAppRequestFinishEvent += SendAppRequestFinished;
	            XCSingleton<SocialManager>.instance.SendRequest(message, socialFriends, data, title);
	        }
		}
    }

    /// <summary>
    /// On failure the panel stays open.
    /// </summary>
    void SendAppRequestFinished(bool success, string error)
    {
        if (success)
        {
            ClosePanel();
        }
    }

    public void OpenPanel(Type type)
    {
        m_type = type;

        gameObject.SetActive(true);

        SetInfo();
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
