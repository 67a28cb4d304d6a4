/*
 * Fills the stage-info popup and starts a stage from it. OpenStageInfoPanel stores the chosen
 * GameStageData, and SetInfo redraws everything from it and the user's saved progress: names,
 * booster slots, stars, start buttons, bonus price, clear-condition icons and boss icon. GameStart
 * checks the cost in gold or hearts and collects the selected boosters. It then hands off to
 * GUIGameStageInfo when Init supplied one, else to GameStartInternal. Afterwards it hides the
 * panel and opens the quest panel. Refresh re-runs SetInfo, and it is the callback handed to the
 * booster purchase panel.
 */
using UnityEngine;
using System.Collections.Generic;
using MagneticPuzzle;
using static c2s.StageStart;

public class GUIStageInfoCtrl : MonoBehaviour
{
    public GameObject[] m_scoreLevelMarker;
    public UILabel m_stageName;
    public UILabel m_stageDescription;
    public GameObject[] m_clearStars;
    public UI2DSprite[] m_blockSprite;
    public UI2DSprite m_bossSprite;
    public UILabel[] m_blockLabel;
    public UIGrid m_blockSpriteGrid;
    public GUIStageReadyItemCtrl[] m_guiStageReadyItemCtrl;
    public GameObject m_tooltipObject;
    public UILabel m_tooltipLabel;
    public GameObject[] m_tooltipArrowObjects;

    /// <summary>
    /// Set only by OpenStageInfoPanel; SetInfo, GameStart and GameStartInternal all read it, so the
    /// panel must be opened before any of them run.
    /// </summary>
    GameStageData m_currentStageData;
    /// <summary>
    /// Stays null when Init is never called; GameStart then falls back to GameStartInternal.
    /// </summary>
    GUIGameStageInfo m_gameStgageInfo;

    public GameObject m_normalStageStartBtnObject;
    public GameObject m_specialStageStartBtnObject;
    public UISprite m_specialStageFreeSprite;
    public UISprite m_specialStagePriceSprite;
    public UILabel m_specialStagePriceLabel;

    public GUIFriendRankCtrl m_friendRank;

    public UIGrid m_grid;

    public GameStageData CurrentStageData { get { return m_currentStageData; } }

    public GUIBuyBoosterCtrl m_buyBoosterCtrl;

    void Awake()
    {
        if (m_friendRank != null)
        {
            m_friendRank.gameObject.SetActive(false);
        }

        // Gives each ready-item slot a reference back to this panel.
        foreach (var item in m_guiStageReadyItemCtrl)
        {
            item.SetStageInfoCtrl(this);
        }
    }

    public void Init(GUIGameStageInfo stageInfo)
    {
        m_gameStgageInfo = stageInfo;
    }

