/*
 * Shows the icons of the stage's ready boosters, plays a start animation, and hides itself once
 * that animation completes. Slots follow the order of GameManager.readyBoosters. A counter,
 * advanced from outside through AddIndex, marks how many of those boosters have been applied.
 * IsFinishIndex and GetBoosterIconTransform find a booster by ID in that same array. Init resets
 * the counter, so it must run before the lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using MagneticPuzzle;

public class GUIReadyBoosterInfo : GameObserverMonobehaviourClass
{
    public GameObject[] m_readyBoosterObjects;
    public UISprite[] m_readyBoosterTextures;

    public UIGrid m_grid;

    Animator m_animator;

    int m_index;

    #region SINGLE_TON

    public static GUIReadyBoosterInfo instance
    {
        get
        {
            return GameGUIManager.instance.guiReadyBoosterInfo;
        }
    }

    #endregion

    List<BoosterData> m_usedReadyBooster = new List<BoosterData>();

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void Init()
    {
        // With no ready boosters the panel hides and no animation plays.
        if (GameManager.readyBoosters.Length == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        for (int i = 0; i < m_readyBoosterObjects.Length; i++)
        {
            m_readyBoosterObjects[i].SetActive(false);
        }

        // Boosters beyond the number of icon slots get no icon.
        for (int i = 0; i < GameManager.readyBoosters.Length; i++)
        {
            if (i < m_readyBoosterObjects.Length)
            {
                m_readyBoosterObjects[i].SetActive(true);
                m_readyBoosterTextures[i].spriteName = GameManager.readyBoosters[i].IconName;
            }
        }

        m_grid.Reposition();

        gameObject.SetActive(true);
        m_animator.Play("booster_start");
        m_index = 0;
    }

    public void AddIndex()
    {
        m_index++;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_animator != null)
        {
            // A normalizedTime of 1 or more means the current state on layer 0 has played through
            // once.
            if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Returns true if the booster's position is below the counter. With the counter at 2, boosters
    /// 0 and 1 are finished and booster 2 is not. A booster not in the list also counts as
    /// finished.
    /// </summary>
    public bool IsFinishIndex(BoosterData boosterData)
    {
        for (int i = 0; i < GameManager.readyBoosters.Length; i++)
        {
            if (GameManager.readyBoosters[i].ID == boosterData.ID)
            {
                if (i < m_index)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return true;
    }

    public Transform GetBoosterIconTransform(BoosterData boosterData)
    {
        for (int i = 0; i < GameManager.readyBoosters.Length; i++)
        {
            if (GameManager.readyBoosters[i].ID == boosterData.ID)
            {
                // Returns null if the booster matched but has no icon slot.
                return i < m_readyBoosterObjects.Length ? m_readyBoosterObjects[i].transform : null;
            }
        }

        return null;
    }

    /// <summary>
    /// The use-ready-booster phase ends when the start animation has played through.
    /// </summary>
    public override bool OnUpdateUseReadyBoosterPhase()
    {
        if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
            return true;
        }
        return false;
    }
}
