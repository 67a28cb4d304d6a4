/*
 * Stage info panel variant for bonus stages, adding heart gauge, heart count and regeneration-time
 * widgets; opening the panel defers entirely to the base class.
 */
using UnityEngine;
using MagneticPuzzle;

namespace MagneticPuzzle
{
    public class GUIBonusStageInfo : GUIStageInfoCtrl
    {
        public UISlider m_heartGauge;
        public UILabel m_heartNumber;
        public UILabel m_heartRegenTime;

        public GUIBonusStageInfo()
        {
        }

        #region VIRTUAL

        public override void OpenStageInfoPanel(GameStageData stageData)
        {
            base.OpenStageInfoPanel(stageData);
        }

        #endregion
    }
}
