/*
 * Runs a puzzle boss as a game observer, registered with the ObserverManager in Init. Each turn
 * start it refreshes the rage and stun states, replaces the previous turn's skills with those
 * built from the current scheduler entry, and registers the new skills as observers. During the
 * INPUTABLE phase it plays a ready animation for the entry that comes next. Damage lowers HP, can
 * kill the boss or trigger rage, and opens a short after-damage window. Until that window closes
 * and every stun block effect is gone, the turn-end phase stays unfinished.
 */
using UnityEngine;


public class BossBase : MagneticPuzzle.GameObserverMonobehaviourClass
{
    /// <summary>
    /// Window length in seconds, counted by Update with Time.deltaTime. It is static and public, so
    /// one value applies to every boss.
    /// </summary>
    public static float s_afterDamageDuration = 1.0f;

    /// <summary>
    /// Stun is cleared once m_stunTurn reaches this value. The check runs before the increment in
    /// OnTurnStart, so a stun skips two turn-start actions.
    /// </summary>
    private static int s_stunTurnMax = 2;

    private Transform m_transform;
    public Transform m_attackPivot;
    public Transform m_skillPivot;

    private Google2u.ClientBossDataRow m_clientBossDataRow;
    private Animator m_animator;

    private int m_hp, m_maxHp;
    private bool m_isRageMode;
    private bool m_isDead;

    private bool m_isStun;
    private int m_stunTurn;

    private System.Collections.Generic.List<BlockEffectController> m_blockEffects = new System.Collections.Generic.List<BlockEffectController>();

    private float m_afterDamageTime;
    private bool  m_hasAfterDamage;

    /// <summary>
    /// Caches the component transform on first access so later reads skip the lookup.
    /// </summary>
    public Transform SelfTransform { get { if (m_transform == null) { m_transform = transform; } return m_transform; } }
    public Transform attackPivot { get { return m_attackPivot; } }
    public Transform skillPivot { get { return m_skillPivot; } }

    //Observer
    private System.Collections.Generic.List<BossSkillBase> m_bossSkills = new System.Collections.Generic.List<BossSkillBase>();

    public Google2u.ClientBossDataRow clientBossData { get { return m_clientBossDataRow; } }

    public int hp { get { return m_hp; } }
    public int maxHp { get { return m_maxHp; } }

    public bool   isRageMode { get { return m_isRageMode; } }
    public bool   IsDead   { get { return m_isDead; }  }


    /// <summary>
    /// While rage is on, a stun has no effect and no effect object is spawned.
    /// </summary>
    public void DoStun(MagneticPuzzle.BlockController blockController)
    {
        if (m_isRageMode)
            return;

        m_isStun = true;
        m_stunTurn = 0;

        // Only the flag changes here. The stun animation waits until this pooled effect is
        // destroyed and calls back OnDestroyBlockEffect.
        GameObject effectObj = XCSingleton<XCObjectPool>.instance.CreateObject("StunMovingEffect", string.Empty);
        BlockEffectController blockEffect = effectObj.GetComponent<BlockEffectController>();
        blockEffect.Init(blockController, null, 0, false, OnDestroyBlockEffect);
        m_blockEffects.Add(blockEffect);
    }

    public override void OnContinueGame(int addTurn)
    {
        m_animator.SetTrigger("on_continue");
    }

    /// <summary>
    /// Removing the effect lets OnUpdateTurnEndPhase finish once the list is empty. If the stun was
    /// cleared first, for example by rage, no stun animation plays.
    /// </summary>
    public void OnDestroyBlockEffect(BlockEffectController effectController)
    {
        m_blockEffects.Remove(effectController);

        if (!m_isStun)
            return;

        m_animator.SetInteger("idle_type", (int)Define.E_BossIdleType.STUN);
        m_animator.SetBool("is_stun", true);
        m_animator.SetTrigger("on_stun");
    }

