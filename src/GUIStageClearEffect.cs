/*
 * Drives a stage marker's clear animation from saved progress. InitClearEffect must run first,
 * since it caches the Animator that the trigger methods use. It returns early for a missing,
 * unopened or never-played stage. Otherwise it fires "on_clear_stage" at once, or only sets
 * CanPlayAnim when the marker is the stage just played and the map reports PlayOpen. That flag
 * defers "on_finish_stage" until PlayAnim is called.
 */
using UnityEngine;
using MagneticPuzzle;

public class GUIStageClearEffect : MonoBehaviour
{
    public string m_stageInternalName;

    Animator m_animator = null;
    public Transform m_selfTransform = null;
    public bool CanPlayAnim = false;
    
    public Transform SelfTransform
    {
        get
        {
            if (m_selfTransform == null) { m_selfTransform = transform; }
            return m_selfTransform;
        }
    }

    public void InitClearEffect()
    {
        // Cleared first, so a later PlayAnim does nothing unless this pass reaches
        // PlayFinishStageAnim.
        CanPlayAnim = false;

        if (m_animator == null) { m_animator = GetComponent<Animator>(); }

        GameStageData gameStageData = DataManager.instance.GameStage.GetStageData(m_stageInternalName);

        if (gameStageData == null)
            return;

        if (!XCSingleton<UserDataManager>.instance.IsStageOpen(gameStageData))
            return;

        StageClearInfo stageClearInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(m_stageInternalName);

        if (stageClearInfo == null || stageClearInfo.PlayCount < 1)
            return;

        GameStageData curStageData = GameManager.gameStageData;

        // With no stage played this session, every played stage shows as already cleared.
        if (curStageData == null)
        {
            PlayAlreadyClearedStageAnim();
            return;
        }

        if (curStageData != gameStageData)
        {
            if (XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo(m_stageInternalName) != null)
                PlayAlreadyClearedStageAnim();
            return;
        }

        if (GUIStageMapCtrl.PlayOpen)
        {
            PlayFinishStageAnim();
        }
        else
        {
            PlayAlreadyClearedStageAnim();
        }
    }

    public void PlayAlreadyClearedStageAnim()
    {
        m_animator.SetTrigger("on_clear_stage");
    }

    public void PlayFinishStageAnim()
    {
        // This only arms the flag; the trigger fires in PlayAnim.
        CanPlayAnim = true;
    }

    public void PlayAnim()
    {
        if (CanPlayAnim)
            m_animator.SetTrigger("on_finish_stage");
    }
}
