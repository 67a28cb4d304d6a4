/*
 * Fills the goal slots from the stage's clear conditions. Update then waits for the show time or a
 * tap, starts each shown goal's tween, and waits until every tween has stopped. It then finishes
 * the goals and hands over to GameManager.StartGame. m_isClosing splits Update into these two
 * stages, and OpenGameQuestPanel resets it and the timer so the panel can be opened again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// The goals shown when a stage starts. A tap (or a few seconds) closes the panel: each goal
    /// flies to its item on the game screen, and once they have landed the game starts.
    /// </summary>
    public class GUIGameQuestCtrl : MonoBehaviour
    {
        public UILabel m_stageNameLabel;
        public List<GUIClearConditionCtrl> m_clearConditionCtrls = new List<GUIClearConditionCtrl>();
        /// <summary>
        /// Seconds the panel stays before it closes by itself.
        /// </summary>
        public float m_showTime = 2f;

        float m_time;
        bool m_isClosing;

        public void OpenGameQuestPanel(GameStageData gameStageData, GameCondition gameCondition)
        {
            gameObject.SetActive(true);

            if (gameStageData != null)
                m_stageNameLabel.text = DataManager.instance.String.Get(gameStageData.UIName);

            // index counts the filled slots apart from i, because goals that are null or not shown
            // are skipped without using a slot, and goals beyond the slot count are dropped.
            int index = 0;
            for (int i = 0; i < gameCondition.gameClearConditions.Count && index < m_clearConditionCtrls.Count; ++i)
            {
                if (gameCondition.gameClearConditions[i] == null || !gameCondition.gameClearConditions[i].CanShowClearConditionGUI())
                    continue;

                m_clearConditionCtrls[index].ClearSetting();
                m_clearConditionCtrls[index].Init(gameCondition.gameClearConditions[i], index);
                ++index;
            }

            // The boss goal takes the next free slot, and only if one is left.
            if (XCSingleton<GameManager>.instance.isBossStage && index < m_clearConditionCtrls.Count)
            {
                m_clearConditionCtrls[index].ClearSetting();
                m_clearConditionCtrls[index].InitBossCondition();
                ++index;
            }

            // Unused slots are hidden, and Update tweens and finishes only the active ones.
            for (int i = index; i < m_clearConditionCtrls.Count; ++i)
                m_clearConditionCtrls[i].gameObject.SetActive(false);

            m_time = 0f;
            m_isClosing = false;
        }

        void Update()
        {
            if (!m_isClosing)
            {
                m_time += Time.deltaTime;
                if (m_time >= m_showTime || Input.GetMouseButtonDown(0))
                {
                    // This is set before the tweens start, so they are started only once.
                    m_isClosing = true;
                    for (int i = 0; i < m_clearConditionCtrls.Count; ++i)
                    {
                        if (m_clearConditionCtrls[i].gameObject.activeSelf)
                            m_clearConditionCtrls[i].PlayTweenPosition();
                    }
                }
                return;
            }

            // While any shown goal is still tweening the frame ends here, and the closing steps
            // below run on the first frame none is.
            for (int i = 0; i < m_clearConditionCtrls.Count; ++i)
            {
                if (m_clearConditionCtrls[i].gameObject.activeSelf && m_clearConditionCtrls[i].IsPlaying())
                    return;
            }

            for (int i = 0; i < m_clearConditionCtrls.Count; ++i)
            {
                if (m_clearConditionCtrls[i].gameObject.activeSelf)
                {
                    m_clearConditionCtrls[i].OnFinished();
                    m_clearConditionCtrls[i].gameObject.SetActive(false);
                }
            }

            // The panel is deactivated before StartGame, so this Update stops running.
            gameObject.SetActive(false);
            XCSingleton<GameManager>.instance.StartGame();
        }
    }
}
