/*
 * Manages the row of use-booster buttons collected from the children at Awake. Init shows one
 * button per booster named by the stage and hides the rest. OpenUseBooster triggers the button
 * whose booster matches an internal name, and OpenBuyPanel hands a booster to the purchase popup.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUIBoosterCtrl : MonoBehaviour
    {
        public GUIBuyBoosterCtrl m_guiBuyBoosterCtrl;

        private UIGrid m_grid;
        private GameStageData m_gameStageData;
        private GUIUseBoosterButton[] m_guiUseBoosterButton;

        public GUIBoosterCtrl()
        {
        }

        public void Init(GameStageData gameStageData)
        {
            m_gameStageData = gameStageData;
            // Stage booster names beyond the button count are ignored; e.g. 3 buttons and 2 names
            // show buttons 0 and 1 and hide button 2.
            for (int i = 0; i < m_guiUseBoosterButton.Length; ++i)
            {
                if (i < gameStageData.PlayBoosterNames.Length)
                {
                    m_guiUseBoosterButton[i].gameObject.SetActive(true);
                    BoosterData boosterData = DataManager.instance.Booster.GetBoosterData(gameStageData.PlayBoosterNames[i]);
                    m_guiUseBoosterButton[i].Init(boosterData, this, i);
                }
                else
                {
                    m_guiUseBoosterButton[i].gameObject.SetActive(false);
                }
            }
        }

        void Awake()
        {
            m_grid = GetComponentInChildren<UIGrid>();
            m_guiUseBoosterButton = GetComponentsInChildren<GUIUseBoosterButton>();
        }

        public void OpenBuyPanel(BoosterData boosterData)
        {
            m_guiBuyBoosterCtrl.OpenBoosterBuyPanel(boosterData, null);
        }

        public void OpenUseBooster(string boosterName)
        {
            for (int i = 0; i < m_guiUseBoosterButton.Length; ++i)
            {
                // Buttons that are gone or have no booster data are skipped, and only the first
                // matching button is used.
                if (m_guiUseBoosterButton[i] == null)
                {
                    continue;
                }

                if (m_guiUseBoosterButton[i].boosterData == null)
                {
                    continue;
                }

                if (m_guiUseBoosterButton[i].boosterData.InternalName == boosterName)
                {
                    m_guiUseBoosterButton[i].UseBooster();
                    break;
                }
            }
        }
    }
}