    public virtual void OpenStageInfoPanel(GameStageData stageData)
    {
        gameObject.SetActive(true);
        m_currentStageData = stageData;
        // DontRequireReceiver keeps this from logging an error when no component on this object
        // handles OpenAnimation.
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
        SetInfo();
    }
    void SetInfo()
    {
        m_stageName.text = DataManager.instance.String.Get(m_currentStageData.UIName);
        m_stageDescription.text = DataManager.instance.String.Get(m_currentStageData.UIDescription);

        // Slot i shows ReadyBoosterNames[i]; e.g. 3 slots and 2 names show slots 0 and 1 and hide
        // slot 2, while names beyond the slot count are never shown.
        for (int i = 0; i < m_guiStageReadyItemCtrl.Length; ++i)
        {
            if (i < m_currentStageData.ReadyBoosterNames.Length)
            {
                m_guiStageReadyItemCtrl[i].gameObject.SetActive(true);
                BoosterData boosterData = DataManager.instance.Booster.GetBoosterData(m_currentStageData.ReadyBoosterNames[i]);

                // Page1 : 스테이지 선택 화면에서 스타, 터닝 부스터를 보여줘 유저에게 도움을 줍니다.
                bool useHintBooster = false;
                if( m_currentStageData.InternalName.Equals("stage1") ||
                    m_currentStageData.InternalName.Equals("stage2") ||
                    m_currentStageData.InternalName.Equals("stage3")
                    )
                {
                    useHintBooster = true;
                }

                m_guiStageReadyItemCtrl[i].Init(boosterData, useHintBooster);
                m_guiStageReadyItemCtrl[i].GameStageInfo = m_gameStgageInfo;
            }
            else
            {
                m_guiStageReadyItemCtrl[i].gameObject.SetActive(false);
            }
        }

        // Repositioned after slots are toggled so the grid lays out only the active ones.
        m_grid.Reposition();

        StageClearInfo StageClearInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(m_currentStageData.InternalName);

        // Stays 0 when the stage has no clear record, so all star markers are hidden.
        int clearStar = 0;

        if (StageClearInfo != null)
            clearStar = StageClearInfo.Star;

        for (int i = 0; i < m_clearStars.Length; ++i)
        {
            // Marker i is on when the star count reaches i+1; e.g. 2 stars with 3 markers lights
            // markers 0 and 1.
            m_clearStars[i].SetActive((clearStar >= (i + 1)));
        }

        // Normal and event stages get the normal button, bonus stages the special one; any other
        // type shows neither.
        m_normalStageStartBtnObject.SetActive(m_currentStageData.Type == GameStageData.STAGE_TYPE.ST_NORMAL || m_currentStageData.Type == GameStageData.STAGE_TYPE.ST_EVENT);
        m_specialStageStartBtnObject.SetActive(m_currentStageData.Type == GameStageData.STAGE_TYPE.ST_BONUS);

        if (m_currentStageData.Type == GameStageData.STAGE_TYPE.ST_BONUS)
        {
            StagePlayInfo StagePlayInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStagePlayInfo(m_currentStageData.InternalName);
            int playCount = 0;
            if (StagePlayInfo != null) { playCount = StagePlayInfo.PlayCount; }

            // E.g. PlayableNum 3 and 1 play give 2, shown through the "&num" placeholder; at 0 or
            // below the price sprite and "X" plus PlayGold are shown instead.
            int leftCount = m_currentStageData.PlayableNum - playCount;

            if (leftCount > 0)
            {
                m_specialStagePriceSprite.enabled = false;
                m_specialStagePriceLabel.text = DataManager.instance.String.Get("ui_stage_bonus_left").Replace("&num", leftCount.ToString());

            }
            else
            {
                m_specialStagePriceSprite.enabled = true;
                m_specialStagePriceLabel.text = "X" + m_currentStageData.PlayGold;
            }
        }

        if (PlayerPrefsData.IOSFacebookEnabled)
        {
        }

        // A fresh GameCondition is built from the stage resource only to list its clear conditions
        // for display.
        MagneticPuzzle.StageData stageData = XCSingleton<ResourceManager>.instance.GetStageData(m_currentStageData.StageDataName);
        GameCondition gameCondition = new GameCondition();
        gameCondition.Init(stageData);

        int index = 0;

        // index counts filled icon slots; null conditions and ones that refuse GUI display are
        // skipped, and conditions past m_blockSprite.Length are dropped.
        for (int i = 0; i < gameCondition.gameClearConditions.Count; ++i)
        {
            if (gameCondition.gameClearConditions[i] == null)
                continue;

            if (gameCondition.gameClearConditions[i].CanShowClearConditionGUI())
            {
                if (index < m_blockSprite.Length)
                {
                    m_blockSprite[index].transform.parent.gameObject.SetActive(true);
                    m_blockSprite[index].sprite2D = XCSingleton<ResourceManager>.instance.GetClearConditionBlockSprite(gameCondition.gameClearConditions[i]);
                    m_blockLabel[index].transform.parent.gameObject.SetActive(true);
                    // The label shows the condition's GetMaxCount value; m_blockLabel is indexed
                    // in step with m_blockSprite, so it needs at least as many entries.
                    m_blockLabel[index].text = gameCondition.gameClearConditions[i].GetMaxCount().ToString();
                    ++index;
                }
            }
        }

        // Hides every slot from index onward, e.g. 2 shown conditions with 4 slots hide slots 2
        // and 3.
        for (int i = index; i < m_blockSprite.Length; ++i)
        {
            if (m_blockSprite[i] == null)
                continue;

            m_blockSprite[i].transform.parent.gameObject.SetActive(false);
            m_blockLabel[i].transform.parent.gameObject.SetActive(false);
        }

        var stageTable = Google2u.ClientStageData.Instance;
        var stageTableRow = stageTable.GetRow(m_currentStageData.InternalName);
        // The boss icon appears only when the stage's table row has a non-empty _BossID.
        if (!string.IsNullOrEmpty(stageTableRow._BossID))
        {
            var cachedBossTable = Google2u.ClientBossData.Instance;

            Google2u.ClientBossDataRow bossDataRow = cachedBossTable.GetRow(stageTableRow._BossID);
            m_bossSprite.transform.parent.gameObject.SetActive(true);

            m_bossSprite.sprite2D = XCSingleton<ResourceManager>.instance.GetBossIconSprite(bossDataRow, false);
        }
        else
        {
            m_bossSprite.transform.parent.gameObject.SetActive(false);
        }

        m_blockSpriteGrid.Reposition();       
    }