    public void StopStun()
    {
        if (!m_isStun)
            return;

        m_stunTurn = 0;
        m_isStun   = false;
        m_animator.SetBool("is_stun", false);
        m_animator.SetInteger("idle_type", (int)Define.E_BossIdleType.NORMAL);
    }

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Reloads the boss row and resets HP, rage and death. The HP bar is set up last because it is
    /// handed this boss after HP is filled.
    /// </summary>
    public void Init(string bossID)
    {
        m_clientBossDataRow = Google2u.ClientBossData.Instance.GetRow(bossID);
        XCSingleton<MagneticPuzzle.ObserverManager>.instance.AddGameObserver(this);

        m_maxHp  = m_hp = m_clientBossDataRow._BossHP;

        m_isRageMode = false;
        m_isDead = false;

        XCSingleton<MagneticPuzzle.GameGUIManager>.instance.guiBossHpBar.Init(this);
    }

    public override void OnStartPhase(MagneticPuzzle.GAME_PHASE gamePhase)
    {
        if (gamePhase == MagneticPuzzle.GAME_PHASE.INPUTABLE)
        {
            int currentTurn = Mathf.Abs(XCSingleton<MagneticPuzzle.GameManager>.instance.gameCondition.CurrentTurn);
            // Telegraphs one turn ahead. With 3 entries on turn 4, this readies index (4+1)%3 = 2,
            // and OnTurnStart on turn 5 acts on 5%3 = 2. The scheduler must hold at least one
            // entry, because its count is the divisor.
            System.Collections.Generic.List<RegFunctionInfo> scheduler = m_isRageMode
                                                                       ? XCRegFunction.ParseMultiLine(m_clientBossDataRow._BossRageTurnScheduler)
                                                                       : XCRegFunction.ParseMultiLine(m_clientBossDataRow._BossTurnScheduler);

            //1턴 미리 록온. 입력가능할때는, 다음턴꺼 연출하면됨. 
            DoSchedulerReady(scheduler[(currentTurn+1)%scheduler.Count]);
        }
    }

    private void UpdateBossAnimation()
    {
        if (m_isDead)
            return;

        // rage mode 처리.
        if (m_hp > m_clientBossDataRow._RageBossHP)
        {
            // A boss at exactly the rage threshold counts as raging. Only HP strictly above it
            // ends rage.
            StopRage();
        }

        if (m_hp <= m_clientBossDataRow._RageBossHP)
        {
            StartRage();
        }

        // stun mode는 두턴 지속
        if (m_isStun)
        {
            // Rage and stun never coexist, so entering rage ends any stun.
            if (m_isRageMode)
            {
                StopStun();
            }
            else if(m_stunTurn >= s_stunTurnMax)
            {
                // Trace: DoStun sets 0, and the next two turn starts raise it to 1 and 2. The
                // third turn start stops the stun here before its scheduler action runs.
                StopStun();
            }
        }
    }

    public override void OnTurnStart()
    {
        if (m_isDead)
            return;

        // Rage is decided before the HP restore and before the scheduler choice. A restore that
        // lifts HP above the threshold only takes effect at the next damage or turn start.
        UpdateBossAnimation();

        if (m_isRageMode)
        {
            RestoreHPWhenRageMode();
        }

        // stun mode는 두턴 지속
        if (m_isStun)
        {
            // Counts turn starts spent stunned. UpdateBossAnimation compares this count with
            // s_stunTurnMax.
            m_stunTurn++;
        }

        
        //기존 스킬들 삭제. 
        foreach(BossSkillBase skill in m_bossSkills)
        {
            // Last turn's skills stop receiving callbacks before the list is cleared.
            XCSingleton<MagneticPuzzle.ObserverManager>.instance.RemoveGameObserver(skill);
        }
        m_bossSkills.Clear();


        // 스킬 시전
        int currentTurn = Mathf.Abs(XCSingleton<MagneticPuzzle.GameManager>.instance.gameCondition.CurrentTurn);
        System.Collections.Generic.List<RegFunctionInfo> scheduler = m_isRageMode 
                                                                   ? XCRegFunction.ParseMultiLine(m_clientBossDataRow._BossRageTurnScheduler) 
                                                                   : XCRegFunction.ParseMultiLine(m_clientBossDataRow._BossTurnScheduler);

        // Uses the absolute turn, so a negative turn counter still gives a valid index.
        DoSchedulerAction(scheduler[currentTurn % scheduler.Count]);

        // 새로 들어온 스킬들 Observer줌.
        foreach (BossSkillBase skill in m_bossSkills)
        {
            // Registration waits until the whole list is built, because DoSkillAction only adds
            // skills to m_bossSkills.
            XCSingleton<MagneticPuzzle.ObserverManager>.instance.AddGameObserver(skill);
        }
    }

