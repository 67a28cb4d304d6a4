/*
 * A lobby treasure box button that reads the user's remaining open time every frame. While time
 * remains, it shows a countdown with its effects hidden. Once the time runs out, it shows the
 * localized open text and turns on its background tween and effects. Clicking it opens the
 * treasure box panel.
 */
using UnityEngine;
using c2s;
using System;

public class GUITreasureBoxCtrl : MonoBehaviour
{
    public UILabel m_timeLabel;
    public UISprite m_timeSprite;
    public UITweener m_backgroundTween;
    public GameObject m_effectObject;
    public GameObject m_openObject;
    public GameObject m_newIcon;

    public GUITreasureBoxPanel m_treasureBoxPanel;

    private void Awake()
    {
        // 스테이지 접근을 해야 하는지 판별한다.
        GameStageData gameStageData = DataManager.instance.GameStage.GetStageData(DataManager.instance.Common.TreasureOpenStage);
    }

    // Update is called once per frame
    void Update ()
    {
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        long ticks = XCSingleton<UserDataManager>.instance.UserData.TreasureOpenRemainTime;

        if (ticks > 0)
        {
            TimeSpan time = new TimeSpan(ticks);
            // Hours come from TotalHours, so they are not capped at 24: 26 h 5 min 3 s shows as
            // 26:05:03.
            m_timeLabel.text = ((int)time.TotalHours) + ":" + time.Minutes.ToString("D2") + ":" + time.Seconds.ToString("D2");
            m_backgroundTween.enabled = false;
            // Resetting every frame keeps the background tween at its start pose while the
            // countdown runs.
            m_backgroundTween.ResetToBeginning();
            m_effectObject.SetActive(false);
            m_openObject.SetActive(false);
            m_newIcon.SetActive(false);
        }
        else
        {
            m_timeLabel.text = DataManager.instance.String.Get("ui_treasure_open");
            m_backgroundTween.enabled = true;
            m_effectObject.SetActive(true);
            m_openObject.SetActive(true);
            m_newIcon.SetActive(true);
        }
    }

    public void BtnClicked()
    {
        m_treasureBoxPanel.OpenPanel();
    }
}
