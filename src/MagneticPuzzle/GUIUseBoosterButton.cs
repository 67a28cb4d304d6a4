/*
 * In-game booster button. Init decides whether the button is shown, and Update switches between
 * the owned-count label and the plus sign. UseBooster either opens the buy panel or, when the game
 * accepts input, hands control to a BoosterDelegate and hides the button. The delegate later calls
 * ExecuteBooster, which records the use locally and for the server, or FinishBooster; both show
 * the button again. The is...Active fields mirror the children's active state, so SetActive is
 * called only when that state changes.
 */
using UnityEngine;

// 게임내에서 사용하는 부스터 버튼표시 (Skill버튼)  

namespace MagneticPuzzle
{
    public class GUIUseBoosterButton : MonoBehaviour
    {
        #region VAR
        public string m_internalName;            // 부스터 내부이름

        private UIButton				m_uiButton;
        public UISprite					m_boosterSprite;        // 부스터 스프라이트: 부스터 data에서 받아와 설정
        public UISprite					m_plusSprite;           // '+' 표시 스프라이트: 가지고 있는 부스터가 0개 일때만 활성
        public UILabel					m_boosterNumber;       // 갖고 있는 부스터 개수표시 : 가지고 있는 부스터가 0개 일때만 비활성
        public GameObject				m_selectEffect;         //사용시 나타남?

        private BoosterData				m_boosterData;          // 부스터 데이터
        private BoosterInfo				m_boosterInfo;          // 부스터 관련정보
        private GUIBoosterCtrl			m_guiBoosterCtrl;
        private Vector3					m_defaultScale;
        /// <summary>
        /// Passed to the BoosterDelegate created in UseBooster.
        /// </summary>
        private int						m_btnIndex;

        /// <summary>
        /// These cached flags are seeded from the real state in Init, and Update relies on them
        /// staying in step. Code that toggles these children elsewhere has to update the matching
        /// flag as well.
        /// </summary>
        private bool                    isPlusSpriteActive      = true;
        private bool                    isBoosterNumberActive   = true;
        private bool                    isSelectEffectActive    = true;
        
        public GameObject				m_closedObject;
        #endregion

        public BoosterData boosterData { get { return m_boosterData; } }

        #region FUNC
        void Awake()
        {
            m_defaultScale = transform.localScale;
        }

        // Use this for initialization
        void Start ()
        {
        }
        
        /// <summary>
        /// Returns before any field is set, after hiding the button and showing m_closedObject, in
        /// two cases: the booster is not open, or the current stage's internal name is stage1,
        /// stage2 or stage3.
        /// </summary>
        public void Init(BoosterData boosterData, GUIBoosterCtrl guiBoosterCtrl, int btnIndex)
        {
            // 오픈된 부스터인지 확인

            if (XCSingleton<UserDataManager>.instance.Booster.IsBoosterOpen(boosterData) == false)
            {
                gameObject.SetActive(false);

                if (m_closedObject != null)
                    m_closedObject.SetActive(true);

                return;
            }

            // When there is no current stage data, this stage check is skipped and the button is
            // shown.
            if(GameManager.gameStageData != null) // 1~3스테이지에서는 부스터 비활성화
                if (GameManager.gameStageData.InternalName.Equals("stage1") ||
                    GameManager.gameStageData.InternalName.Equals("stage2") ||
                    GameManager.gameStageData.InternalName.Equals("stage3"))
                {
                    gameObject.SetActive(false);
                    if (m_closedObject != null)
                    m_closedObject.SetActive(true);
                
                    return;
                }
            
            gameObject.SetActive(true);
            
            if (m_closedObject != null)
            {
                m_closedObject.SetActive(false);
            }

            // 각 부스터들에 고유 내부이름 지정
            m_internalName	= boosterData.InternalName;

            m_btnIndex		= btnIndex;

            m_guiBoosterCtrl= guiBoosterCtrl;

            m_uiButton		= GetComponent<UIButton>();

            m_boosterData	= boosterData;

            //부스터에 대한 정보
            m_boosterInfo	= XCSingleton<UserDataManager>.instance.Booster.GetBoosterInfo(boosterData.InternalName);

            m_boosterSprite.spriteName = m_boosterData.IconName;
            
            // Reads activeInHierarchy, so a child that is active itself but sits under an inactive
            // parent is recorded as inactive.
            isPlusSpriteActive      = m_plusSprite      .gameObject.activeInHierarchy;
            isBoosterNumberActive   = m_boosterNumber   .gameObject.activeInHierarchy;
            isSelectEffectActive    = m_selectEffect    .gameObject.activeInHierarchy;

        }

