/*
 * Shows a ranking of Facebook friends together with the player, either by last cleared stage or by
 * total stars. Enabling the panel switches to level mode. Each mode switch sets the two buttons'
 * states and calls Refresh, which builds a RankInfo for every friend found in both the user's
 * friend data and SocialManager, adds the player, sorts by score from highest to lowest and calls
 * SetList. SetList binds rows from a pool that only grows, and hides the rows it does not need.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIPanelFriendRanking : MonoBehaviour {

	public UIButton m_levelButton;
	public UIButton m_starButton;

	private List<GUIPanelFriendRankingListItem> m_itemList = new List<GUIPanelFriendRankingListItem>();
	public GameObject m_listItemPrefab;
	public UIGrid m_grid;

	private RANKING_MODE m_currentRankingMode;
	public enum RANKING_MODE{LEVEL_RANKING, STAR_RANKING,}

	/// <summary>
	/// This list is rebuilt on every Refresh; the player's entry is the one whose Friend is null.
	/// </summary>
	private List<RankInfo> m_rankList = new List<RankInfo>();

	private void OnEnable()
	{
		this.OnChangeToLevelRanking();
	}

	public void OpenPanel() {
		gameObject.SetActive(true);
	}
	
	public void OnChangeToLevelRanking() {
		m_currentRankingMode = RANKING_MODE.LEVEL_RANKING;
		
		// The button for the active mode is disabled so it cannot be chosen again; the other one
		// is enabled.
		m_levelButton.enabled = false;
		m_levelButton.SetState(UIButtonColor.State.Disabled, true);
		
		m_starButton.enabled = true;
		m_starButton.SetState(UIButtonColor.State.Normal, true);
		
		this.Refresh();
	}

	public void OnChangeToStarRanking() {
		m_currentRankingMode = RANKING_MODE.STAR_RANKING;
		
		m_levelButton.enabled = true;
		m_levelButton.SetState(UIButtonColor.State.Normal, true);
		
		m_starButton.enabled = false;
		m_starButton.SetState(UIButtonColor.State.Disabled, true);
		
		this.Refresh();
	}

	private void Refresh()
	{
		// If the player is not logged in, nothing is rebuilt and the rows already shown stay as
		// they are.
		if(!XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
			return;
		
		m_rankList.Clear();
		Dictionary<string, FriendInfo>.ValueCollection values = XCSingleton<UserDataManager>.instance.Friend.Friends.Values;
		foreach(FriendInfo data in values)
		{
			SocialManager.SocialFriend friend = XCSingleton<SocialManager>.instance.GetFriend(data.UserName);
			// Friends in the user data that SocialManager does not know are left out of the
			// ranking.
			if(null != friend)
			{
				RankInfo rankInfo = new RankInfo();
				
				if(m_currentRankingMode == RANKING_MODE.STAR_RANKING)
				{
					rankInfo.Score = data.UserAllStarNumber;
				}
				else if(m_currentRankingMode == RANKING_MODE.LEVEL_RANKING)
				{
					// In level mode the score is the stage ID, so stages rank by the size of their
					// ID.
					rankInfo.Score = data.LastClearedStageID;
				}
				
				rankInfo.EquippedCard = data.EquippedCard;
				rankInfo.Friend = friend;

				m_rankList.Add(rankInfo);
			}
		}
		
		// Friend stays null for the player's own entry, and SetList passes that on as the isMe
		// flag.
		RankInfo myRank = new RankInfo();
		if(m_currentRankingMode == RANKING_MODE.STAR_RANKING)
		{
			myRank.Score = XCSingleton<UserDataManager>.instance.StageClearData.GetAllStarNumber();
		}
		else if(m_currentRankingMode == RANKING_MODE.LEVEL_RANKING)
		{
			StageClearInfo info = XCSingleton<UserDataManager>.instance.StageClearData.GetLastStageClearInfo(null);
			// With no cleared stage the player's score stays 0.
			if(null != info) myRank.Score = info.GameStageData.ID;
		}
		
		myRank.EquippedCard = XCSingleton<UserDataManager>.instance.UserData.EquippedCard;
		
		m_rankList.Add(myRank);
		
		// List.Sort is not a stable sort, so entries with equal scores may come out in any order.
		m_rankList.Sort(RankInfo.CompareRank);
		
		this.SetList();
	}
	
	void SetList() {
		for(int i = 0; i < m_rankList.Count; ++i)
		{
			// Rows are created only when there are more ranks than existing rows, and then reused
			// on later refreshes.
			if(i >= m_itemList.Count)
			{
				GUIPanelFriendRankingListItem comp = (GameObject.Instantiate(m_listItemPrefab)as GameObject).GetComponent<GUIPanelFriendRankingListItem>();
				comp.transform.parent = m_grid.transform;
				comp.transform.localPosition = Vector3.zero;
				comp.transform.localRotation = Quaternion.identity;
				comp.transform.localScale = Vector3.one;
				
				m_itemList.Add(comp);
			}
			
			RankInfo info = m_rankList[i];
			m_itemList[i].gameObject.SetActive(true);
			// The rank is the position plus one, so equal scores still get different rank numbers.
			m_itemList[i].SetFriendData(i + 1, info.Friend, info.Score, info.Friend == null, m_currentRankingMode, info.EquippedCard);
		}
		
		// Rows beyond the current ranking are hidden, not destroyed.
		for(int i = m_rankList.Count; i < m_itemList.Count; ++i)
		{
			m_itemList[i].gameObject.SetActive(false);
		}
		
		m_grid.Reposition();
	}

	public void ClosePanel() {
		SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
	}

	[System.Serializable]
	public class RankInfo
	{
		public int Score;
		public int EquippedCard; 
		public SocialManager.SocialFriend Friend;

		/// <summary>
		/// Sorts from highest to lowest: with scores 30 and 12, this returns -1 and 30 comes first.
		/// </summary>
		public static int CompareRank(RankInfo rank1, RankInfo rank2)
		{
			if(rank1.Score > rank2.Score)
				return -1;
			
			if(rank1.Score == rank2.Score)
				return 0;
			
			return 1;
		}
	}
}
