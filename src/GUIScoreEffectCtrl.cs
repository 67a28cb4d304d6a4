/*
 * Plays a "+score" popup by restarting this object's tween. The finish callback hides the popup
 * and disables the tween.
 */
using UnityEngine;

public class GUIScoreEffectCtrl : MonoBehaviour
{
    UITweener m_uiTweener;
    public GameObject m_plusScore;
    public UILabel m_plusScoretext;

    void Start()
    {
        m_uiTweener = GetComponent<UITweener>();
        // The callback is registered in Start, so m_uiTweener is unset if PlayScoreEffect runs
        // before Start.
        m_uiTweener.AddOnFinished(OnFinishEffect);
    }

    void Update()
    {
    }

    public void PlayScoreEffect(int plusScore)
    {
        m_uiTweener.enabled = true;
        // Resetting first makes every call replay from the beginning, even mid-tween.
        m_uiTweener.ResetToBeginning();
        m_uiTweener.PlayForward();
        m_plusScore.SetActive(true);
        m_plusScoretext.text = "+" + plusScore.ToString();
    }

    public void OnFinishEffect()
    {
        m_uiTweener.enabled = false;
        m_plusScore.SetActive(false);
    }
}
