/*
 * Runs scripted tutorials: it keeps a list of sequences, and each sequence holds ordered items
 * with their own start and completion conditions. Game phase callbacks, which arrive once Init
 * registers this observer, and the per-frame Update both cache the latest phases and call
 * UpdateTutorialStatus. That method starts a matching sequence and then starts or finishes its
 * current item. Starting an item applies input and logic blocks, cell restrictions, button
 * routing, animation and backgrounds, and ending it reverts them and moves to the next item. When
 * the items run out, the sequence is removed from the list so it cannot run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MagneticPuzzle.GameTutorial
{

    public class TutorialManager : GameObserverSingletonClass<TutorialManager>
    {
        /// <summary>
        /// Hidden in Start, shown whenever an item starts, and hidden again when an item ends,
        /// either at once or after the close animation.
        /// </summary>
        public GameObject[] m_tutorialBackground;

        /// <summary>
        /// Index into m_tutorialSequences. When it is out of range, CurrentTutorialSequence returns
        /// null instead of throwing.
        /// </summary>
        private int m_currentTutorialSequenceIndex;
        /// <summary>
        /// Index into the current sequence's tutorialItems. It is reset to 0 when a sequence starts
        /// or ends.
        /// </summary>
        private int m_currentTutorialItemIndex;

        /// <summary>
        /// Set by every StartTutorialItem call and cleared only when the INPUTABLE phase starts. An
        /// item gated on the INPUTABLE phase start therefore cannot start once any item has already
        /// started in that turn.
        /// </summary>
        private bool m_alreadyTutorialItemExecutedThisTurn = false;

        /// <summary>
        /// Last phases passed to OnEndPhase and OnStartPhase. Item and sequence conditions compare
        /// against these.
        /// </summary>
        private GAME_PHASE m_cachedEndPhase;
        private GAME_PHASE m_cachedStartPhase;

        /// <summary>
        /// Rewritten every frame by UpdateTouchInput, so it is true only on a frame where a touch
        /// was released.
        /// </summary>
        private bool m_isPressed = false;
        /// <summary>
        /// Set by StartTutorialItem and cleared by EndTutorialItem. The sequence flag is set by
        /// StartTutorialSequence and cleared by EndTutorialSequence.
        /// </summary>
        private bool m_isPlayingTutorialItem = false;
        private bool m_isPlayingTutorialSequence = false;

        /// <summary>
        /// Optional Animator on this object that plays the Open and Close states. When it is
        /// absent, backgrounds close immediately.
        /// </summary>
        private Animator m_animator = null;

        // 저장되어 있는 튜토리얼

        public List<TutorialSequence> m_tutorialSequences = new List<TutorialSequence>();

        // Use this for initialization
        void Start()
        {
            if (m_tutorialBackground != null)
            {
                for (int i = 0; i < m_tutorialBackground.Length; i++)
                    m_tutorialBackground[i].SetActive(false);                    
            }

            m_animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Must be called for phase callbacks to arrive; without it, only Update drives
        /// UpdateTutorialStatus.
        /// </summary>
        public void Init()
        {
            ObserverManager.instance.AddGameObserver(this);
        }

        /// <summary>
        /// Status is refreshed first, so an item that starts during this call already makes the
        /// result false. It stays false while an item of an active sequence is playing.
        /// </summary>
        public override bool OnUpdateWaitForStartPhase()
        {
            UpdateTutorialStatus();

            if (m_isPlayingTutorialItem && m_isPlayingTutorialSequence)
                return false;

            return true;
        }

        /// <summary>
        /// Same rule as the wait-for-start callback, applied while the game-clear phase updates.
        /// </summary>
        public override bool OnUpdateGameClear()
        {
            UpdateTutorialStatus();

			if( m_isPlayingTutorialItem && m_isPlayingTutorialSequence )
				return false;

			return true;
        }

        public override void OnEndPhase(GAME_PHASE gamePhase)
        {
            m_cachedEndPhase = gamePhase;

            UpdateTutorialStatus();
        }

        /// <summary>
        /// The flag is reset before UpdateTutorialStatus, so an item gated on the INPUTABLE start
        /// can begin in this same call.
        /// </summary>
        public override void OnStartPhase(GAME_PHASE gamePhase)
        {
            if (gamePhase == GAME_PHASE.INPUTABLE)
                m_alreadyTutorialItemExecutedThisTurn = false;

            m_cachedStartPhase = gamePhase;

            UpdateTutorialStatus();
        }

        /// <summary>
        /// Checking the sequence first lets a sequence that just started begin item 0 in the same
        /// call. For example, a sequence and first item that both start INSTANTLY start together on
        /// the first call after both phases are known. Nothing happens while either cached phase is
        /// NOT_AVAILABLE.
        /// </summary>
        private void UpdateTutorialStatus()
        {
            if ((m_cachedEndPhase == GAME_PHASE.NOT_AVAILABLE) || (m_cachedStartPhase == GAME_PHASE.NOT_AVAILABLE))
                return;

            CheckTutorialSequenceCanStart();

            if (m_isPlayingTutorialSequence)
            {
                if (m_isPlayingTutorialItem)
                    CheckTutorialItemEnded();
                else
                    CheckTutorialItemCanStart();
            }
        }

        private void UpdateMouseInput()
        {
            m_isPressed = false;

            if (Input.GetMouseButtonUp(0) == true)
                m_isPressed = true;
        }

        /// <summary>
        /// Only one ended touch is needed to count as a press, so the loop stops at the first one.
        /// </summary>
        private void UpdateTouchInput()
        {
            // 입력 처리
            m_isPressed = false;

            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    m_isPressed = true;
                    break;
                }
            }
        }

        /// <summary>
        /// After the drag completes the item, the next item is tried immediately instead of waiting
        /// for the next Update.
        /// </summary>
        public void InputStartDrag()
        {
            if (CurrentTutorialItem == null)
                return;

            if (m_isPlayingTutorialItem == false)
                return;

            if (CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.INPUT_START_DRAG)
            {
                EndTutorialItem();

                if (m_isPlayingTutorialSequence)
                    CheckTutorialItemCanStart();
            }
        }

        /// <summary>
        /// Escape works like the tutorial button, but only for items that complete on PRESS_BUTTON.
        /// Status is updated before the touch is read, so a tap ends whichever item is playing
        /// after that update.
        /// </summary>
        void Update()
        {
            if (m_isPlayingTutorialItem && CurrentTutorialItem != null && CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.PRESS_BUTTON)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                    OnButtonClicked("Button");
            }

            UpdateTutorialStatus();

            UpdateTouchInput();

            if (m_isPressed)
                OnClickScreen();
        }

        /// <summary>
        /// Only phase-based completion is handled here. SCREEN, PRESS_BUTTON, INPUT_START_DRAG and
        /// POPUP_CLOSE items end through their input handlers.
        /// </summary>
        private void CheckTutorialItemEnded()
        {
            if (CurrentTutorialItem == null)
                return;

            if (CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.GAME_PHASE_START)
            {
                if (CurrentTutorialItem.completeConditionGamePhase == m_cachedStartPhase)                
                    EndTutorialItem();
            }
            else if (CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.GAME_PHASE_END)
            {
                if (CurrentTutorialItem.completeConditionGamePhase == m_cachedEndPhase)
                    EndTutorialItem();
            }
        }

        /// <summary>
        /// GAME_START and GAME_CLEAR read GameManager's live phase, while the phase conditions use
        /// the cached values. INSTANTLY starts on the first status update after the previous item
        /// ends.
        /// </summary>
        private void CheckTutorialItemCanStart()
        {
            if (m_isPlayingTutorialItem)
                return;

            if (CurrentTutorialItem == null)
                return;


            if (CurrentTutorialItem.tutorialItemStartCondition == TUTORIAL_ITEM_START_CONDITION.GAME_PHASE_START)
            {
                if( CurrentTutorialItem.startConditionGamePhase == m_cachedStartPhase )
                {
                    // For example, if item 0 starts on INPUTABLE and ends later in the same turn,
                    // an item 1 also gated on INPUTABLE waits until the next INPUTABLE phase
                    // starts.
                    if (CurrentTutorialItem.startConditionGamePhase == GAME_PHASE.INPUTABLE && m_alreadyTutorialItemExecutedThisTurn)
                        return;

                    StartTutorialItem(m_currentTutorialItemIndex);
                }                	
            }
            else if (CurrentTutorialItem.tutorialItemStartCondition == TUTORIAL_ITEM_START_CONDITION.GAME_PHASE_END)
            {
                if (CurrentTutorialItem.startConditionGamePhase == m_cachedEndPhase)
					StartTutorialItem(m_currentTutorialItemIndex);            	
            }
            else if (CurrentTutorialItem.tutorialItemStartCondition == TUTORIAL_ITEM_START_CONDITION.INSTANTLY)
            {
                StartTutorialItem(m_currentTutorialItemIndex);
            }
            else if (CurrentTutorialItem.tutorialItemStartCondition == TUTORIAL_ITEM_START_CONDITION.GAME_START)
            {
                if( GameManager.instance.gamePhase == GAME_PHASE.WAITFORSTART )
					StartTutorialItem(m_currentTutorialItemIndex);
            }
            else if (CurrentTutorialItem.tutorialItemStartCondition == TUTORIAL_ITEM_START_CONDITION.GAME_CLEAR)
            {
                if (GameManager.instance.gamePhase == GAME_PHASE.GAMEEND)
                    StartTutorialItem(m_currentTutorialItemIndex);
            }

        }

        // 게임 메니져에서 사용된다
        public bool IsPlaying
        {
            // True from StartTutorialSequence until EndTutorialSequence, including the gaps
            // between items.
            get { return m_isPlayingTutorialSequence; }
        }

        /// <summary>
        /// Scans every stored sequence while none is playing. TARGET_STAGE needs the
        /// "MagneticPuzzle" scene, a last ended phase of WAITFORSTART, and a matching stage
        /// InternalName.
        /// </summary>
        private void CheckTutorialSequenceCanStart()
        {
            if (m_isPlayingTutorialSequence)
                return;

            for (int i = 0; i < m_tutorialSequences.Count; i++)
            {
                if (m_tutorialSequences[i].tutorialSequenceStartCondition == TUTORIAL_SEQUENCE_START_CONDITION.INSTANTLY)
                {
                    StartTutorialSequence(i);
                }
                else if (m_tutorialSequences[i].tutorialSequenceStartCondition == TUTORIAL_SEQUENCE_START_CONDITION.TARGET_STAGE)
                {
                    if (Application.loadedLevelName.Equals("MagneticPuzzle") == true && m_cachedEndPhase == GAME_PHASE.WAITFORSTART)
                    {
                        // Without stage data this returns from the whole scan, not just this
                        // entry.
                        if (GameManager.gameStageData == null)
                            return;

                        if (m_tutorialSequences[i].tutorialTargetStage == GameManager.gameStageData.InternalName)
                            StartTutorialSequence(i);
                    }
                }
            }
        }

        /// <summary>
        /// Does not start an item; item 0 starts later through CheckTutorialItemCanStart. Hints
        /// stay stopped until the sequence ends.
        /// </summary>
        public void StartTutorialSequence(int index)
        {
            m_currentTutorialSequenceIndex = index;
            m_currentTutorialItemIndex = 0;
            m_isPlayingTutorialSequence = true;

            GameManager.s_stopHint = true;
        }

        /// <summary>
        /// ACTIVE_INGAME_BOOSTER passes the sequence's end parameter to GameManager as the booster
        /// to use. Removing the entry is what keeps a finished sequence from matching again.
        /// </summary>
        public void EndTutorialSequence()
        {
            if (CurrentTutorialSequence != null)
            {
                if (CurrentTutorialSequence.tutorialSequenceEndBehaviour == TUTORIAL_SEQUENCE_END_BEHAVIOUR.ACTIVE_INGAME_BOOSTER)
                {
                    GameManager.instance.PreservedUseBoosterName = CurrentTutorialSequence.tutorialSequenceEndParam;
                }
            }

            // 한번 실행되면, 더이상의 튜토리얼은 실행되지 않음
            m_tutorialSequences.RemoveAt(m_currentTutorialSequenceIndex);

            m_currentTutorialSequenceIndex = 0;
            m_currentTutorialItemIndex = 0;

            m_isPlayingTutorialSequence = false;

            // Cell restrictions are cleared here too, so none outlive the sequence.
            GameManager.instance.CurInputDelegate.ClearRestrictDraggableCell();
            GameManager.instance.CurInputDelegate.ClearRestrictMovableCell();

            GameManager.s_stopHint = false;
        }

        private TutorialItem CurrentTutorialItem
        {
            get
            {
                // Returns null when no sequence is active or the index has moved past the last
                // item.
                if ((CurrentTutorialSequence != null) && ((m_currentTutorialItemIndex >= 0) && (m_currentTutorialItemIndex < CurrentTutorialSequence.tutorialItems.Count)))
                {
                    return CurrentTutorialSequence.tutorialItems[m_currentTutorialItemIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        private TutorialSequence CurrentTutorialSequence
        {
            get
            {
                if ((m_currentTutorialSequenceIndex >= 0) && (m_currentTutorialSequenceIndex < m_tutorialSequences.Count))
                {
                    return m_tutorialSequences[m_currentTutorialSequenceIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Callers pass m_currentTutorialItemIndex. CurrentTutorialItem is dereferenced without a
        /// null check, so the index must be valid in the current sequence.
        /// </summary>
        public void StartTutorialItem(int index)
        {
            m_alreadyTutorialItemExecutedThisTurn = true;
            m_currentTutorialItemIndex = index;
            m_isPlayingTutorialItem = true;

            // 모두 잠그기
            if( CurrentTutorialItem.isBlockingGameInput )
                InputDelegate.BlockGameInput = true;

            // 게임 로직 잠그기
            if( CurrentTutorialItem.isBlockingGameLogic )
                GameManager.stopGameLoop = true;

            // 이동 제한
            GameManager.instance.CurInputDelegate.ClearRestrictDraggableCell();
            // The restrictions were cleared first, so only this item's draggable cells remain, and
            // likewise for the movable cells below.
            for (int i = 0; i < CurrentTutorialItem.restrictDraggableCell.Count; i++)
            {
                GameManager.instance.CurInputDelegate.AddRestrictDraggableCell(CurrentTutorialItem.restrictDraggableCell[i]);
            }

            // 움직임 제한
            GameManager.instance.CurInputDelegate.ClearRestrictMovableCell();
            for (int i = 0; i < CurrentTutorialItem.restrictMovableCell.Count; i++)
            {
                GameManager.instance.CurInputDelegate.AddRestrictMovableCell(CurrentTutorialItem.restrictMovableCell[i]);
            }

            // 버튼 입력이 있을 때 처리
            if( CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.PRESS_BUTTON )
            {
                // This manager becomes EventDelegate's execute target, and input is blocked for
                // "Button". EndTutorialItem undoes both.
                EventDelegate.sExecuteDelegate = this;
                EventDelegate.ActiveInputBlock("Button");
            }

            // 애니메이션 실행
            if (string.IsNullOrEmpty(CurrentTutorialItem.tutorialAnimationName) == false)
            {
                CurrentTutorialSequence.tutorialSequenceObject.gameObject.SetActive(true);
                // Rebind resets the animator before Play, so each item's animation starts from its
                // initial state.
                CurrentTutorialSequence.tutorialSequenceObject.Rebind();
                CurrentTutorialSequence.tutorialSequenceObject.Play(CurrentTutorialItem.tutorialAnimationName  );

            }

            if (m_tutorialBackground != null)
            {
                for( int i = 0; i < m_tutorialBackground.Length; i++ )
                    m_tutorialBackground[i].SetActive(true);
            }

            if (m_animator != null)
            {
                // Restarts the Open state on layer 0 from normalized time 0, even if it was
                // already playing.
                m_animator.Play("Open", 0, 0f);
            }
        }

        /// <summary>
        /// The blocks and button handling are reverted before the index moves, while
        /// CurrentTutorialItem still refers to the finishing item.
        /// </summary>
        public void EndTutorialItem()
        {
            CurrentTutorialSequence.tutorialSequenceObject.gameObject.SetActive(false);

            // 모두 잠그기 해제
            if( CurrentTutorialItem.isBlockingGameInput )
                InputDelegate.BlockGameInput = false;

            // 게임 로직 잠그기 해제
            if( CurrentTutorialItem.isBlockingGameLogic )
                GameManager.stopGameLoop = false;

            m_isPlayingTutorialItem = false;

            // 이동 제한
            GameManager.instance.CurInputDelegate.ClearRestrictDraggableCell();

            // 움직임 제한
            GameManager.instance.CurInputDelegate.ClearRestrictMovableCell();

            // 버튼 입력이 있을 때 처리
            if (CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.PRESS_BUTTON)
            {
                EventDelegate.sExecuteDelegate = null;
                EventDelegate.DeactiveInputBlock();
            }

            // 다음 튜토리얼 실행하기

            m_currentTutorialItemIndex++;
            // For example, with 3 items, ending item 2 moves the index to 3, and because 3 <= 3
            // the sequence ends and is removed.
            if (CurrentTutorialSequence.tutorialItems.Count <= m_currentTutorialItemIndex)
            {
                EndTutorialSequence();
            }

            if (m_animator != null)
            {
                m_animator.Play("Close", 0, 0f);
                // The backgrounds stay visible for one second so the Close animation can play over
                // them. If a new item opens sooner, the delayed close leaves its backgrounds shown.
                StartCoroutine(OnCloseAnimation());
            }
            else
            {
                CloseAllBackground();
            }
        }

        /// <summary>
        /// Started by EndTutorialItem only when an Animator is present.
        /// </summary>
        IEnumerator OnCloseAnimation()
        {
            yield return(new WaitForSeconds(1.0f));

            if (m_isPlayingTutorialItem == false)
                CloseAllBackground();
        }

        void CloseAllBackground()
        {
            if (m_tutorialBackground != null)
            {
                for (int i = 0; i < m_tutorialBackground.Length; i++)
                    m_tutorialBackground[i].SetActive(false);
            }
        }

        /// <summary>
        /// Any name other than "Button" is ignored. The item ends without checking its completion
        /// condition.
        /// </summary>
        public void OnButtonClicked(string buttonName)
        {
            if (buttonName == "Button")
            {
                EndTutorialItem();
            }
        }

        /// <summary>
        /// Called from Update on a frame when a touch was released. It ends only items that
        /// complete on SCREEN.
        /// </summary>
        public void OnClickScreen()
        {
            if (m_isPlayingTutorialItem && CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.SCREEN)            
                EndTutorialItem();            
        }

        public void OnClosePopup()
        {
            // Public hook for popups. It ends the playing item only if it completes on
            // POPUP_CLOSE.
            if (m_isPlayingTutorialItem && CurrentTutorialItem.tutorialCompleteCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.POPUP_CLOSE)            
                EndTutorialItem();            
        }
    }

}