    void DoSchedulerReady(RegFunctionInfo action)
    {
        if (m_isStun)
            return;

        // An entry named "none" is an idle turn, so no ready animation plays for it.
        if (action.functionName.Equals("none"))
            return;

        m_animator.SetInteger("idle_type", (int)Define.E_BossIdleType.READY);
        m_animator.SetTrigger("on_ready_skill");
    }

    void DoSchedulerAction(RegFunctionInfo action)
    {
        if (m_isStun)
            return;

        if (action.functionName.Equals("none"))
            return;

        // A stunned boss skips its scheduled action entirely.
        DoSkillAction(action);
    }

    void DoSkillAction(RegFunctionInfo regFunctionInfo)
    {
        // Parameter 0 is the boss skill row id and parameter 1 is the delay passed to each created
        // skill.
        Google2u.BossSkillDataRow bossSkill = Google2u.BossSkillData.Instance.GetRow((string)regFunctionInfo.functionParam[0]);
        System.Collections.Generic.List<RegFunctionInfo>          playCondition = XCRegFunction.ParseMultiLine(bossSkill._PlayCondition);

        if (CheckSkillPlayCondition(playCondition))
        {
            DoSkillPlayEffect(XCRegFunction.ParseMultiLine(bossSkill._PlayEffect), (float)regFunctionInfo.functionParam[1]);
        }

        // These triggers fire even when the play condition fails, so the boss animates a cast with
        // no skill behind it and returns to normal idle.
        m_animator.SetTrigger("on_use_skill");
        m_animator.SetInteger("idle_type", (int)Define.E_BossIdleType.NORMAL);
    }

    private bool CheckSkillPlayCondition(System.Collections.Generic.List<RegFunctionInfo> condition)
    {
        // Every listed condition must hold. Unknown names are ignored, and an empty list allows
        // the skill.
        bool canPlaySkill = true;

        foreach(RegFunctionInfo condParam in condition)
        {
            switch (condParam.functionName)
            {
                case "is_turn_number_bigger":
                    {
                        // The skill plays only when the raw turn is greater than the parameter.
                        // With a parameter of 3, turn 3 is blocked and turn 4 plays.
                        if ((int)condParam.functionParam[0] >= XCSingleton<MagneticPuzzle.GameManager>.instance.gameCondition.CurrentTurn)
                            canPlaySkill = false;
                    }
                    break;
                case "is_turn_number_smaller":
                    {
                        // The skill plays only when the turn is below the parameter.
                        if ((int)condParam.functionParam[0] <= XCSingleton<MagneticPuzzle.GameManager>.instance.gameCondition.CurrentTurn)
                            canPlaySkill = false;
                    }
                    break;
                // This case blocks the skill unless the turn equals the parameter, so it plays only
                // on that turn.
                case "is_turn_number_equal":
                    {
                        if ((int)condParam.functionParam[0] != XCSingleton<MagneticPuzzle.GameManager>.instance.gameCondition.CurrentTurn)
                            canPlaySkill = false;
                    }
                    break;
                case "is_block_number_bigger":
                    {
                        // Parameter 0 names the block kind counted by GameManager. Parameter 1 is
                        // the count the current number must exceed.
                        if ((int)condParam.functionParam[1] >= XCSingleton<MagneticPuzzle.GameManager>.instance.GetCurrentBlockCount(condParam.functionParam[0].ToString()))
                            canPlaySkill = false;
                    }
                    break;
                case "is_block_number_smaller":
                    {
                        if ((int)condParam.functionParam[1] <= XCSingleton<MagneticPuzzle.GameManager>.instance.GetCurrentBlockCount(condParam.functionParam[0].ToString()))
                            canPlaySkill = false;
                    }
                    break;
                case "is_block_number_equal":
                    {
                        // As with the turn check, equality allows the skill and any other count
                        // blocks it.
                        if ((int)condParam.functionParam[1] != XCSingleton<MagneticPuzzle.GameManager>.instance.GetCurrentBlockCount(condParam.functionParam[0].ToString()))
                            canPlaySkill = false;
                    }
                    break;
                case "not_fever_mode":
                    {
                        // Blocks the skill while the fever phase is FEVER_PLAYING. only_fever_mode
                        // below requires that phase instead.
                        if (XCSingleton<MagneticPuzzle.GameManager>.instance.feverPhase == MagneticPuzzle.FEVER_PHASE.FEVER_PLAYING)
                            canPlaySkill = false;
                    }
                    break;
                case "only_fever_mode":
                    {
                        if (XCSingleton<MagneticPuzzle.GameManager>.instance.feverPhase != MagneticPuzzle.FEVER_PHASE.FEVER_PLAYING)
                            canPlaySkill = false;
                    }
                    break;
            }
        }

        return canPlaySkill;
    }

