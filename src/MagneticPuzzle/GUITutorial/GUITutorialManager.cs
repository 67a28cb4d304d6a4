/*
 * Runs scripted UI tutorials made of ordered sequences of items. OnAwake keeps a copy of the
 * serialized list and flags a refresh. Update performs that refresh once the stage map stops
 * playing: it numbers sequences and items, reads each sequence's cleared flag from PlayerPrefs,
 * drops cleared ones and starts the first sequence whose condition holds. While a sequence plays,
 * Update alternates per item between a start check and a completion check, with window-open starts
 * arriving through OnWindowOpen and button completions through OnButtonClicked. Finishing the last
 * item stores the sequence's cleared flag and removes it from the list.
 */
using UnityEngine;
using System.Collections.Generic;



namespace MagneticPuzzle.GUITutorial
{
    [System.Serializable]
    public class TutorialSequence
    {
        public int                              tutorialSequeceID;
        public List<TutorialItem>               tutorialItems = new List<TutorialItem>();
        public bool                             isBlockStageInfo;

        public TUTORIAL_SEQUENCE_START_CONDITION    startCondition;
        public string                               startConditionParam;

        public bool                             isCleared;


        /// <summary>
        /// Key under which the cleared flag lives in PlayerPrefs, e.g. ID 3 gives "t_3". Since the
        /// ID is reassigned from list position on refresh, reordering the serialized list changes
        /// which sequence reads which key.
        /// </summary>
        public string internalName
        {
            get
            {
                return "t_" + tutorialSequeceID.ToString();
            }
        }
    };

    [System.Serializable]
    public class TutorialItem
    {
        public int                              tutorialItemID;
        public GameObject                       tutorialGameObject;
        public string                           animationName;

        public TUTORIAL_ITEM_START_CONDITION    startCondition;
        public string                           startConditionParam;

        public TUTORIAL_ITEM_COMPLETE_CONDITION completeCondition;
        public string                           completeConditionParam;

        public UIButton                         buttonRef;
    };

    
    
    public class GUITutorialManager : XCSingleton<GUITutorialManager>
    {
        public List<TutorialSequence>           m_tutorialSequences = new List<TutorialSequence>();
        /// <summary>
        /// Holds the same sequence objects as the serialized list, so TestReset can restore entries
        /// removed when cleared or completed.
        /// </summary>
        List<TutorialSequence>                  m_cachedTutorialSequences = new List<TutorialSequence>();
        /// <summary>
        /// When false, the next refresh ignores PlayerPrefs and treats every sequence as uncleared;
        /// Update sets it back to true after that refresh.
        /// </summary>
        bool                                    m_loadFromTxt = true;

        bool                                    m_isPlayingSequence;
        public bool                             IsPlayingSequence
        {
            get
            {
                return m_isPlayingSequence;
            }
        }

        public bool                             IsBlockStageInfo
        {
            get
            {
                if (m_currentTutorialSequence == null)
                {
                    return false;
                }

                return m_currentTutorialSequence.isBlockStageInfo;
            }
        }



        TutorialSequence                        m_currentTutorialSequence;
        TutorialItem                            m_currentTutorialItem;

        
        Animator                                m_animator;
        GUIStageMapCtrl                         m_stageMapCtrl;

        /// <summary>
        /// Set by OnAwake and TestReset and consumed by a single refresh in Update. Only one
        /// sequence starts per refresh, and finishing it does not start another.
        /// </summary>
        bool                                    m_isRefreshable;



        public override void  OnAwake()
        {
            m_cachedTutorialSequences.AddRange(m_tutorialSequences);
            m_animator = GetComponent<Animator>();
            m_stageMapCtrl = FindObjectOfType<GUIStageMapCtrl>();

            UIPanel.AddInitEvent(OnWindowOpen);


            m_isRefreshable = true;
            m_loadFromTxt = true;

        }



        public override void WillBeDestroyed()
        {
            UIPanel.ClearInitEvent();
        }

        /// <summary>
        /// Registered with UIPanel in OnAwake. Starts the current item only when a sequence is
        /// playing, no item is showing, and the item waits for a window whose name equals
        /// startConditionParam.
        /// </summary>
        public void OnWindowOpen(string name)
        {
            if (m_isPlayingSequence == false)
            {
                return;
            }

            if (m_isPlayingItem == true)
            {
                return;
            }

            if (m_currentTutorialItem.startCondition != TUTORIAL_ITEM_START_CONDITION.WINDOW_OPEN)
            {
                return;
            }

            if (m_currentTutorialItem.startConditionParam != name)
            {
                return;
            }

            StartTutorialItem();
        }