    public void OpenBuyBoosterPanel(BoosterData boosterData)
    {
        // Refresh is passed as the callback, which re-runs SetInfo.
        m_buyBoosterCtrl.OpenBoosterBuyPanel(boosterData, Refresh);
    }

    public void Refresh()
    {
        SetInfo();
    }

    public void GameStart()
    {
        // Cost stays 0 except for a bonus stage with a nonzero PlayableNum whose play count has
        // reached it; e.g. PlayableNum 2 and 2 plays cost PlayGold, while PlayableNum 0 stays
        // free.
        int playGold = 0;

        if (m_currentStageData.Type == GameStageData.STAGE_TYPE.ST_BONUS)
        {
            if (m_currentStageData.PlayableNum != 0)
            {
                StagePlayInfo StagePlayInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStagePlayInfo(m_currentStageData.InternalName);
                int playCount = 0;
                if (StagePlayInfo != null)
                {
                    playCount = StagePlayInfo.PlayCount;
                }

                if (playCount >= m_currentStageData.PlayableNum)
                {
                    playGold = m_currentStageData.PlayGold;
                }
            }

            // When gold is short, the gold shop opens and nothing is started or changed.
            if (playGold > XCSingleton<UserDataManager>.instance.UserData.Gold)
            {
                GUIGoldShopPanel.instance.OpenPanel();
                return;
            }
        }
        else
        {
            // Non-bonus stages need a heart instead of gold; with none left the heart panel opens
            // and the start is aborted.
            if (XCSingleton<UserDataManager>.instance.UserData.IsHeartEmpty)
            {
                GUIHeartPanel.instance.OpenPanel();
                return;
            }
        }

        List<BoosterData> boosterDataList = new List<BoosterData>();

        for (int i = 0; i < m_guiStageReadyItemCtrl.Length; ++i)
        {
            // activeInHierarchy excludes slots hidden by SetInfo, even if their selected flag is
            // still set.
            if (m_guiStageReadyItemCtrl[i].gameObject.activeInHierarchy
                && m_guiStageReadyItemCtrl[i].IsSelected
                )
            {
                boosterDataList.Add(m_guiStageReadyItemCtrl[i].BoosterData);
                // Only IDs 1, 3 and 4 send an Adbrix retention event; other boosters are still
                // added to the list.
                switch (m_guiStageReadyItemCtrl[i].BoosterData.ID)
                {
                    // turn booster
                    case 1:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Use Turn");
                        break;

                    // hstar booster
                    case 3:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Use H Star");
                        break;

                    // vstar booster
                    case 4:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Use V Star");
                        break;
                }
            }
        }

        if (m_gameStgageInfo != null)
        {
            m_gameStgageInfo.GameStart(boosterDataList.ToArray(), playGold);
        }
        else // 인게임 내의 하이퍼 큐브에서는 GUIGameStageInfo 가 널이 됨
        {
            GameStartInternal(boosterDataList.ToArray(), playGold);
        }

        // Hidden before the quest panel opens; the start itself has already been handed off.
        gameObject.SetActive(false);

        // 로딩이 끝난 즉시 게임이 시작하기 때문에 로딩 도중에
        // 처리해야 될 스테이지별 이벤트 처리를 등록합니다.
        // 리워드 퀘스트 이벤르를 새로 받아오는 중에 할 경우 
        // 로딩 화면 표시에 2~3초 정도 딜레이가 생깁니다.
        XCSingleton<GameGUIManager>.instance.OpenGameQuestPanel(m_currentStageData);
    }