    void DoSkillPlayEffect(System.Collections.Generic.List<RegFunctionInfo> effect, float delayTime)
    {
       
        foreach (RegFunctionInfo regFunctionInfo in effect)
        {
            // Skills are only created and stored here. OnTurnStart registers them with the
            // ObserverManager.
            BossSkillBase skill = BossSkillBase.CreateSkill(regFunctionInfo.functionName);
            skill.Init(regFunctionInfo, delayTime);

            //옵저버로 등록.
            m_bossSkills.Add(skill);
        }
    }

    void RestoreHPWhenRageMode()
    {
        m_hp += m_clientBossDataRow._RestoreHPWhenRage;
        // Clamping keeps the restored HP at or below the starting HP.
        m_hp = Mathf.Clamp(m_hp, 0, m_maxHp);
    }

    private void StartRage()
    {
        if (m_isRageMode)
            return;

        m_isRageMode = true;
        m_animator.SetBool("is_rage", true);
        XCSingleton<MagneticPuzzle.SoundManager>.instance.PlaySoundClip("boss_rage_phase", string.Empty, false, 0, 1.0f);
    }

    private void StopRage()
    {
        if (!m_isRageMode)
            return;

        m_isRageMode = false;
        m_animator.SetBool("is_rage", false);
    }

    public void DamageToBoss(int dmg, bool isSpecialAttack)
    {
        //we can't attack after dead.
        if (m_isDead)
            return;

        // A dead boss ignores any further damage.
        m_hp -= dmg;

        // 보스 죽음처리
        if( m_hp <= 0)
        {
            // HP never goes below zero. Hiding the bar and setting m_isDead mark the single death.
            m_hp = 0;
            m_animator.SetBool("is_dead", true);
            m_animator.SetTrigger("on_dead");
            m_isDead = true;
            XCSingleton<MagneticPuzzle.GameGUIManager>.instance.guiBossHpBar.HideHpBar();
        }
        else
        {
            // The special flag lets the damage animation vary with the attack kind.
            m_animator.SetBool("is_special_damage", isSpecialAttack);
            m_animator.SetTrigger("on_damage");
        }

        //add after damage action time
        if (m_isDead)
        {
            m_afterDamageTime = 0.0f;
            m_hasAfterDamage  = false;
        }
        else
        {
            m_afterDamageTime = 0.0f;
            // Each hit restarts the window from zero, so rapid hits keep the turn end waiting.
            m_hasAfterDamage = true;
        }


        // Damage can push HP to the threshold, so rage can start mid-turn. A dead boss returns
        // immediately.
        UpdateBossAnimation();
    }

    public override bool OnUpdateTurnEndPhase()
    {
        // 보스에 대한 처리가 완료되었는지를 확인. 하나라도 무엇인가 처리가 진행중이라면 false.

        if (m_hasAfterDamage)
        {
            // The turn end waits for the after-damage window, then for every stun effect.
            return false;
        }

        if(m_blockEffects.Count > 0)
        {
            return false;
        }

        return true;
    }

    public void PlayStageFaield()
    {
        m_animator.SetTrigger("on_stage_failed");
    }

    private void Update()
    {
        if (m_hasAfterDamage)
        {
            m_afterDamageTime += Time.deltaTime;
            // The window ends after slightly more than s_afterDamageDuration of accumulated frame
            // time.
            if(m_afterDamageTime > s_afterDamageDuration)
            {
                m_afterDamageTime = 0.0f;
                m_hasAfterDamage  = false;
            }
        }
    }
}