        void RefreshTutorialSequences(bool loadFromTxt = true)
        {
            for (int i = 0; i < m_tutorialSequences.Count; i++)
            {
                if (m_tutorialSequences[i] == null)
                {
                    continue;
                }

                // IDs follow list position before cleared entries are removed, so internalName
                // keys stay tied to the serialized order.
                m_tutorialSequences[i].tutorialSequeceID = i;

                if (loadFromTxt)
                {
                    // PlayerPrefs.GetInt returns 0 for a missing key, so a sequence never
                    // completed counts as uncleared.
                    m_tutorialSequences[i].isCleared = PlayerPrefs.GetInt(m_tutorialSequences[i].internalName) == 0 ? false : true;
                }
                else
                {
                    m_tutorialSequences[i].isCleared = false;
                }

                for (int j = 0; j < m_tutorialSequences[i].tutorialItems.Count; j++)
                {
                    if (m_tutorialSequences[i].tutorialItems[j] == null)
                    {
                        continue;
                    }

                    // CompleteTutorialItem finds the next item at tutorialItemID + 1, so item IDs
                    // must equal list positions, which this numbering guarantees.
                    m_tutorialSequences[i].tutorialItems[j].tutorialItemID = j;
                }
            }

            m_tutorialSequences.RemoveAll(x => x.isCleared);

            // On success, index is the position of the sequence to start in the list already
            // stripped of cleared entries.
            int index = 0;
            if (CheckTutorialSequence(out index))
            {
                StartTutoriaSequence(m_tutorialSequences[index]);
            }
        }

        /// <summary>
        /// Restores every cached sequence and makes the next refresh ignore stored cleared flags,
        /// so all tutorials can replay; the values in PlayerPrefs are not touched here.
        /// </summary>
        public void TestReset()
        {
            m_tutorialSequences.Clear();
            m_tutorialSequences.AddRange(m_cachedTutorialSequences);
            m_isRefreshable = true;
            m_loadFromTxt = false;
        }

        void Update()
        {
            // The refresh waits while the stage map reports IsPlaying, and the early return keeps
            // item checks from running until it has happened.
            if (m_isRefreshable)
            {
                if (!GUIStageMapCtrl.instance.IsPlaying)
                {
                    RefreshTutorialSequences(m_loadFromTxt);
                    m_isRefreshable = false;
                    m_loadFromTxt = true;
                }



                return;
            }




            if (m_isPlayingSequence == false)
            {
                return;
            }



            // An item is either showing and waiting for completion, or queued and waiting for its
            // start condition; StartTutorialItem and CompleteTutorialItem flip between the two.
            if (m_isPlayingItem)
            {
                if (CheckTutorialItemComplete())
                {
                    CompleteTutorialItem();
                }
            }
            else
            {
                if (CheckTutorialItemStart())
                {
                    StartTutorialItem();
                }
            }

        }

        /// <summary>
        /// True while a sequence plays, or when one in the list is ready to start now.
        /// </summary>
        public bool TutorialWillStart
        {
            get
            {
                if (m_isPlayingSequence)
                {
                    return true;
                }

                int index;
                return CheckTutorialSequence(out index);
            }
        }

        

