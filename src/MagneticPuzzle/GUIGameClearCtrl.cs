/*
 * Runs the stage clear screen each time it is enabled. It plays the clear sound, shows the stars
 * earned against those from earlier clears, the score, the stage name and a boss or normal stage
 * icon, and marks which star rewards are new. It then collects the clear, star and first clear
 * rewards into one clear record, shows the gold and essence totals and any first clear item, hands
 * the record to UserDataManager and sends it to the server after a session check. Finally it
 * unlocks a Google Play achievement and reports analytics events. The buttons hide the panel and
 * pass next stage, retry or exit on to GameManager.
 */
using def;
using Google2u;
using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle {
    public class GUIGameClearCtrl : MonoBehaviour {
        public GameObject[] m_clearStar;
        public GameObject[] m_clearStarBack;
        public UILabel m_stageScore;
        public UILabel m_stageNameLabel;

        /// <summary>
        /// Collected from the children in Awake; reward item i belongs to star reward i.
        /// </summary>
        private GUIRewardItemCtrl[] m_rewardItems;

        private GameStageData m_gameStageData;

        public Transform m_friendParentTransform;

        // 보스 표시.
        public GameObject m_normalStageIcon;
        public GameObject m_bossStageIcon;
        public UITexture m_bossIcon;

        // 스테이지 완료 보상 UI
        public GameObject m_totalGoldObject;
        public UILabel m_totalGoldLabel;
        public GameObject m_totalCashObject;
        public UILabel m_totalCashLabel;
        public GameObject m_totalItemObject;
        public UISprite m_totalItemSprite;
        public UILabel m_totalItemLabel;
        public UIGrid m_totalObjectGrid;

        public GUIGameClearCtrl() {
        }

        void Awake() {
            m_rewardItems = GetComponentsInChildren<GUIRewardItemCtrl>();
        }

        /// <summary>
        /// The stored clear info is read here and at the start of UpdateStageClearInfo before that
        /// method hands the new clear to UserDataManager, so the stars and the first clear check
        /// reflect the state before this clear.
        /// </summary>
        private void OnEnable() {
            XCSingleton<SoundManager>.instance.PlaySoundClip("stage_complete_fx");

            m_gameStageData = GameManager.gameStageData;
            if (m_gameStageData == null) {
                m_gameStageData = DataManager.instance.GameStage.GetStageData("stage1");
            }

            StageClearInfo stageClearInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(GameManager.gameStageData.InternalName);

            // Stays 0 when the stage was never cleared, so every earned star counts as new.
            int prevStar = 0;

            if (stageClearInfo != null) {
                prevStar = stageClearInfo.Star;
            }

            int currStar = GameManager.gameStageData.GetStar(XCSingleton<GameManager>.instance.Score);

            // With 3 stars earned all three star objects are shown; with 1 only the first.
            for (int i = 0; i < m_clearStar.Length; ++i) {
                if (i < currStar) {
                    m_clearStar[i].SetActive(true);
                }
                else {
                    m_clearStar[i].SetActive(false);
                }
            }

            m_stageScore.text = XCSingleton<GameManager>.instance.Score.ToString("n0");
            m_stageNameLabel.text = DataManager.instance.String.Get(m_gameStageData.UIName);

            // 보스 표시
            m_bossIcon.enabled = false;
            // When the stage has no ClientStageData row, neither icon object is toggled and the
            // boss icon stays disabled.
            ClientStageDataRow row = ClientStageData.Instance.GetRow(m_gameStageData.InternalName);
            if (row != null) {
                if (!string.IsNullOrEmpty(row._BossID)) {
                    m_normalStageIcon.SetActive(false);
                    m_bossStageIcon.SetActive(true);

                    ClientBossDataRow bossRow = ClientBossData.Instance.GetRow(row._BossID);
                    m_bossIcon.enabled = true;
                    // The texture comes from the boss controller of the running game, not from the
                    // looked-up row.
                    m_bossIcon.mainTexture = XCSingleton<ResourceManager>.instance.GetBossIconTexture(XCSingleton<GameManager>.instance.bossController.clientBossData, true);
                }
                else {
                    m_normalStageIcon.SetActive(true);
                    m_bossStageIcon.SetActive(false);
                }
            }

            // True only for a first clear.
            if (XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(m_gameStageData.InternalName) == null)
                GUIStageMapCtrl.PlayOpen = true;

            // Backs are hidden for stars already earned before: with 1 earlier star and 3 slots,
            // back 0 is hidden and backs 1 and 2 are shown.
            for (int i = 0; i < m_clearStarBack.Length; ++i) {
                if (i < prevStar) {
                    m_clearStarBack[i].SetActive(false);
                }
                else {
                    m_clearStarBack[i].SetActive(true);
                }
            }

            // Star rewards beyond the number of reward items are skipped.
            for (int i = 0; i < GameManager.gameStageData.StarRewards.Length; ++i) {
                if (i < m_rewardItems.Length) {
                    // Only stars newly reached in this play are shown as on: with 1 star before
                    // and 3 now, items 1 and 2 are on and item 0 is off.
                    if ((i < currStar) && (i >= prevStar)) {
                        m_rewardItems[i].On(
                            GameManager.gameStageData.StarRewards[i].Type,
                            GameManager.gameStageData.StarRewards[i].Param1,
                            GameManager.gameStageData.StarRewards[i].Param2);
                    }
                    else {
                        m_rewardItems[i].Off(
                            GameManager.gameStageData.StarRewards[i].Type,
                            GameManager.gameStageData.StarRewards[i].Param1,
                            GameManager.gameStageData.StarRewards[i].Param2);
                    }
                }
            }

            UpdateStageClearInfo();
        }

        /// <summary>
        /// Builds one clear record holding the stage, score, stars, time, used boosters and every
        /// reward given for this clear. Gold and essence are summed from the converted first
        /// parameter of each reward for the totals shown on screen.
        /// </summary>
        private void UpdateStageClearInfo() {
            StageClearInfo stageClearInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(GameManager.gameStageData.InternalName);

            int prevStar = 0;

            if (stageClearInfo != null) {
                prevStar = stageClearInfo.Star;
            }

            bool firstStageClear = false;
            if (stageClearInfo == null) {
                firstStageClear = true;
            }

            int currStar = GameManager.gameStageData.GetStar(XCSingleton<GameManager>.instance.Score);

            // 로컬 디비 업데이트.
            c2s.StageClear.StageClearInfo clearInfo = new c2s.StageClear.StageClearInfo();
            clearInfo.stage_id = GameManager.gameStageData.ID;
            clearInfo.score = XCSingleton<GameManager>.instance.Score;
            clearInfo.star = currStar;
            // The clear time is the current Unix time from TimeManager.
            clearInfo.clear_time = XCSingleton<TimeManager>.instance.CurUnixTime;

            for (int i = 0; i < XCSingleton<GameManager>.instance.UsedBooster.Count; ++i) {
                clearInfo.used_booster.Add(XCSingleton<GameManager>.instance.UsedBooster[i]);
            }

            int totalGoldValue = 0;
            int totalCashValue = 0;


            // 스테이지 보상.
            foreach (GameStageData.ClearReward reward in GameManager.gameStageData.ClearRewards) {
                c2s.Reward _reward = new c2s.Reward();
                _reward.type = (int)reward.Type;
                _reward.param1 = XCSingleton<UserDataManager>.instance.ConvertRewardParam1(reward.Type, reward.Param1);
                _reward.param2 = XCSingleton<UserDataManager>.instance.ConvertRewardParam2(reward.Type, reward.Param2);

                clearInfo.rewards.Add(_reward);

                if (reward.Type == REWARD_TYPE.RT_GOLD) {
                    // The sum uses the converted value, so the label shows what goes into the
                    // record: a 100 gold clear reward and a 50 gold star reward show as 150.
                    totalGoldValue += _reward.param1;
                }
                else if (reward.Type == REWARD_TYPE.RT_ESSENCE) {
                    totalCashValue += _reward.param1;
                }
            }


            // 별 보상.
            List<GameStageData.StarReward> starRewards = GameManager.gameStageData.GetStarRewards(prevStar, currStar);
            foreach (GameStageData.StarReward reward in starRewards) {
                c2s.Reward _reward = new c2s.Reward();
                _reward.type = (int)reward.Type;
                _reward.param1 = XCSingleton<UserDataManager>.instance.ConvertRewardParam1(reward.Type, reward.Param1);
                _reward.param2 = XCSingleton<UserDataManager>.instance.ConvertRewardParam2(reward.Type, reward.Param2);

                clearInfo.rewards.Add(_reward);

                if (reward.Type == REWARD_TYPE.RT_GOLD) {
                    totalGoldValue += _reward.param1;
                }
                else if (reward.Type == REWARD_TYPE.RT_ESSENCE) {
                    totalCashValue += _reward.param1;
                }
            }

            // Hidden first so only the event stage case below can show it.
            m_totalItemObject.SetActive(false);

            // 첫번째 클리어시 보상.
            if (firstStageClear) {
                foreach (GameStageData.FirstClearReward reward in GameManager.gameStageData.FirstClearRewards) {
                    c2s.Reward _reward = new c2s.Reward();
                    _reward.type = (int)reward.Type;
                    _reward.param1 = XCSingleton<UserDataManager>.instance.ConvertRewardParam1(reward.Type, reward.Param1);
                    _reward.param2 = XCSingleton<UserDataManager>.instance.ConvertRewardParam2(reward.Type, reward.Param2);

                    clearInfo.rewards.Add(_reward);

                    if (reward.Type == REWARD_TYPE.RT_GOLD) {
                        totalGoldValue += _reward.param1;
                    }
                    else if (reward.Type == REWARD_TYPE.RT_ESSENCE) {
                        totalCashValue += _reward.param1;
                    }
                }

                // The item is shown only for an event stage whose first first-clear reward is
                // neither gold nor essence and has a first parameter above 0.
                if (GameManager.gameStageData.Type == GameStageData.STAGE_TYPE.ST_EVENT && GameManager.gameStageData.FirstClearRewards != null
                    && GameManager.gameStageData.FirstClearRewards.Length > 0) {
                    if (ParseUtil.ConvertInt(GameManager.gameStageData.FirstClearRewards[0].Param1) > 0
                        && GameManager.gameStageData.FirstClearRewards[0].Type != REWARD_TYPE.RT_GOLD
                        && GameManager.gameStageData.FirstClearRewards[0].Type != REWARD_TYPE.RT_ESSENCE) {
                        m_totalItemObject.SetActive(true);
                        m_totalItemSprite.spriteName = GUICommon.RewardTypeSpriteName(
                            GameManager.gameStageData.FirstClearRewards[0].Type,
                            GameManager.gameStageData.FirstClearRewards[0].Param1,
                            GameManager.gameStageData.FirstClearRewards[0].Param2);
                        m_totalItemLabel.text = GUICommon.RewardToString(
                            GameManager.gameStageData.FirstClearRewards[0].Type,
                            GameManager.gameStageData.FirstClearRewards[0].Param1,
                            GameManager.gameStageData.FirstClearRewards[0].Param2);
                    }
                }
            }


            // 보상 UI 업데이트.
            if (totalGoldValue > 0) {
                m_totalGoldObject.SetActive(true);
                m_totalGoldLabel.text = totalGoldValue.ToString();
            }
            else {
                m_totalGoldObject.SetActive(false);
            }

            if (totalCashValue > 0) {
                m_totalCashObject.SetActive(true);
                m_totalCashLabel.text = totalCashValue.ToString();
            }
            else {
                m_totalCashObject.SetActive(false);
            }

            // Repositioned after the show and hide calls so the hidden entries leave no gaps.
            m_totalObjectGrid.Reposition();


            // The turn and special block count are set after the reward loops but before the
            // record is handed on.
            clearInfo.turn = XCSingleton<GameManager>.instance.gameCondition.CurrentTurn;
            clearInfo.mix_special = XCSingleton<GameManager>.instance.MixSpecialBlockNumber;

            // 업적용 값 갱신
            XCSingleton<UserDataManager>.instance.OnStageClear(clearInfo);

            XCSingleton<UserDataManager>.instance.OnStageClearLocal(clearInfo);

            // 스테이지 클리어 서버 전송.
            XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((success) => {
                c2s.StageClear _reqeust = new c2s.StageClear();
                _reqeust.session_key = XCSingleton<SessionManager>.instance.SessionKey;
                _reqeust.infos.Add(clearInfo);

                if (success) {
                    XCSingleton<NetworkManager>.instance.SendPacket(_reqeust, null, false);
                }
                else {
                    XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(_reqeust);
                }
            });
            
            // Achievement 줄 갱신
            if (GameManager.gameStageData != null) {
                string achieveKey = string.Empty;
                Google2u.ClientStageDataRow clientRow = Google2u.ClientStageData.Instance.GetRow(GameManager.gameStageData.InternalName);

                if (clientRow != null) {
                    achieveKey = clientRow._PGSAchievekey;
                }

                // An empty or missing key unlocks nothing.
                if (!string.IsNullOrEmpty(achieveKey)) {
                    SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achieveKey);
                }

                // The first time event covers stages with an ID up to 30; the retention event
                // below is sent for every stage.
                if(GameManager.gameStageData.ID <= 30) {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Stage Clear " + GameManager.gameStageData.ID);
                }

                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Stage Clear " + GameManager.gameStageData.ID);
            }
        }

        // 다음 스테이지.
        // 스테이지 초기화.
        public void NextStage() {
            // Hiding the panel means OnEnable runs the whole clear flow again the next time it is
            // shown.
            gameObject.SetActive(false);
            XCSingleton<GameManager>.instance.NextStage();
        }

        // 재시도.
        // 동일한 스테이지 재초기화.
        public void Retry() {
            gameObject.SetActive(false);
            XCSingleton<GameManager>.instance.Retry();
        }

        // 나가기.
        public void ExitGame() {
            gameObject.SetActive(false);
            XCSingleton<GameManager>.instance.ExitGame();
        }
    }
}
