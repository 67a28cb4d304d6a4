/*
 * Shows a ranking of the player and their social friends by score for one stage. SetStageData
 * keeps the stage, sets up the social button and, when logged in to Facebook, builds the rank list
 * from the friends' stage scores plus the player's own best score, sorted highest first. SetList
 * shows that list through a pool of list items. When not logged in the button starts a social
 * connection, whose result leads either to loading all data and reloading the lobby scene for a
 * new user, or to loading friends and refreshing the ranking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIFriendRankCtrl : MonoBehaviour {
    [Serializable]
    public class RankInfo {
        public int Score;
        /// <summary>
        /// Left null for the player's own entry; SetList uses that null to mark the row as the
        /// player's.
        /// </summary>
        public SocialManager.SocialFriend Friend;

        /// <summary>
        /// Sorts by descending score: a higher score returns -1 and comes first. Equal scores
        /// return 0, and List.Sort does not keep their order.
        /// </summary>
        public static int CompareRank(RankInfo rank1, RankInfo rank2) {
            if (rank1.Score > rank2.Score) {
                return -1;
            }
            else if (rank1.Score == rank2.Score) {
                return 0;
            }

            return 1;
        }
    }

    public GameObject m_listItemPrefab;
    public UIGrid m_grid;

    public UILabel m_socialBtnLabel;
    public GameObject m_descriptionLabel;

    private List<GUIFriendRankListItemCtrl> m_itemList = new List<GUIFriendRankListItemCtrl>();
    private List<RankInfo> m_rankList = new List<RankInfo>();

    /// <summary>
    /// Kept so that Refresh can rebuild the ranking after the friend list is loaded.
    /// </summary>
    private GameStageData m_stageData;

    public GUIFriendRankCtrl() {
    }

    void OnDestroy() {
        // Handlers are removed only when isNull is false; removing one that was never added has no
        // effect.
        if (!XCSingleton<NetworkManager>.isNull) {
            XCSingleton<NetworkManager>.instance.loadAllFinishedEvent -= LoadAllFinishedEvent;
            XCSingleton<NetworkManager>.instance.loadAllFinishedEvent -= LoadSocialFriendsFinishedEvent;
        }
    }

    void Refresh() {
        // Does nothing until SetStageData has been called once.
        if (m_stageData != null) {
            SetStageData(m_stageData);
        }
    }

    public void SetStageData(GameStageData gameStageData) {
        m_stageData = gameStageData;
        SetInfo();

        // When not logged in the list stays empty, so SetList hides every item.
        m_rankList.Clear();

        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn) {
            List<FriendInfo> friendList = XCSingleton<UserDataManager>.instance.Friend.GetFriendsStageData(gameStageData);
            StageClearInfo stageClearInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(gameStageData.InternalName);

            foreach (FriendInfo friendInfo in friendList) {
                SocialManager.SocialFriend friend = XCSingleton<SocialManager>.instance.GetFriend(friendInfo.UserName);
                FriendStageInfo friendStageInfo = friendInfo.GetStageInfo(gameStageData.ID);

                // A friend is only ranked when both the social profile and a score for this stage
                // are known.
                if ((friend != null) && (friendStageInfo != null)) {
                    RankInfo rankInfo = new RankInfo();
                    rankInfo.Score = friendStageInfo.Score;
                    rankInfo.Friend = friend;

                    m_rankList.Add(rankInfo);
                }
            }

            // The player is ranked only after clearing this stage once; without clear info the
            // entry is dropped.
            RankInfo me = new RankInfo();
            if (stageClearInfo != null) {
                me.Score = stageClearInfo.Score;
                m_rankList.Add(me);
            }

            m_rankList.Sort(RankInfo.CompareRank);
        }

        SetList();
    }

    /// <summary>
    /// When logged in the label gets the invite text, but the button holding it is hidden along
    /// with the description.
    /// </summary>
    public void SetInfo() {
        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn) {
            m_socialBtnLabel.text = DataManager.instance.String.Get("ui_invite");
            m_socialBtnLabel.transform.parent.gameObject.SetActive(false);
            m_descriptionLabel.SetActive(false);
        }
        else {
            m_socialBtnLabel.text = DataManager.instance.String.Get("ui_connect");
            m_socialBtnLabel.transform.parent.gameObject.SetActive(true);
            m_descriptionLabel.SetActive(true);
        }
    }

    /// <summary>
    /// Items are pooled: new ones are created only when the ranking is longer than any before, and
    /// leftover items are hidden rather than destroyed.
    /// </summary>
    void SetList() {
        for (int i = 0; i < m_rankList.Count; ++i) {
            if (i >= m_itemList.Count) {
                GUIFriendRankListItemCtrl item = ((GameObject)UnityEngine.Object.Instantiate(m_listItemPrefab)).GetComponent<GUIFriendRankListItemCtrl>();
                item.transform.parent = m_grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                m_itemList.Add(item);
            }

            RankInfo rankInfo = m_rankList[i];
            m_itemList[i].gameObject.SetActive(true);
            // Rank is the one-based position after sorting, so the top score gets 1.
            m_itemList[i].SetFriendData(i + 1, rankInfo.Friend, rankInfo.Score, rankInfo.Friend == null);
        }

        for (int i = m_rankList.Count; i < m_itemList.Count; ++i) {
            m_itemList[i].gameObject.SetActive(false);
        }

        m_grid.Reposition();
    }

    public void SocialBtnClicked() {
        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn) {
            XCSingleton<SocialManager>.instance.InviteFriends();
        }
        else {
            // Shows the connecting state before the request so the player sees it while
            // ConnectSocial runs.
            GUISocialConnectPanel.instance.SetSocialState(GUISocialConnectPanel.SocialState.Facebook);
            GUISocialConnectPanel.instance.OpenPanel(GUISocialConnectPanel.ConnectState.Connecting);
            XCSingleton<NetworkManager>.instance.ConnectSocial(ConnectSocialFinished);
        }
    }

    private void ConnectSocialFinished(bool success, int state, string error) {
        if (success) {
            // A new user loads all data from the server; an existing user only loads the friend
            // list.
            if (state == (int)c2s.Login.LoginState.NEW_USER) {
                // NetworkManager clears these handlers once it reports; removing first keeps a
                // second connect from adding another, and OnDestroy removes one left waiting.
                XCSingleton<NetworkManager>.instance.loadAllFinishedEvent -= LoadAllFinishedEvent;
                XCSingleton<NetworkManager>.instance.loadAllFinishedEvent += LoadAllFinishedEvent;
                XCSingleton<NetworkManager>.instance.LoadAllFromServer();
            }
            else {
                XCSingleton<NetworkManager>.instance.loadAllFinishedEvent -= LoadSocialFriendsFinishedEvent;
                XCSingleton<NetworkManager>.instance.loadAllFinishedEvent += LoadSocialFriendsFinishedEvent;
                XCSingleton<NetworkManager>.instance.LoadSocialFriends();
            }
        }
        else {
            GUISocialConnectPanel.instance.SetSocialState(GUISocialConnectPanel.SocialState.Facebook);
            GUISocialConnectPanel.instance.OpenPanel(GUISocialConnectPanel.ConnectState.Fail);
            return;
        }
    }

    private void LoadAllFinishedEvent(bool success) {
        if (!success) {
            GUISocialConnectPanel.instance.SetSocialState(GUISocialConnectPanel.SocialState.Facebook);
            GUISocialConnectPanel.instance.OpenPanel(GUISocialConnectPanel.ConnectState.Fail);
            return;
        }
        // The lobby scene is reloaded once the player presses OK on the success panel.
        GUISocialConnectPanel.instance.okBtnEvent += this.ReloadScene;
        GUISocialConnectPanel.instance.SetSocialState(GUISocialConnectPanel.SocialState.Facebook);
        GUISocialConnectPanel.instance.OpenPanel(GUISocialConnectPanel.ConnectState.Success);

        return;
    }

    private void ReloadScene() {
        GUILoadingCtrl.LoadLevel("LobbyScene");
    }

    private void LoadSocialFriendsFinishedEvent(bool success) {
        if (!success) {
            GUISocialConnectPanel.instance.SetSocialState(GUISocialConnectPanel.SocialState.Facebook);
            GUISocialConnectPanel.instance.OpenPanel(GUISocialConnectPanel.ConnectState.Fail);
            return;
        }
        GUISocialConnectPanel.instance.SetSocialState(GUISocialConnectPanel.SocialState.Facebook);
        GUISocialConnectPanel.instance.OpenPanel(GUISocialConnectPanel.ConnectState.Success);
        // Rebuilds the ranking for the stored stage now that the friends are loaded.
        Refresh();
    }
}