        /// <summary>
        /// Scans in order and returns the first uncleared sequence whose STAGE_OPEN condition
        /// holds, leaving its position in i. On failure i ends at Count, or at 0 if a sequence is
        /// already playing. Other start conditions never match here.
        /// </summary>
        bool CheckTutorialSequence(out int i)
        {
            i = 0;

            if (m_isPlayingSequence)
            {
                return false;
            }

            for (i = 0; i < m_tutorialSequences.Count; i++)
            {
                if (m_tutorialSequences[i] == null)
                {
                    continue;
                }

                if (m_tutorialSequences[i].isCleared)
                {
                    continue;
                }

                if (m_tutorialSequences[i].startCondition == TUTORIAL_SEQUENCE_START_CONDITION.STAGE_OPEN)
                {
                    // startConditionParam names a stage. The tutorial fires when that stage's next
                    // stage is open but has no clear record yet.
                    var previousStageData = DataManager.instance.GameStage.GetStageData(m_tutorialSequences[i].startConditionParam);
                    StageClearInfo info = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(previousStageData.NextStageName);
                    if (XCSingleton<UserDataManager>.instance.IsStageOpen(previousStageData.NextStage) && info == null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        bool CheckTutorialSequenceUpdate(out int i)
        {
            i = 0;

            if (m_isPlayingSequence)
            {
                return false;
            }
            return false;
        }

        bool                                    m_isPlayingItem;
        public bool                             IsPlayingItem
        {
            get
            {
                return m_isPlayingItem;
            }
        }

        bool CheckTutorialItemStart()
        {
            if (m_isPlayingItem)
            {
                return false;
            }
            bool isStart = false;
            
            // NONE starts on the next Update. WINDOW_OPEN stays false here, so such items start
            // only through OnWindowOpen.
            switch (m_currentTutorialItem.startCondition)
            {
                case TUTORIAL_ITEM_START_CONDITION.NONE:
                    isStart = true;
                    break;
                case TUTORIAL_ITEM_START_CONDITION.WINDOW_OPEN:
                    break;
               
            }

            return isStart;
        }

        bool CheckTutorialItemComplete()
        {
            bool isComplete = false;

            switch (m_currentTutorialItem.completeCondition)
            {
                // Completes on a release of mouse button 0 in a frame where the referenced button
                // is assigned but not active and enabled; with no buttonRef assigned, this check
                // never completes.
                case TUTORIAL_ITEM_COMPLETE_CONDITION.PRESS_BUTTON:
                    if (m_currentTutorialItem.buttonRef != null && !m_currentTutorialItem.buttonRef.isActiveAndEnabled)
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            isComplete = true;     
                        }
                    }
                    break;
                case TUTORIAL_ITEM_COMPLETE_CONDITION.TOUCH_SCREEN:
                    // GetMouseButtonUp is true only in the frame of release, so any release
                    // anywhere finishes the item.
                    if (Input.GetMouseButtonUp(0))
                    {
                        isComplete = true;
                    }
                    break;
            }

            return isComplete;
        }





        /// <summary>
        /// Selects the first item but leaves it unstarted, so Update checks its start condition; a
        /// sequence with no items is marked cleared at once.
        /// </summary>
        void StartTutoriaSequence(TutorialSequence tutorialSequence)
        {
            m_isPlayingSequence = true;
            m_currentTutorialSequence = tutorialSequence;
            if (m_currentTutorialSequence.tutorialItems.Count > 0)
            {
                m_currentTutorialItem = m_currentTutorialSequence.tutorialItems[0];
                m_isPlayingItem = false;
            }
            else
            {
                CompleteTutorialSequence();
            }
        }

        void StartTutorialItem()
        {
            if (m_currentTutorialItem.tutorialGameObject != null)
            {
                m_currentTutorialItem.tutorialGameObject.SetActive(true);
            }

            if (!string.IsNullOrEmpty(m_currentTutorialItem.animationName))
            {
                m_animator.Play(m_currentTutorialItem.animationName);
            }

            // For PRESS_BUTTON items the manager registers itself with EventDelegate and activates
            // an input block, passing the button name held in completeConditionParam.
            if (m_currentTutorialItem.completeCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.PRESS_BUTTON)
            {
                EventDelegate.sExecuteDelegate = this;
                EventDelegate.ActiveInputBlock(m_currentTutorialItem.completeConditionParam);
            }


            m_isPlayingItem = true;
        }

        void CompleteTutorialItem()
        {
            m_isPlayingItem = false;
            m_animator.Play("Empty");

            // Read before the current item is replaced, so the input-block release below applies
            // to the item that just finished, not the next one.
            TUTORIAL_ITEM_COMPLETE_CONDITION completedCondition = m_currentTutorialItem.completeCondition;

            if (m_currentTutorialItem.tutorialGameObject != null)
            {
                m_currentTutorialItem.tutorialGameObject.SetActive(false);
            }

            TutorialItem nextTutorialItem = null;
            // The next item is the one after this item's ID; when none remains, the sequence
            // completes.
            if (m_currentTutorialItem.tutorialItemID + 1 < m_currentTutorialSequence.tutorialItems.Count)
            {
                nextTutorialItem = m_currentTutorialSequence.tutorialItems[m_currentTutorialItem.tutorialItemID + 1];
            }

            if (nextTutorialItem == null)
            {
                CompleteTutorialSequence();
            }
            else
            {  
                m_currentTutorialItem = nextTutorialItem;
            }

            if (completedCondition == TUTORIAL_ITEM_COMPLETE_CONDITION.PRESS_BUTTON)
            {
                EventDelegate.sExecuteDelegate = null;
                EventDelegate.DeactiveInputBlock();
            }
        }


        

        /// <summary>
        /// Storing 1 under internalName makes later refreshes that read PlayerPrefs drop this
        /// sequence. Removing it from the list stops CheckTutorialSequence from choosing it again
        /// until TestReset restores it.
        /// </summary>
        void CompleteTutorialSequence()
        {
            m_isPlayingSequence = false;

            PlayerPrefs.SetInt(m_currentTutorialSequence.internalName, 1);
            m_tutorialSequences.Remove(m_currentTutorialSequence);
            m_currentTutorialSequence = null;
        }

        /// <summary>
        /// Completes the current item when the clicked button's name equals its
        /// completeConditionParam.
        /// </summary>
        public void OnButtonClicked(string buttonName)
        {
            if (buttonName == m_currentTutorialItem.completeConditionParam)
            {
                CompleteTutorialItem();
            }
        }
    }

    
}
