/*
 * Central in-game HUD controller: it holds scene references to GUI panels, the character Animator
 * and the scrolling background, and forwards calls to them. Init must run before the first Update,
 * because it captures the game condition and the label's start colour that the per-frame
 * remaining-count refresh relies on. Each Update lazily fetches the cameras and rewrites the
 * remaining moves or time label and the score. PlayCharacterAnimation turns an animation request
 * into Animator parameters and a background scroll speed, and randomly shifts the path's vanishing
 * point on big combos and star pickups.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle
{
    public class GameGUIManager : XCSingleton<GameGUIManager>
    {
        public Camera m_guiCamera;

        public GUIBossHPBar m_guiBossHpBar;

        public GUIBoosterCtrl m_guiBoosterCtrl;

        public GUIUseBooster m_guiUseBooster;

        public GUIScoreCtrl m_guiScoreCtl;

        public GUIStageInfoCtrl m_guiStageInfoCtrl;

        public UILabel m_scoreText;

        public GUIScoreEffectCtrl m_guiScoreEffectCtrl;

        public GUIReadyBoosterInfo m_guiReadyBoosterInfo;
        public GUICharacterPassiveSkillInfo m_guiCharacterPassiveSkillInfo;

        public GameObject m_shufflingObject;

        public UILabel m_stageName;
        public Transform m_clearConditionTransform;
        public List<GUIClearConditionItem> m_guiClearConditionItems = new List<GUIClearConditionItem>();
        public GUIClearConditionItem m_guiClearConditionScoreItem;

        public UILabel m_gameOverNumberText;
        /// <summary>
        /// Overwritten in Init from the label's current colour, so the Inspector value matters only
        /// if Init never runs. This is the colour restored when more than 5 turns remain.
        /// </summary>
        public Color m_gameOverNumberStartColor;
        /// <summary>
        /// Captured in Init from GameManager and read every frame by UpdateGameOverNumberText and
        /// by OpenGameQuestPanel.
        /// </summary>
        GameCondition m_gameCondition;
        public GUIMatchSpecialEffect m_guiMatchSpecialEffect;

        public GUIGameQuestCtrl m_guiGameQuestCtrl;

        public Transform m_starEffectDestination;

        public Transform m_cardRespawnRoot;

        public Animator m_passivePlayAnimator;

        public GUIGetBoosterInfo m_guiGetBoosterInfo;

        /// <summary>
        /// Both cameras are fetched lazily in Update from the singletons rather than assigned in
        /// the Inspector.
        /// </summary>
        private Camera m_worldCam;
        private Camera m_guiCam;
        public Transform m_characterTarget;

        public Camera GUICamera
        {
            get
            {
                return m_guiCamera;
            }
        }

        public GUIBossHPBar guiBossHpBar
        {
            get
            {
                return m_guiBossHpBar;
            }
        }

        public GUIUseBooster guiUseBooster
        {
            get
            {
                return m_guiUseBooster;
            }
        }

        public Transform scoreTextTransform
        {
            get
            {
                return m_scoreText.transform;
            }
        }

        public GUIScoreEffectCtrl guiScoreEffectCtrl
        {
            get
            {
                return m_guiScoreEffectCtrl;
            }
        }

        public GUIReadyBoosterInfo guiReadyBoosterInfo
        {
            get
            {
                return m_guiReadyBoosterInfo;
            }
        }

        public GUICharacterPassiveSkillInfo guiCharacterPassiveSkillInfo
        {
            get
            {
                return m_guiCharacterPassiveSkillInfo;
            }
        }

        public GUIClearConditionItem GetGUIClearConditionItem(int index)
        {
            // -1ならスコア
            if(index == -1)
            {
                return m_guiClearConditionScoreItem;
            }

            // Any other negative index, or one at or past Count, yields null rather than throwing.
            if(index < 0 || index >= m_guiClearConditionItems.Count)
            {
                return null;
            }

            return m_guiClearConditionItems[index];
        }

        /// <summary>
        /// Linear search that skips null slots and returns the first item whose
        /// curGameClearCondition equals gcc, or null if none does.
        /// </summary>
        public GUIClearConditionItem GetGUIClearConditionItem(GameClearCondition gcc)
        {
            for(int i = 0; i < m_guiClearConditionItems.Count; i++)
            {
                if(m_guiClearConditionItems[i] == null)
                {
                    continue;
                }

                if(m_guiClearConditionItems[i].curGameClearCondition == gcc)
                {
                    return m_guiClearConditionItems[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Enables each item's UITweener and plays it with Play(false), the reverse direction in
        /// NGUI; HideGUIGameClearEffect resets each tweener and plays it forward.
        /// </summary>
        public void ShowGUIGameClearEffect()
        {
            for(int i = 0; i < m_guiClearConditionItems.Count; i++)
            {
                UITweener t = m_guiClearConditionItems[i].GetComponent<UITweener>();
                t.enabled = true;
                t.Play(false);
            }
        }
        public void HideGUIGameClearEffect()
        {
            for(int i = 0; i < m_guiClearConditionItems.Count; i++)
            {
                UITweener t = m_guiClearConditionItems[i].GetComponent<UITweener>();
                t.enabled = true;
                t.ResetToBeginning();
                t.Play(true);
            }
        }

        public void Init()
        {
            // Resets every Animator parameter that PlayCharacterAnimation sets, but only when the
            // character object is active, so a hidden character keeps its old values.
            if (m_characterAnimator.gameObject.activeSelf)
            {
                m_characterAnimator.Play("Start", 0);
                m_characterAnimator.SetInteger("BoringType", 0);
                m_characterAnimator.SetBool("IsCombo", false);
                m_characterAnimator.SetInteger("Combo", 0);
                m_characterAnimator.SetBool("IsFever", false);
                m_characterAnimator.SetBool("IsGameOver", false);
                m_characterAnimator.SetBool("IsGameClear", false);
                m_characterAnimator.SetBool("IsBossStage", false);
                m_characterAnimator.SetBool("IsLastTurn", false);
                m_characterAnimator.SetInteger("AttackIdx", 0);
            }

            // The name from CurrentStageData stays shown only when GameManager.gameStageData is
            // null.
            if (XCSingleton<GameManager>.instance.CurrentStageData != null)
            {
                m_stageName.text = XCSingleton<GameManager>.instance.CurrentStageData.StageName;
            }

            // ゲームステージデータから、ステージ名を上書きする
            if(GameManager.gameStageData != null)
            {
                m_stageName.text = DataManager.instance.String.Get(GameManager.gameStageData.UIName);
            }

            

            m_gameCondition = XCSingleton<GameManager>.instance.gameCondition;

            for (int i = 0; i < m_guiClearConditionItems.Count; i++)
            {
                m_guiClearConditionItems[i].gameObject.SetActive(false);
            }

            m_guiBoosterCtrl.Init(GameManager.gameStageData);

            // Saved here so UpdateGameOverNumberText can restore the label's original colour after
            // the warning colour.
            m_gameOverNumberStartColor = m_gameOverNumberText.color;

            m_guiStageInfoCtrl.OpenStageInfoPanel(GameManager.gameStageData);

            if (m_backgroundController != null)
            {
                m_backgroundController.Init();
            }

            m_guiScoreCtl.Init();
        }


        void Update()
        {
            if (m_worldCam == null)
            {
                m_worldCam = XCSingleton<GameManager>.instance.GameCamera;
            }

            if (m_guiCam == null)
            {
                m_guiCam = XCSingleton<GameGUIManager>.instance.GUICamera;
            }

            // Falls back to the character's transform when no target was assigned in the
            // Inspector.
            if (m_characterTarget == null)
            {
                m_characterTarget = m_characterAnimator.transform;
            }

            if (m_clearConditionTransform != null)
            {
                Vector3 v = m_guiCam.ViewportToWorldPoint(m_worldCam.WorldToViewportPoint(m_characterTarget.transform.position));
                v.z = 0;
            }

            UpdateGameOverNumberText();

            // "n0" formats with group separators and no decimals for the current culture, e.g.
            // 1234567 as "1,234,567" under en-US.
            m_scoreText.text = XCSingleton<GameManager>.instance.Score.ToString("n0");
        }

        /// <summary>
        /// Shows "-" unless a TIME_LIMIT or MOVE_LIMIT condition exists, and then shows the
        /// remainder clamped at 0; with several such conditions, the last one in the list wins.
        /// Example: a 20-move limit shows "3" at CurrentTurn 17 and "0" at 23.
        /// </summary>
        public void UpdateGameOverNumberText()
        {
            string tempStr = "-";
            for (int i = 0; i < m_gameCondition.gameOverConditions.Count; i++)
            {
                if (m_gameCondition.gameOverConditions[i] == null)
                {
                    continue;
                }
                if (m_gameCondition.gameOverConditions[i].Type == GAME_OVER_CONDITION.TIME_LIMIT)
                {
                    tempStr = Mathf.Max(0, (m_gameCondition.gameOverConditions[i].GetMaxCount() - m_gameCondition.CurrentTime)).ToString();
                }
                if (m_gameCondition.gameOverConditions[i].Type == GAME_OVER_CONDITION.MOVE_LIMIT)
                {
                    tempStr = Mathf.Max(0, m_gameCondition.gameOverConditions[i].GetMaxCount() - m_gameCondition.CurrentTurn).ToString();
                }
            }
            m_gameOverNumberText.text = tempStr;

            // White once the game is ending. Otherwise it uses the (1, 100/255, 0) warning colour
            // when GetGameClearRemainTurn is 5 or less, or else the colour saved in Init. The
            // colour follows the clear condition's remaining turns, which need not be the number
            // displayed.
            if (XCSingleton<GameManager>.instance.gamePhase == GAME_PHASE.WAITFOREND || XCSingleton<GameManager>.instance.IsGameEnd)
            {
                m_gameOverNumberText.color = new Color(1, 1, 1, 1);
            }
            else
            {
                if (XCSingleton<GameManager>.instance.gameCondition.GetGameClearRemainTurn() <= 5)
                {
                    m_gameOverNumberText.color = new Color(1, 100f / 255f, 0, 1);
                }
                else
                {
                    m_gameOverNumberText.color = m_gameOverNumberStartColor;
                }
            }
        }

        public void ShowGetBoosterInfo(BoosterData boosterData)
        {
            m_guiGetBoosterInfo.Init(boosterData);
        }

        public void ShowMatchSpecialEffect(int blockNumber)
        {
            m_guiMatchSpecialEffect.ShowMatchSpecialEffects(blockNumber);
        }

        public void ShowShufflingObject()
        {
            m_shufflingObject.SetActive(true);
        }

        public void HideShufflingObject()
        {
            m_shufflingObject.SetActive(false);
        }

        /// <summary>
        /// Passes the condition captured by Init, so Init must come first.
        /// </summary>
        public void OpenGameQuestPanel(GameStageData gameStageData)
        {
            m_guiGameQuestCtrl.OpenGameQuestPanel(gameStageData, m_gameCondition);
        }

        public GUIGameClearEffectCtrl m_guiGameClearEffectCtrl;
        public void OpenGameClearEffectPanel()
        {
            m_guiGameClearEffectCtrl.OpenGameClearEffect();
        }

        public Animator m_characterAnimator;
        private Transform m_characterTransform;
        public BackgroundController m_backgroundController;

        /// <summary>
        /// Cached on first read from the Animator's transform.
        /// </summary>
        public Transform characterTransform
        {
            get
            {
                if (m_characterTransform == null)
                {
                    m_characterTransform = m_characterAnimator.transform;
                }
                return m_characterTransform;
            }
        }

        public BackgroundController backgroundController
        {
            get
            {
                return m_backgroundController;
            }
        }

        private float m_animSpeed;
        /// <summary>
        /// Stores the current speed and freezes the Animator; ResumeCharacterAnimation restores the
        /// stored value. A second Pause before Resume would store 0 and leave the Animator frozen.
        /// </summary>
        public void PauseCharacterAnimation()
        {
            m_animSpeed = m_characterAnimator.speed;
            m_characterAnimator.speed = 0;
        }
        public void ResumeCharacterAnimation()
        {
            m_characterAnimator.speed = m_animSpeed;
        }

        /// <summary>
        /// Sets Animator parameters per request and then drives the background when a controller
        /// exists. Only IDLE eases toward the target with SetDestSpeed; every other name sets the
        /// speed at once. backgroundSpeed starts at 0, so requests that don't set it, such as
        /// DAMAGE, stop the background immediately, and IDLE eases it toward 0.
        /// </summary>
        public void PlayCharacterAnimation(CHARACTER_ANIM_NAME animName, int param = 0, int score = 0)
        {
            if (!m_characterAnimator.isActiveAndEnabled)
            {
                return;
            }

            if(m_characterAnimator == null)
            {
                return;
            }

            if (score == 0)
            {
                score = XCSingleton<GameManager>.instance.Score;
            }

            float backgroundSpeed = 0f;
            bool applyDestSpeed = false;
            switch (animName)
            {
                case CHARACTER_ANIM_NAME.START:
                    m_characterAnimator.SetBool("IsGameOver", false);
                    break;
                case CHARACTER_ANIM_NAME.IDLE:
                    m_characterAnimator.SetBool("IsCombo", false);
                    applyDestSpeed = true;
                    if (param == 1)
                    {
                        m_characterAnimator.SetBool("IsFever", true);
                    }
                    break;
                case CHARACTER_ANIM_NAME.BORING:
                    // Random.Range with int bounds excludes the upper one, so BoringType is 0, 1
                    // or 2.
                    m_characterAnimator.SetInteger("BoringType", Random.Range(0, 3));
                    m_characterAnimator.SetTrigger("Boring");
                    break;
                case CHARACTER_ANIM_NAME.COMBO:
                    // Combo steps above 4 are capped, and steps 3 and 4 may shift the path.
                    // Example: param 7 becomes 4, setting Combo to 4 and the speed to 60; param 2
                    // gives speed 30 with no path change.
                    if (param > 4)
                    {
                        param = 4;
                    }
                    if (param > 2)
                    {
                        ChangePath();
                    }
                    m_characterAnimator.SetInteger("Combo", param);
                    m_characterAnimator.SetBool("IsCombo", true);
                    backgroundSpeed = GetComboAnimationSpeed(param);
                    break;
                case CHARACTER_ANIM_NAME.GAME_CLEAR:
                    // Other param values set no trigger, but the speed still drops to 0
                    // immediately below.
                    if (param == 0)
                    {
                        m_characterAnimator.SetTrigger("IsGameClear");
                        backgroundSpeed = 14.0f;
                    }
                    break;
                case CHARACTER_ANIM_NAME.GAME_OVER:
                    m_characterAnimator.SetBool("IsGameOver", true);
                    break;
                case CHARACTER_ANIM_NAME.STAR:
                    // A star pickup reuses the combo-3 pose with a faster scroll of 65.
                    ChangePath();

                    m_characterAnimator.SetInteger("Combo", 3);
                    m_characterAnimator.SetBool("IsCombo", true);
                    backgroundSpeed = 65f;
                    break;
                case CHARACTER_ANIM_NAME.BOSS_STAGE_IDLE:
                    m_characterAnimator.SetBool("IsBossStage", true);
                    break;
                case CHARACTER_ANIM_NAME.ATTACK_BOSS:
                    m_characterAnimator.SetInteger("AttackIdx", param);
                    m_characterAnimator.SetTrigger("OnAttackBoss");
                    break;
                case CHARACTER_ANIM_NAME.DAMAGE:
                    m_characterAnimator.SetTrigger("OnDamage");
                    break;
                case CHARACTER_ANIM_NAME.ACTIVE_SKILL:
                    m_characterAnimator.SetTrigger("OnActiveSkill");
                    break;
                case CHARACTER_ANIM_NAME.LAST_TURN:
                    m_characterAnimator.SetBool("IsLastTurn", true);
                    break;
            }

            if (applyDestSpeed)
            {
                if (m_backgroundController != null)
                {
                    m_backgroundController.SetDestSpeed(backgroundSpeed);
                }
            }
            else
            {
                if (m_backgroundController != null)
                {
                    m_backgroundController.SetSpeedImmediate(backgroundSpeed);
                }
            }
        }

        private PATH_DIRECTION m_pathDirection = PATH_DIRECTION.CENTER;
        /// <summary>
        /// With roughly even odds (rand &gt; 0.5) it toggles the path: from CENTER to LEFT or RIGHT
        /// with equal chance, and from either side back to CENTER. The background's vanishing point
        /// follows when both the controller and its object exist; otherwise nothing changes.
        /// </summary>
        private void ChangePath()
        {
            float rand = Random.Range(0f, 1f);
            if (rand > 0.5f)
            {
                if (m_pathDirection == PATH_DIRECTION.CENTER)
                {
                    m_pathDirection = Random.Range(0, 2) == 0 ? PATH_DIRECTION.RIGHT : PATH_DIRECTION.LEFT;
                }
                else
                {
                    m_pathDirection = PATH_DIRECTION.CENTER;
                }

                if (m_backgroundController != null && m_backgroundController.m_backgroundObject != null)
                {
                    m_backgroundController.m_backgroundObject.MoveVanishingPoint(m_pathDirection);
                }
            }
        }

        /// <summary>
        /// Maps combo steps 0 to 4 to rising scroll speeds; any other value, including negatives
        /// that COMBO doesn't clamp, gives 0.
        /// </summary>
        float GetComboAnimationSpeed(int combo)
        {
            //ComboStep
            switch (combo)
            {
                case 0:
                    return 7.0f;
                case 1:
                    return 20.0f;
                case 2:
                    return 30.0f;
                case 3:
                    return 45.0f;
                case 4:
                    return 60.0f;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// This method and the following Create and End methods forward to the background object
        /// and do nothing when the controller or its object is missing.
        /// </summary>
        public void CreateStarBackground(int star)
        {
            if (m_backgroundController != null && m_backgroundController.m_backgroundObject != null)
            {
                m_backgroundController.m_backgroundObject.CreateStarObject(star);
            }
        }

        public void CreateCoinObject(int count)
        {
            if (m_backgroundController != null && m_backgroundController.m_backgroundObject != null)
            {
                m_backgroundController.m_backgroundObject.CreateCoinObject(count);
            }
        }

        public void CreateFinishObject()
        {
            if (m_backgroundController != null && m_backgroundController.m_backgroundObject != null)
            {
                m_backgroundController.m_backgroundObject.CreateFinishObject();
            }
        }

        public void EndFinishObject()
        {
            if (m_backgroundController != null && m_backgroundController.m_backgroundObject != null)
            {
                m_backgroundController.m_backgroundObject.FinishLinePassed();
            }
        }

        public void CreateFriendObject(FriendInfo friendInfo)
        {
            if (m_backgroundController != null && m_backgroundController.m_backgroundObject != null)
            {
                m_backgroundController.m_backgroundObject.CreateFriendObject(friendInfo);
            }
        }




        /// <summary>
        /// Writes a static flag on TakeGroupBlockInput, so it affects every reader of that flag,
        /// not just this manager.
        /// </summary>
        public void OnOffCursorSwitch(bool state)
        {
            TakeGroupBlockInput.IsOnlyOneBlockMove = state;
        }

        /// <summary>
        /// Shown by ShowTurnWarning; nothing here hides it again.
        /// </summary>
        public GameObject m_turnWarningPanel;

        public void ShowTurnWarning()
        {
            m_turnWarningPanel.SetActive(true);
        }
    }
}
