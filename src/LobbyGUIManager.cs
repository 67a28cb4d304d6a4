/*
 * Drives the lobby screen. On awake it decides which one-off popups to show, picks the theme to
 * display and starts loading its stage map, and it also exposes thin openers for the lobby's
 * sub-panels. Theme changes go through ChangeGUIStageMapCtrl, which maps a theme name to an entry
 * in m_stagePortalInfos. It then either recentres the current map or starts LoadingGUIStageMapCtrl
 * to swap in a new map prefab. The shared state is m_currentPortalIndex, which is updated at once,
 * and m_currentStageMapCtrl, which is replaced only after the exit animations have played. Update
 * finishes setting up the friend-ranking button that OnAwake left in a loading state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MagneticPuzzle;

using c2s;
using MagneticPuzzle.GUITutorial;

// 이름으로부터 internalName 틀림! 이 스크립트에서만 사용해야 합니다
[System.Serializable]
public class StagePortalInfo
{
    public GameObject stagePortalPrefab;        // Theme Gui Prefab
    /// <summary>
    /// Each name listed here routes to this entry's prefab. When a name appears in several entries,
    /// the searches below stop at the first one.
    /// </summary>
    public string[] themeNames;                 // Theme 명칭
}

public class LobbyGUIManager : XCSingleton<LobbyGUIManager>
{
    #region MEMBER VARIABLE

    public GUIGameStageInfo		        m_gameStageInfo;
    public GUISendHeart			        m_sendHeart;
    public GUIHeartPanel		        m_heartPanel;
    public GUISocialConnectPanel        m_socialConnectPanel;
    public GUIServerLoadingPanel        m_serverLoadingPanel;
    public GUIStarBoxPanel		        m_starBoxPanel;
    public GUIPortPanel			        m_portPanel;
    public GUINPCBoosterPanel	        m_npcBoosterPanel;
    public GUITreasureBoxPanel	        m_treasureBoxPanel;
    public GUITreasureOpenPanel	        m_treasureOpenPanel;
    public GUICharacterPanel	        m_characterPanel;
    public GUICharacterLevelUpPanel     m_characterLevelUpPanel;

    public GUIMileageConvertPanel       m_mileageConvertPanel;

    public UIButton				        m_friendRankButton;
    public UILabel				        m_friendRankLoading;
    public GUICashShopPanel		        m_cashShopPanel;
    public GUIGoldShopPanel		        m_goldShopPanel;
    public GUIYesOrNoPanel		        m_yesOrNoPanel;

    public GUIUserInfoPanel	            m_userInfoPanel;
    public GameObject			        m_rewardMoveItemPrefab;

    // StageMap과 Theme 관련
    public Transform					m_stageMapRoot;
    /// <summary>
    /// This is the map instance for m_currentPortalIndex. It is null before the first load and
    /// after ClearPortalIndex, and a null value makes LoadingGUIStageMapCtrl skip every animation.
    /// </summary>
    GUIStageMapCtrl						m_currentStageMapCtrl;

    public List<StagePortalInfo>		m_stagePortalInfos = new List<StagePortalInfo>();
    /// <summary>
    /// A value of -1 means no portal is shown, so the next ChangeGUIStageMapCtrl call always loads
    /// a map instead of recentring.
    /// </summary>
    int									m_currentPortalIndex = -1;
    public Animator						m_loadingAnimator;      // Topbar에 배치된 로딩 Animation

    public GUIServerLoadingPanel        m_guiServerLoadingPanel;

    public GUIPackageNewsCtrl           m_guiPackageNewsCtrl;

    public GUIDailyRewardPanel          m_guiDailyRewardPanel;

    // Cross Promotion
    public GUICrossPromotion            m_guiCrossPromotion;

    public GUIGameStageInfo				gameStageInfo { get { return m_gameStageInfo; } }

    public GUIStageMapCtrl				CurrentStageMapCtrl { get { return m_currentStageMapCtrl; } }
    #endregion

    #region INTERFACE X
    /// <summary>
    /// Seconds counted by Update while both login flags hold. After 30 seconds the ranking button
    /// is enabled even if the friend list has not finished loading.
    /// </summary>
    float								m_friendRankTimeout;
    bool								m_isInitedFriendRankButton = false;
    public UICamera[] m_uiCamera;
    #endregion

    // 랭킹 패널
    public GUIPanelFriendRanking        m_guiPanelFriendRanking;

    // 이벤트 스테이지
    public GameObject m_enterEventStageButton;
    public GameObject m_exitEventStageButton;

    public void ClearPortalIndex()
    {
        m_currentPortalIndex = -1;
        if(m_currentStageMapCtrl != null)
        {
            // With the old map destroyed here, the next load finds no map and shows the new one
            // without the port and loading animations.
            Destroy(m_currentStageMapCtrl.gameObject);
            m_currentStageMapCtrl = null;
        }
    }

    // themeName이 port이름으로 없고 theme로 입력될 수 있음 고로 tutorial에서는 theme로 분석하는 방법 사용요
    public void ChangeGUIStageMapCtrl(string themeName, bool isNext = true, bool isPlayingShip = true)
    {
        // Searches the portals in list order for the first one whose themeNames contains
        // themeName. If no portal matches, nothing happens, not even the event-button refresh.
        for (int i=0; i<m_stagePortalInfos.Count; ++i)
        {
            bool bBreak = false;
            for(int j=0; j<m_stagePortalInfos[i].themeNames.Length; ++j)
                if(m_stagePortalInfos[i].themeNames[j] == themeName)
                {
                    // This runs before the same-portal check, so the event buttons are updated
                    // even when the call only recentres.
                    RefreshEventStageButton(DataManager.instance.GameTheme.GetThemeData(themeName).IsEventTheme);
                    if(m_currentPortalIndex == i)
                    {
                        CenterOnTheme(themeName, isPlayingShip);
                        return;
                    }

                    // The index switches immediately, while m_currentStageMapCtrl is replaced only
                    // later, inside the coroutine.
                    m_currentPortalIndex = i;
                    bBreak = true;
                    break;
                }
            
            if(bBreak)
            {
                StartCoroutine(LoadingGUIStageMapCtrl(m_stagePortalInfos[i].stagePortalPrefab, themeName, isNext, isPlayingShip));
                break;
            }
        }
    }

    /// <summary>
    /// With an old map present, this plays the departure port animation, runs the loading animation
    /// to its end and destroys the old map. It then creates and scales the new prefab. Again only
    /// if there was an old map, it plays the arrival and waits for the loading animation to finish.
    /// Input stays blocked for the whole sequence.
    /// </summary>
    IEnumerator LoadingGUIStageMapCtrl(GameObject stagePortalPrefab, string themeName, bool isNext, bool isPlayingShip)
    {
        // Loading and Portal Animation
        EventDelegate.ActiveInputBlock(string.Empty);

        // This is true only when a map was already shown. The first load skips every animation and
        // wait, and it also skips the theme centring done further down.
        bool isPlayingLoadingAnimation = m_currentStageMapCtrl != null;
        if(isPlayingLoadingAnimation)
        {
            if(isPlayingShip)
            {
                // Moving on to the next portal departs from the old map's next port and arrives at
                // the new map's previous port. When isNext is false, the ports are reversed.
                if (isNext)
                {
                    m_currentStageMapCtrl.CenterOnNextPort();
                    if(m_currentStageMapCtrl.m_guiStageMapPortNext != null)
                    {
                        m_currentStageMapCtrl.m_guiStageMapPortNext.PlayPortStartAnimation();
                        while (m_currentStageMapCtrl.m_guiStageMapPortNext.IsPlayingAnimation)
                            yield return null;
                    }
                }
                else
                {
                    m_currentStageMapCtrl.CenterOnPrevPort();
                    if(m_currentStageMapCtrl.m_guiStageMapPortPrev != null)
                    {
                        m_currentStageMapCtrl.m_guiStageMapPortPrev.PlayPortStartAnimation();
                        while (m_currentStageMapCtrl.m_guiStageMapPortPrev.IsPlayingAnimation)
                            yield return null;
                    }
                }
            }

            m_loadingAnimator.enabled = true;
            m_loadingAnimator.Play("field_loading");

            // Waits frame by frame until the current state on layer 0 has played through once,
            // which is when normalizedTime reaches 1.
            while (m_loadingAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                yield return null;

            DestroyObject(m_currentStageMapCtrl.gameObject);
        }

        // 카메라의 스케일에 따른 보정 사이즈
        m_stageMapRoot.localScale = Vector3.one;
        
        // 스테이지 관련 색션 생성
        GameObject newStageMap = NGUITools.AddChild(gameObject, stagePortalPrefab);
        newStageMap.transform.localPosition = new Vector3(0, -670, 0);
        // Assigning transform.parent keeps the world placement. The root scale was reset to one
        // just before this, so the previous scale factor does not get folded into the new map's
        // local transform.
        newStageMap.transform.parent = m_stageMapRoot;

        // 카메라의 스케일에 따른 보정 사이즈
        float maxWidth = 1137.0f;
        // Tall screens, whose height is more than 1.5 times their width, use the larger reference
        // width.
        if (Screen.height / (float)Screen.width > 1.5f)
            maxWidth = 1280.0f;
        // For 1080x1920 the ratio is about 1.78, so maxWidth is 1280 and scaleFactor = 1080 /
        // ((1920 / 1280) * 640) = 1080 / 960 = 1.125. For 1536x2048 the ratio is about 1.33, so
        // maxWidth stays 1137 and scaleFactor is 1536 / ((2048 / 1137) * 640), which is about
        // 1.33.
        float scaleFactor = Screen.width / ((Screen.height / maxWidth) * 640.0f);

        m_stageMapRoot.localScale = new Vector3(scaleFactor, scaleFactor, 1);

        // 인스턴스 생성한 오브젝트의 ctrl 보존
        m_currentStageMapCtrl = newStageMap.GetComponent<GUIStageMapCtrl>();

        if (isPlayingLoadingAnimation)
        {
            // Lets the newly added map go through a frame before the loading animator gets its
            // completion trigger.
            yield return new WaitForEndOfFrame();

            m_loadingAnimator.SetTrigger("LoadingComplete");

            // Portal 의 Animation 재생
            if (isPlayingShip)
            {
                if (isNext)
                {
                    if (m_currentStageMapCtrl.m_guiStageMapPortPrev != null)
                    {
                        m_currentStageMapCtrl.CenterOnPrevPort();
                        m_currentStageMapCtrl.m_guiStageMapPortPrev.PlayPortArrivalAnimation();
                    }
                }
                else
                {
                    if (m_currentStageMapCtrl.m_guiStageMapPortNext != null)
                    {
                        m_currentStageMapCtrl.CenterOnNextPort();
                        m_currentStageMapCtrl.m_guiStageMapPortNext.PlayPortArrivalAnimation();
                    }
                }
            }
            else
            {
                // Without the ship animation, the map is centred straight on the requested theme,
                // with no dragging.
                CenterOnTheme(themeName, false);
            }
            

            // The first loop waits until the animator reaches the end state started by the trigger
            // above. The second waits until that state has played through, so input unblocks only
            // after the animation is complete.
            while (m_loadingAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash != Animator.StringToHash("field_loading_end"))
                yield return null;

            while (m_loadingAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                yield return null;

            m_loadingAnimator.enabled = false;
        }

        // Both the animated path and the first-load path reach this line, so the block set at the
        // start is released.
        EventDelegate.DeactiveInputBlock();
    }

    /// <summary>
    /// If themeName belongs to the portal being shown, this recentres the current map. Otherwise it
    /// falls back to a full map change with the default next-direction ship animation. Unknown
    /// theme names do nothing.
    /// </summary>
    public void CenterOnTheme(string themeName, bool isDragging)
    {
        for (int i = 0; i<m_stagePortalInfos.Count; ++i)
        {
            for(int j=0; j<m_stagePortalInfos[i].themeNames.Length; ++j)
            if(m_stagePortalInfos[i].themeNames[j] == themeName)
            {
                if(m_currentPortalIndex == i)
                {
                    m_currentStageMapCtrl.CenterOnTheme(themeName, isDragging);
                }
                else
                {
                    ChangeGUIStageMapCtrl(themeName);
                }
                
                return;
            }
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        
        // Makes code that reads GUIServerLoadingPanel.s_instance get the lobby's own panel.
        GUIServerLoadingPanel.s_instance = m_guiServerLoadingPanel;
        
        // 첫 로드였다면 ...
        if (firstLoad)
        {
            firstLoad = false;

            // Cross Promotion
            // 튜토리얼과 겹치지 않게 조건 걸어줌.
            if (GUIStartScene.IsCrossPromotionAvailable && XCSingleton<GUITutorialManager>.instance.TutorialWillStart == false)
            {
                // The flag is cleared before opening, so the cross promotion shows at most once.
                GUIStartScene.IsCrossPromotionAvailable = false;
                m_guiCrossPromotion.Open(GUIStartScene.CrossPromotionAppId, GUIStartScene.CrossPromotionImgUrl);
            }

            // IsOpenDailyReward also stores today's date as claimed. It should therefore be called
            // only where the reward panel is actually opened.
            if (IsOpenDailyReward() == true) // 데일리 리워드는 최우선으로 띄워준다.
            {
                m_guiDailyRewardPanel.OpenDailyReward();
            }
            else
            {
                bool isPopUpOpen = false;

                // 페이스북 로그인 상태면 하루에 한번 팝업.
                if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn && XCSingleton<GUITutorialManager>.instance.TutorialWillStart == false)
                {
                    // Each popup is limited to once per 24 hours after its stored open time. If a
                    // heart popup was shown yesterday at 10:00, it is due again after 10:00 today.
                    // When both are due, the heart popup wins, and the invite waits for a later
                    // load.
                    if (PlayerPrefsData.SendHeartWindowTime.AddDays(1).Ticks < System.DateTime.Now.Ticks)
                    {
                        PlayerPrefsData.SendHeartWindowTime = System.DateTime.Now;
                        OpenSendHeart(GUISendHeart.Type.SendHeart);
                        isPopUpOpen = true;
                    }
                    else if (PlayerPrefsData.InviteFriendsWindowTime.AddDays(1).Ticks < System.DateTime.Now.Ticks)
                    {
                        PlayerPrefsData.InviteFriendsWindowTime = System.DateTime.Now;
                        XCSingleton<SocialManager>.instance.InviteFriends();
                        isPopUpOpen = true;
                    }
                }
                
                // 다른 팝업들도 안띄웠다면..!
                if (isPopUpOpen == false && XCSingleton<GUITutorialManager>.instance.TutorialWillStart == false)
                {
                    // Package news opens only when neither social popup was opened on this load
                    // and no tutorial is about to start.
                    if (PlayerPrefsData.PackageNewsWindowTime.AddDays(1).Ticks < System.DateTime.Now.Ticks)
                    {
                        PlayerPrefsData.PackageNewsWindowTime = System.DateTime.Now;
                        m_guiPackageNewsCtrl.OpenPackageNews();
                        isPopUpOpen = true;
                    }
                }
            }
        }
        else // 애니메이션만 돌아갔다면...
        {
            if (IsOpenDailyReward() == true)
            {
                m_guiDailyRewardPanel.OpenDailyReward();
            }
        }

        // 로비로 넘어왔으니 OnLobby
        OnLoadingComplete();

        // With both login flags set, the ranking button is shown but disabled, with a loading
        // label, and Update enables it later. Otherwise the button is hidden.
        if(XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
        {
            if(XCSingleton<FirebaseManager>.instance.IsLoggedIn)
            {
                m_friendRankButton.gameObject.SetActive(true);
                m_friendRankButton.enabled = false;
                m_friendRankButton.SetState(UIButtonColor.State.Disabled, true);
                m_friendRankLoading.gameObject.SetActive(true);
            }
            else
            {
                m_friendRankButton.gameObject.SetActive(false);
            }
        }
        else
        {
            m_friendRankButton.gameObject.SetActive(false);
        }
    }

    static bool firstLoad = true;

    /// <summary>
    /// Chooses the theme to show in this order: the stage queued as next, the current stage, the
    /// last opened stage, and finally "theme1" when no stage has been opened yet. It then starts
    /// the lobby music.
    /// </summary>
    public void OnLoadingComplete()
    {
        // 현재 오픈된 새로운 정보 갱신
        XCSingleton<UserDataManager>.instance.CheckNewOpenData();

		if (GameManager.nextGameStageData == null)
		{
			GameStageData gameStageData = GameManager.gameStageData;
			if (gameStageData != null)
			{
				ChangeGUIStageMapCtrl(gameStageData.Theme);
			}
			else
			{
				gameStageData = XCSingleton<UserDataManager>.instance.GetLastOpenedStage();
				if (gameStageData != null)
				{
					ChangeGUIStageMapCtrl(gameStageData.Theme);
				}
				else
				{
					// 오픈된 스테이지가 없다는것은 튜토리얼을 아직 하지 않은 것임
					ChangeGUIStageMapCtrl("theme1");
				}
			}
		}
		else
		{
			ChangeGUIStageMapCtrl(GameManager.nextGameStageData.Theme);
		}
        
        XCSingleton<SoundManager>.instance.PlaySoundClip("bgm_lobby");
    }

    /// <summary>
    /// Compares calendar dates only, so a last claim at 23:59 yesterday and a call at 00:01 today
    /// give true. On true it writes today's date into LastDailyRewardTime, so a second call on the
    /// same day returns false.
    /// </summary>
    private bool IsOpenDailyReward()
    {
        // 튜토리얼이 시작할 예정이라면 스킵
        if (XCSingleton<GUITutorialManager>.instance.TutorialWillStart == true)
            return false;

        // 에러체크
        bool isOpen = true;
        System.DateTime nowTime = System.DateTime.Now;
        nowTime = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
        // If this check trips, isOpen stays false and the method returns false without touching
        // the stored time.
        if(nowTime == System.DateTime.MinValue)
        {
            isOpen = false;
        }

        // LastDailyRewardTime is read as a tick count. A stored 0 gives year 1, which is earlier
        // than any current date, so the reward opens.
        System.DateTime prevTime = new System.DateTime(XCSingleton<UserDataManager>.instance.UserData.LastDailyRewardTime);
        prevTime = new System.DateTime(prevTime.Year, prevTime.Month, prevTime.Day);

        if(isOpen && prevTime < nowTime)
        {
            XCSingleton<UserDataManager>.instance.UserData.LastDailyRewardTime = nowTime.Ticks;
            return true;
        }

        return false;
    }

    public void RefreshEventStageButton(bool isEventTheme)
    {
        if(isEventTheme)
        {
            m_enterEventStageButton.SetActive(false);
            m_exitEventStageButton.SetActive(true);
        }
        else
        {
            m_enterEventStageButton.SetActive(true);
            m_exitEventStageButton.SetActive(false);
        }
    }
        
    
    
    #region IMITATE MONOBEHAVIOUR
    void Start()
    {
    }
    
    void Update()
    {
        // Nothing happens until both login flags hold, and the timeout does not advance in the
        // meantime.
        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn == false || XCSingleton<FirebaseManager>.instance.IsLoggedIn == false)
            return;
        
        if (m_isInitedFriendRankButton == false)
        {
            m_friendRankTimeout += Time.deltaTime;

            // Enables the button once friends have loaded or 30 seconds have passed, whichever
            // comes first. The flag then stops this check for the rest of the component's life.
            if (XCSingleton<NetworkManager>.instance.IsLoadFriendsDone == true || 30.0f < m_friendRankTimeout)
            {
                m_isInitedFriendRankButton = true;
                m_friendRankButton.gameObject.SetActive(true);
                m_friendRankButton.enabled = true;
                m_friendRankLoading.gameObject.SetActive(false);
            }
        }
    }
    #endregion
    
    public void OpenSendHeartPanel()
    {
        m_sendHeart.OpenPanel(GUISendHeart.Type.SendHeart);
    }
    
    public void OpenSendHeart(GUISendHeart.Type type)
    {
        m_sendHeart.OpenPanel(type);
    }
    
    #region OPEN WINDOW MANAGE
    public void OpenHeartPanel()
    {
        m_heartPanel.OpenPanel();
    }
    
    public void SetSocialConnectState(GUISocialConnectPanel.SocialState state)
    {
        m_socialConnectPanel.SetSocialState(state);
    }
    
    public void OpenSocialConnectPanel(GUISocialConnectPanel.ConnectState state, string subString = "")
    {
        m_socialConnectPanel.OpenPanel(state, subString);
    }

    public void OpenServerLoadingPanel(GUIServerLoadingPanel.ConnectState state)
    {
        m_serverLoadingPanel.OpenPanel(state, true);
    }

    public void CloseServerLoadingPanel()
    {
        m_serverLoadingPanel.ClosePanel();
    }

    public void OpenStarBoxPanel(StarBoxData starBoxData)
    {
        m_starBoxPanel.OpenPanel(starBoxData);
    }

    public void OpenPortPanel(PortData portData, GUIStageMapPortCtrl portCtrl)
    {
        m_portPanel.OpenPanel(portData, portCtrl);
    }

    public void OpenNPCBoosterPanel(BoosterData boosterData)
    {
        m_npcBoosterPanel.OpenPanel(boosterData);
    }

    public void OpenTreasureBoxPanel()
    {
        m_treasureBoxPanel.OpenPanel();
    }

    public void OpenTreasureOpenPanel(TreasureBoxData boxData, List<RewardData> rewards)
    {
        m_treasureOpenPanel.SetData(boxData, rewards);
        m_treasureOpenPanel.PlayBoxOpen();
    }

    public void OpenCharacterPanel()
    {
        m_characterPanel.OpenPanel();
    }

    public void OpenCharacterLevelUpPanel(CharacterData characterData)
    {
        m_characterLevelUpPanel.OpenPanel(characterData);
    }

    public void OpenMileageConvertPanel(CharacterData characterData)
    {
        m_mileageConvertPanel.OpenPanel(characterData);
    }

    public void OpenCashShopPanel()
    {
        m_cashShopPanel.OpenPanel();
    }
    
    public void OpenGoldShopPanel()
    {
        m_goldShopPanel.OpenPanel();
    }
    
    /// <summary>
    /// Returns the panel so the caller can subscribe to windowBtnEvent, which is cleared after
    /// every button press.
    /// </summary>
    public GUIYesOrNoPanel OpenYesOrNoPanel(string title, string text, string no, string yes)
    {
        m_yesOrNoPanel.OpenPanel(title, text, no, yes);
        return m_yesOrNoPanel;
    }
    #endregion

    public void CreateRewardMoveItem(RewardData reward, Transform transform)
    {
        // The parameter named transform hides Component.transform, which is why base.transform is
        // used for the parent. The item starts at the world position of the object that was passed
        // in.
        GUIRewardMoveItem newMoveItem = ((GameObject)Object.Instantiate(m_rewardMoveItemPrefab)).GetComponent<GUIRewardMoveItem>();
        newMoveItem.transform.parent = base.transform;
        newMoveItem.transform.position = transform.position;
        newMoveItem.transform.localScale = Vector3.one;
        newMoveItem.SetReward(reward.Type, reward.Param1, reward.Param2);
    }
    
    /// <summary>
    /// Passing true disables each assigned UI camera, and passing false re-enables them. Null slots
    /// are skipped.
    /// </summary>
    public void BlockInput(bool value)
    {
        for (int i = 0; i < m_uiCamera.Length; ++i)
        {
            if (m_uiCamera[i] == null)
                continue;

            m_uiCamera[i].enabled = !value;

        }
    }

    public void OnRankingPanel()
    {
        m_guiPanelFriendRanking.OpenPanel();
    }

    public void OnPackagePanel()
    {
        GUIBuyPackagePanel.instance.OpenPanel();
    }

    public void OnEventStageOpen()
    {
        // Switches to the event theme with no ship animation, centring directly on it.
        ChangeGUIStageMapCtrl("theme16", false, false);
    }

    public void OnEventPanelExit()
    {
        // Returns from the event map to the theme of the last opened stage, or to "theme1" if
        // there is none, again without the ship animation.
        GameStageData tempData = XCSingleton<UserDataManager>.instance.GetLastOpenedStage();
        if (tempData != null)
        {
            ChangeGUIStageMapCtrl(tempData.Theme, false, false);
        }
        else
        {
            // 오픈된 스테이지가 없다는것은 튜토리얼을 아직 하지 않은 것임
            ChangeGUIStageMapCtrl("theme1", false, false);
        }
    }
}
