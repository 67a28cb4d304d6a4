using System;
using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// Asks before a retry or a quit throws the play away: Yes runs the action, No closes.
    /// </summary>
    public class GUIGameQuitPopup : MonoBehaviour
    {
        public GameObject m_retryMessage;
        public GameObject m_quitMessage;

        Action m_callback;

        // Like the pause window it follows, it holds the board while it is open.
        void OnEnable()
        {
            GameManager.guiBlockGameLoop = true;
        }

        void OnDisable()
        {
            GameManager.guiBlockGameLoop = false;
        }

        public void OpenGameQuitPopup(Action callback, bool isRetry)
        {
            m_callback = callback;
            m_retryMessage.SetActive(isRetry);
            m_quitMessage.SetActive(!isRetry);
            gameObject.SetActive(true);
        }

        public void OnYes()
        {
            gameObject.SetActive(false);

            Action callback = m_callback;
            m_callback = null;
            if (callback != null)
                callback();
        }

        public void OnNo()
        {
            m_callback = null;
            gameObject.SetActive(false);
        }
    }
}
