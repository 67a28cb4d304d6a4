/*
 * Booster confirmation popup. Init sets the booster sprite, stores the yes and no callbacks and
 * shows the popup. Each answer runs its callback if one is set, then hides the popup.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUIUseBooster : MonoBehaviour
    {
        public UISprite m_boosterSprite;

        private Transform m_selfTransform;
        private Transform SelfTransform
        {
            get
            {
                if (m_selfTransform == null)
                {
                    m_selfTransform = transform;
                }
                return m_selfTransform;
            }
        }

        public delegate void ResponseDelegate();

        ResponseDelegate m_yesDel;
        ResponseDelegate m_noDel;

        /// <summary>
        /// Each call replaces both callbacks, so only the latest pair runs.
        /// </summary>
        public void Init(string spriteName, ResponseDelegate yesDel, ResponseDelegate noDel)
        {
            m_boosterSprite.spriteName = spriteName;
            m_yesDel = yesDel;
            m_noDel = noDel;

            gameObject.SetActive(true);
        }

        public void OnYes()
        {
            if (m_yesDel != null)
            {
                m_yesDel();
            }

            // Hidden after the callback runs, so the callback still sees the popup active.
            gameObject.SetActive(false);
        }

        public void OnNo()
        {
            if (m_noDel != null)
            {
                m_noDel();
            }

            gameObject.SetActive(false);
        }
    }

}