    public void ShowStagePreview()
    {
    }

    public void ClosePanel()
    {
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
        
    }

    /// <summary>
    /// Ending the close animation loads the lobby rather than only hiding this panel.
    /// </summary>
    public void OnCloseAnimationEnd()
    {
		XCSingleton<GUILoadingGame>.instance.LoadLobby(null);
    }

    /// <summary>
    /// Used when no GUIGameStageInfo was given, and by GUIGameStageInfo.GameStart. It sets the GameManager statics the game scene
    /// reads, then reports the start both to the server path and locally.
    /// </summary>
    internal void GameStartInternal(BoosterData[] boosterList, int playGold)
    {
        // These GameManager statics are set before the start is reported.
        GameManager.gameStageData = m_currentStageData;
        GameManager.stageName = m_currentStageData.StageDataName;
        GameManager.readyBoosters = boosterList;

        StageStartInfo stageStartInfo = new StageStartInfo();
        stageStartInfo.stage_id = m_currentStageData.ID;
        // The start time comes from TimeManager's current Unix time.
        stageStartInfo.start_time = XCSingleton<TimeManager>.instance.CurUnixTime;

        foreach (var item in boosterList)
        {
            // Only booster IDs are sent, in the order the slots were scanned.
            stageStartInfo.used_booster.Add(item.ID);
        }

        stageStartInfo.play_gold = playGold;

        XCSingleton<UserDataManager>.instance.OnStageStart(stageStartInfo);
        XCSingleton<UserDataManager>.instance.OnStageStartLocal(stageStartInfo);
    }


    public void ShowTooltip(GUIStageReadyItemCtrl booster)
    {
        m_tooltipObject.SetActive(true);
        m_tooltipLabel.text = DataManager.instance.String.Get(booster.BoosterData.Description);

        // 화살표 갯수 만큼 루프 반복
        int indexOfBooster = 0;
        // If the booster is not among the slots, the index stays 0 and the first arrow shows; with
        // duplicates the last match wins.
        for (int i = 0; i < m_guiStageReadyItemCtrl.Length; ++i)
        {
            if (booster == m_guiStageReadyItemCtrl[i])
            {
                 indexOfBooster = i;
            }
        }

        // Only the arrow whose index matches the slot is turned on; if that index exceeds the
        // arrow count, none shows.
        for (int i = 0; i < m_tooltipArrowObjects.Length; ++i)
        {
            if (i == indexOfBooster)
            {
                m_tooltipArrowObjects[i].SetActive(true);
            }
            else
            {
                m_tooltipArrowObjects[i].SetActive(false);
            }
        }
    }

    public void HideTooltip()
    {
        m_tooltipObject.SetActive(false);

        // 화살표 갯수 만큼 루프 반복
        for (int i = 0; i < m_tooltipArrowObjects.Length; ++i)
        {
            m_tooltipArrowObjects[i].SetActive(false);
        }
    }

}
