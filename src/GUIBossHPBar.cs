/*
 * Keeps a boss HUD in step with a boss object by polling it each frame. The icon swaps between its
 * alive and dead texture when the death state changes, one of two HP sliders is shown depending on
 * rage mode, and a rounded-up percentage label is written. Init must be called first; until then
 * Update does nothing.
 */
using UnityEngine;
using MagneticPuzzle;

public class GUIBossHPBar : MonoBehaviour
{
    public UITexture m_bossTexture;
    public UISlider m_bossNormalHPBar;
    public UISlider m_bossRageHPBar;
    public UILabel m_bossHPPercent;

    /// <summary>
    /// Last seen death state, so the icon texture is reloaded only when it changes.
    /// </summary>
    private bool m_isDead;
    private BossBase m_bossBase;

    public Transform bossIconTransform
    {
        get
        {
            return m_bossTexture.transform;
        }
    }

    public void Init(BossBase bossBase)
    {
        m_bossBase = bossBase;
        m_isDead = m_bossBase.IsDead;
        m_bossTexture.mainTexture = XCSingleton<MagneticPuzzle.ResourceManager>.instance.GetBossIconTexture(bossBase.clientBossData, false);
    }

    void Update()
    {
        if (m_bossBase == null)
        {
            return;
        }

        if (m_bossBase.IsDead != m_isDead)
        {
            if (m_bossBase.IsDead == true)
            {
                m_bossTexture.mainTexture = XCSingleton<MagneticPuzzle.ResourceManager>.instance.GetBossIconTexture(m_bossBase.clientBossData, true);
            }
            else
            {
                m_bossTexture.mainTexture = XCSingleton<MagneticPuzzle.ResourceManager>.instance.GetBossIconTexture(m_bossBase.clientBossData, false);
            }

            m_isDead = m_bossBase.IsDead;
        }

        if (m_bossBase.isRageMode == true) // 레이지 모드면 레이지 HP바 표시
        {
            // The active checks avoid toggling objects that are already in the wanted state.
            if (m_bossRageHPBar.isActiveAndEnabled == false)
            {
                m_bossRageHPBar.gameObject.SetActive(true);
            }

            if (m_bossNormalHPBar.isActiveAndEnabled == true)
            {
                m_bossNormalHPBar.gameObject.SetActive(false);
            }

            // The rage slider's fill is HP capped at the rage HP threshold, divided by full max
            // HP; e.g. hp 800, rage HP 500 and max 1000 give 0.5.
            m_bossRageHPBar.sliderValue = (float)Mathf.Min(m_bossBase.hp, m_bossBase.clientBossData._RageBossHP) / (float)m_bossBase.maxHp; 
        }
        else     // 레이지 모드가 아니면 일반 보스 HP바 표시
        {
            if (m_bossRageHPBar.isActiveAndEnabled == true)
            {
                m_bossRageHPBar.gameObject.SetActive(false);
            }

            if (m_bossNormalHPBar.isActiveAndEnabled == false)
            {
                m_bossNormalHPBar.gameObject.SetActive(true);
            }

            m_bossNormalHPBar.sliderValue = (float)m_bossBase.hp / (float)m_bossBase.maxHp; 
        }

        // Rounds up, so 1 HP out of 1000 shows 1% rather than 0%.
        m_bossHPPercent.text = Mathf.CeilToInt(((float)m_bossBase.hp / (float)m_bossBase.maxHp) * 100.0f).ToString() + "%";
    }

    public void ShowHpBar()
    {
        gameObject.SetActive(true);
    }

    public void HideHpBar()
    {
        gameObject.SetActive(false);
    }
}