		void Update()
        {
            // A null info is treated the same as a count of zero.
            if (m_boosterInfo != null && m_boosterInfo.Count > 0)
            {
                if(isBoosterNumberActive == false)
                {
                    m_boosterNumber.gameObject.SetActive(true);
                    isBoosterNumberActive = true;
                }
                
                m_boosterNumber.text = m_boosterInfo.Count.ToString();
            
                if(isPlusSpriteActive == true)
                {
                    m_plusSprite.gameObject.SetActive(false);
                    isPlusSpriteActive = false;
                }
            }
            else
            {
                if (isPlusSpriteActive == false)
                {
                    m_plusSprite.gameObject.SetActive(true);
                    isPlusSpriteActive = true;
                }

                if (isBoosterNumberActive == true)
                {
                    m_boosterNumber.gameObject.SetActive(false);
                    isBoosterNumberActive = false;
                }
            }
        }

        /// <summary>
        /// The empty-stock check comes before the phase checks, so the buy panel opens even when
        /// the game is not accepting input.
        /// </summary>
        public void UseBooster()
        {
            // 부스터를 사용하지 못하는 상황이면 바로 리턴한다.
            // 게임이 아직 Inputable하지 않거나, 블록이 드래그 중이거나,
            // 배치 가능한 블록이 애니메이션 중이거나 게임 종료시 준비중일때

            // 부스터 개수가 0개일 경우 부스터 구매창 오픈하기!
            if (m_boosterInfo == null || m_boosterInfo.Count <= 0)
            {
                m_guiBoosterCtrl.OpenBuyPanel(m_boosterData);
                return;
            }
            
            // Each of these checks returns silently and leaves the button visible and usable.
            if (XCSingleton<GameManager>.instance.gamePhase != GAME_PHASE.INPUTABLE)
                return;

            if (XCSingleton<GameManager>.instance.IsUsingInGameBooster)
                return;

            if (XCSingleton<GameManager>.instance.CurInputDelegate.draggingBlocks.Count > 0)
                return;

            // 부스터 사용시 배치되어있는 블럭들의 이펙트가 꼬이지 않도록 블럭들의 위치를 리프레쉬
            XCSingleton<GameManager>.instance.RefreshBlockPosition();

			m_selectEffect.SetActive(true);
            isSelectEffectActive = true;

            m_selectEffect.SetActive(false);

            // 부스터 시전 대기 이펙트로 delegate를 생성
            BoosterDelegate boosterDelegate = BoosterDelegate.CreateBoosterDelegate(m_boosterData, FinishBooster, m_btnIndex);
            // The delegate gets FinishBooster as its finish callback and ExecuteBooster as its
            // execute callback. The button stays hidden until one of them reactivates it.
            boosterDelegate.SetExecuteDelegate(ExecuteBooster);

            gameObject.SetActive(false);
        }

        
        public void ExecuteBooster() // 실행시 활성화
        {
            // 각 부스터마다 실행했을 때 사용햇다는 정보 시작!
            if (m_boosterData != null)
            {
                // Only IDs 15 to 18 report a named retention event to the analytics plugin. Other
                // IDs report nothing.
                switch(m_boosterData.ID)
                {
                case 15: // 렌즈 아답릭스기능
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Use Goggle");
                    break;
                case 16: // 팽창 아답릭스기능
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Use Puffer");
                    break;
                case 17: // 태풍 아답릭스기능
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Use Tornado");
                    break;
                case 18: // 항아리 아답릭스기능
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Use Pottery");
                    break;
                }
            }


            // The local count is reduced through OnBoosterUse whether or not the session refresh
            // succeeded. On failure the packet goes to ServerSyncManager instead of being sent.
            XCSingleton<NetworkManager>.instance.CheckAndRefreshSession((bool success) =>
            {
                c2s.BoosterUse.BoosterUseInfo useInfo = new c2s.BoosterUse.BoosterUseInfo();
                useInfo.booster_id		= m_boosterData.ID;
                // Each use consumes one booster and is timestamped with TimeManager's current Unix
                // time.
                useInfo.amount			= 1;
                useInfo.use_time		= XCSingleton<TimeManager>.instance.CurUnixTime;
                
                c2s.BoosterUse useBooster = new c2s.BoosterUse();
                useBooster.session_key	= XCSingleton<SessionManager>.instance.SessionKey;
                useBooster.infos.Add(useInfo);
                
                XCSingleton<UserDataManager>.instance.OnBoosterUse(useInfo);

                if (success)
                    XCSingleton<NetworkManager>.instance.SendPacket(useBooster);
                else
                    XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(useBooster);
            });

            // The button is shown again right away, without waiting for the session callback.
            gameObject.SetActive(true);
        }

        public void FinishBooster()
        {
            // Clears the selection effect and its flag before showing the button again.
            m_selectEffect.SetActive(false);
            isSelectEffectActive = false;
            gameObject.SetActive(true);
        }
        #endregion
    }
}
