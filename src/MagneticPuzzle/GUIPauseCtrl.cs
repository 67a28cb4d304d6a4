/*
 * The pause menu. While enabled it sets GameManager.guiBlockGameLoop, and disabling clears the
 * flag. Retry and exit both unpause first, then open the quit popup with a confirm callback. The
 * callback reports the stage failure with its reason, then retries or exits.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUIPauseCtrl : MonoBehaviour
    {
        public GUIGameQuitPopup m_guiGameQuitPopup;

        void Start()
        {

        }

        void Update()
        {

        }

        // While the pause window covers the board, the board takes no input.
        public void OnEnable()
        {
            GameManager.guiBlockGameLoop = true;
        }

        public void OnDisable()
        {
            GameManager.guiBlockGameLoop = false;
        }

        public void Unpause()
        {
            GameManager.instance.Unpause();
        }

        public void Retry()
        {
            // The game is unpaused before the popup opens. The popup's flag is true for retry and
            // false for exit.
            Unpause();
            m_guiGameQuitPopup.OpenGameQuitPopup(OnRetry, true);
        }

        public void OnRetry()
        {
            // The fail code sent distinguishes a retry from a quit (StageFailCode.USER_EXIT).
            GameManager.instance.SendStageFailPacket(StageFailCode.USER_RETRY);
            GameManager.instance.Retry();
        }

        public void ExitGame()
        {
            Unpause();
            m_guiGameQuitPopup.OpenGameQuitPopup(OnExitGame, false);
        }

        public void OnExitGame()
        {
            // The exit reason is reported before the game exits.
            GameManager.instance.SendStageFailPacket(StageFailCode.USER_EXIT);
            GameManager.instance.ExitGame();
        }
    }
}
