/*
 * Fills one row of the friend ranking: rank number, a score or stage text depending on the mode,
 * the equipped card's portrait with one grade star, the name and profile photo, and a medal for
 * the top three places.
 */
using UnityEngine;

public class GUIPanelFriendRankingListItem : MonoBehaviour {
	
	public UITexture m_profilePhoto;

	public UITexture m_characterCard;
	public GameObject[] m_characterCardStar;
	
	public UILabel m_rankLabel;
	public UILabel m_nameLabel;
	public UILabel m_scoreLabel;
	public UILabel m_levelLabel;
	
	public GameObject m_scoreGameObject;
	public GameObject m_levelGameObject;
	
	public UISprite m_rankMedalSprite;
	
	public void SetFriendData(int rank, SocialManager.SocialFriend friend, int score, bool isMe = false, 
		GUIPanelFriendRanking.RANKING_MODE mode = GUIPanelFriendRanking.RANKING_MODE.LEVEL_RANKING,
		int equippedCard = 0)
	{
		m_rankLabel.text = rank.ToString();
		
		if(mode == GUIPanelFriendRanking.RANKING_MODE.STAR_RANKING)
		{
			m_levelGameObject.SetActive(false);
			m_scoreGameObject.SetActive(true);
			
			m_scoreLabel.text = score.ToString();
		}
		else if(mode == GUIPanelFriendRanking.RANKING_MODE.LEVEL_RANKING)
		{
			m_levelGameObject.SetActive(true);
			m_scoreGameObject.SetActive(false);
			
			m_levelLabel.text = string.Empty;
			// In level mode the score is a stage ID; an unknown ID leaves the label empty.
			GameStageData stageData = DataManager.instance.GameStage.GetStageData(score);
			if(null != stageData)
			{
				m_levelLabel.text = DataManager.instance.String.Get(stageData.UIName) + " Clear!";
			}
		}

		// An equipped card of 0 means no card, so the portrait is cleared and every star is
		// hidden.
		if(0 == equippedCard) {
			m_characterCard.mainTexture = null;
			for(int i = 0; i < m_characterCardStar.Length; ++i) {
				if(null == m_characterCardStar[i])
					continue;
				
				m_characterCardStar[i].SetActive(false);
			}
		}
		else {
			CharacterData characterData = DataManager.instance.Character.GetCharacterData(equippedCard);
			if(null != characterData) {
				// The portrait file name comes from the client character data row that matches the
				// character's InternalName.
				Google2u.ClientCharacterDataRow characterRow = Google2u.ClientCharacterData.Instance.GetRow(characterData.InternalName);
				if(null != characterRow) {
					m_characterCard.mainTexture = (Texture)Resources.Load("MagneticPuzzle/Images/Card/" + characterRow._CharacterPortraitImageName);
				}
			}

			for(int i = 0; i < m_characterCardStar.Length; ++i) {
				if(null == m_characterCardStar[i])
					continue;
				
				// Only the star at index Grade - 1 is shown; grade 3 lights the third. A grade
				// outside the array shows no star.
				if(null != characterData && i == characterData.Grade - 1) {
					m_characterCardStar[i].SetActive(true);
				}
				else {
					m_characterCardStar[i].SetActive(false);
				}
			}
		}

		
		// The player's row takes its name and photo from SocialManager; other rows use the friend,
		// which must not be null here.
		if(isMe)
		{
			m_nameLabel.text = XCSingleton<SocialManager>.instance.UserName;
			// The photo arrives through LoadPhotoCallback, which sets the texture whenever loading
			// finishes.
			XCSingleton<SocialManager>.instance.LoadProfilePhoto(this.LoadPhotoCallback);
		}
		else
		{
			m_nameLabel.text = friend.Name;
			friend.LoadProfilePhoto(this.LoadPhotoCallback);
		}
		
		m_rankMedalSprite.enabled = true;
		switch(rank)
		{
		case 1:
			m_rankMedalSprite.spriteName = "medal_gold";
			break;
		case 2:
			m_rankMedalSprite.spriteName = "medal_silver";
			break;
		case 3:
			m_rankMedalSprite.spriteName = "medal_bronze";
			break;
		default:
			m_rankMedalSprite.enabled = false;
			break;
		}
		
		// The name is zero-padded, so rank 7 becomes "0007" and sorting the names in text order
		// matches rank order.
		gameObject.name = rank.ToString("0000");
	}
	
	void LoadPhotoCallback(Texture2D tex)
	{
		m_profilePhoto.mainTexture = tex;
	}
}
