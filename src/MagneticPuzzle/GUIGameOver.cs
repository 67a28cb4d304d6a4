using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// The popup when the turns run out: continue (once a stage by watching an ad, which gives
    /// the turns through GUIAdMoviePanel), or give up, which records the fail and offers retry
    /// and quit.
    /// </summary>
    public class GUIGameOver : MonoBehaviour
    {
        static GUIGameOver s_instance;

        public static GUIGameOver instance
        {
            get
            {
                if (s_instance == null)
                {
                    UIRoot uiRoot = GameObject.FindObjectOfType<UIRoot>();
                    s_instance = uiRoot.GetComponentInChildren<GUIGameOver>(true);
                }

                return s_instance;
            }
        }

        public GameObject m_continuePanel;
        public GameObject m_failPanel;
        public GameObject m_adButton;
        public GUIAdMoviePanel m_adMoviePanel;

        public bool IsAdAlreadyUsed;

        /// <summary>
        /// Returns the number of times the popup has been shown this play.
        /// </summary>
        public int ShowGameOverPopup(int continueNumber)
        {
            gameObject.SetActive(true);
            m_failPanel.SetActive(false);
            m_continuePanel.SetActive(true);
            m_adButton.SetActive(!IsAdAlreadyUsed);

            return continueNumber + 1;
        }

        public void OnWatchAd()
        {
            if (IsAdAlreadyUsed)
                return;

            IsAdAlreadyUsed = true;
            XCSingleton<AdsManager>.instance.onCompletePlayAds = OnCompletePlayAds;
            XCSingleton<AdsManager>.instance.PlayAdVideo();
        }

        void OnCompletePlayAds(AdsManager.PlayAdsResult result)
        {
            if (result.IsSuccess)
            {
                gameObject.SetActive(false);
                m_adMoviePanel.gameObject.SetActive(true);
            }
            else
            {
                m_adButton.SetActive(false);
            }
        }

        public void OnGiveUp()
        {
            m_continuePanel.SetActive(false);
            m_failPanel.SetActive(true);
            XCSingleton<GameManager>.instance.SendStageFailPacket(StageFailCode.GAME_OVER);
        }

        public void Retry()
        {
            gameObject.SetActive(false);
            XCSingleton<GameManager>.instance.Retry();
        }

        public void ExitGame()
        {
            gameObject.SetActive(false);
            XCSingleton<GameManager>.instance.ExitGame();
        }
    }
}
