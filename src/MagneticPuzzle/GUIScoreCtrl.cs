/*
 * Drives the in-game score gauge. Init reads the stage's star thresholds, falling back to "stage1"
 * when no stage is set. It uses the three-star score as the gauge maximum and places three rank
 * markers along the bar. Update then sets the slider to score over maximum each frame and turns on
 * one level marker per star earned. Init must run before Update, because the maximum and stage
 * data are set there.
 */
using MagneticPuzzle;
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUIScoreCtrl : MonoBehaviour
    {
        public GameObject[] m_rankObject;
        public GameObject[] m_scoreLevelMarker;
        public UISlider m_scoreGauge;

        [System.Serializable]
        public struct GaugeRange             //스코어에 따른 게이지가 차는 범위
        {                                    //각 범위의 스코어에 도달하면 차는 게이지 범위
            public float Start;              //현재 0.451 0.506 0.536 0.602 0.638 0.693 입니다.
            public float End;                //변경이 필요하면 이 범위를 바꾸시면 됩니다.;

            public GaugeRange(float start, float end)
            {
                Start = start;
                End = end;
            }
        }

        public GaugeRange[] m_gaugeValue =
            { new GaugeRange(0.451f, 0.506f), new GaugeRange(0.536f, 0.602f), new GaugeRange (0.638f, 0.693f) };

        private int m_maxValue;
        private GameStageData m_gameStageData;

        public void Init()
        {
            m_gameStageData = GameManager.gameStageData;
            if(m_gameStageData == null)
            {
                m_gameStageData = DataManager.instance.GameStage.GetStageData("stage1");
            }
            // The three-star score, floored, is the full-gauge value.
            m_maxValue = Mathf.FloorToInt(m_gameStageData.GetStarScore(3));
            SetRankObject(m_gameStageData.GetStarScore(1), m_rankObject[0]);
            SetRankObject(m_gameStageData.GetStarScore(2), m_rankObject[1]);
            SetRankObject(m_gameStageData.GetStarScore(3), m_rankObject[2]);
           
        }
    
        //받아온 마름모의 int값과 스코어의 max값을 인자로 목표치에 해당하는 x 좌표 계산해서 position값 설정 
        void SetRankObject(int score, GameObject rankObject)
        {
            float percent = ((float)score) / m_maxValue;
            // Positions run from x = 55 to x = 628. A 3,000 threshold with a 6,000 maximum lands
            // at 573 × 0.5 + 55 = 341.5.
            rankObject.transform.localPosition = new Vector3(1 * (573 * percent + 55), 0, 0);
         }

        void Update()
        {
            int score = GameManager.instance.Score;
            // For example, 4,500 points with a 6,000 maximum gives 0.75.
            m_scoreGauge.sliderValue = (float)score / (float)m_maxValue;

            int star = m_gameStageData.GetStar(score);
            // Markers are only ever turned on here.
            for (int i = 0; i < star; i++)
            {
                m_scoreLevelMarker[i].SetActive(true);
            }
        }
    }
}
