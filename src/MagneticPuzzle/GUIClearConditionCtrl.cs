/*
 * Drives a flying clear-condition icon. Init or InitBossCondition sets what it shows, and
 * PlayTweenPosition tweens it from its place to the character on screen or to the boss HP bar
 * icon. OnFinished then reveals the matching GUIClearConditionItem or shows the boss HP bar; a
 * null m_clearCondition is what marks the boss case. Awake collects every tweener under the object
 * once, and they are started, reset or stopped together. isStarted limits PlayTweenPosition to one
 * run until ClearSetting resets it.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUIClearConditionCtrl : MonoBehaviour
    {
        public UITexture m_texture;
        public UI2DSprite m_sprite;
        public TweenPosition m_tweener;
        public UILabel m_number;

        GameClearCondition m_clearCondition = null;
        int m_itemIndex = 0;

        bool isStarted = false;

        UITweener[] m_allTweener = null;

        public bool m_isBossClearCondition = false;

        void Awake()
        {
            // Passing true includes tweeners on inactive children, so the whole set is controlled
            // even if parts start hidden.
            m_allTweener = GetComponentsInChildren<UITweener>(true);
            StopAllTweenAnimation();
        }

        public void ClearSetting()
        {
            gameObject.SetActive(true);
            isStarted = false;
        }

        public void Init(GameClearCondition condition, int itemIndex)
        {
            // Rewinds every tweener and leaves it disabled, so a reused control starts its flight
            // from the beginning.
            ClearAllTweenAnimation();

            m_isBossClearCondition = false;

            m_clearCondition = condition;

            m_itemIndex = itemIndex;

            if (m_sprite != null)
            {
                m_sprite.sprite2D = ResourceManager.instance.GetClearConditionBlockSprite(condition);
            }
            if (m_number != null)
            {

                m_number.text = string.Empty;

                // Only a positive maximum is shown: 12 shows 12, while 0 shows nothing.
                int maxCount = m_clearCondition.GetMaxCount();
                if(maxCount > 0)
                {
                    m_number.text = m_clearCondition.GetMaxCount().ToString();
                }
                else
                {
                    m_number.text = string.Empty;
                }
            }
        }

        public void InitBossCondition()
        {
            m_isBossClearCondition = true;
            // A null condition selects the boss HP bar branch in OnFinished.
            m_clearCondition = null;

            if (m_sprite != null)
            {
                m_sprite.sprite2D = ResourceManager.instance.GetBossIconSprite(GameManager.instance.bossController.clientBossData, false);
            }
            if (m_texture != null)
            {
                m_texture.mainTexture = ResourceManager.instance.GetBossIconTexture(GameManager.instance.bossController.clientBossData, false);
            }
            if (m_number != null)
            {
                m_number.text = string.Empty;
            }
        }

        public void PlayTweenPosition()
        {
            if (isStarted)
            {
                return;
            }

            isStarted = true;

            SpringPosition sp = GetComponent<SpringPosition>();
            // With a SpringPosition, the start is its target, where the object is springing to,
            // rather than its current and possibly mid-motion position.
            if (sp == null)
            {
                m_tweener.from = transform.localPosition;
            }
            else
            {
                m_tweener.from = sp.target;
            }

            //WORLD -> SCREEN POS -> VIEWPORT -> GUI
            if (m_isBossClearCondition)
            {
                // The boss icon's world position is converted into the parent's local space, the
                // same space as the localPosition used for the start.
                m_tweener.to = transform.parent.InverseTransformPoint(GameGUIManager.instance.guiBossHpBar.bossIconTransform.position);
            }
            else
            {
                // The character's world position goes through the game camera to viewport
                // coordinates and back out through the GUI camera, so the target is the GUI point
                // over the character. For example, viewport (0.5, 0.3) becomes the GUI world point
                // at the same screen fraction.
                Vector3 to = GameGUIManager.instance.GUICamera.ViewportToWorldPoint(GameManager.instance.GameCamera.WorldToViewportPoint(GameGUIManager.instance.characterTransform.position));
                to.z = 0;
                // z is flattened onto the GUI plane, and the target is raised 50 local units above
                // the character.
                m_tweener.to = transform.parent.InverseTransformPoint(to) + new Vector3(0, 50f, 0);
            }

            PlayAllTweenAnimation();
        }

        public bool IsPlaying()
        {
            for(int count = 0; count < m_allTweener.Length; ++count)
            {
                if(null == m_allTweener[count])
                    continue;

                // Reports playing while any tweener's factor is below 1, so the icon counts as
                // moving until its slowest tween ends.
                if (m_allTweener[count].tweenFactor < 1.0f)
                    return true;
            }

            return false;
        }

        void PlayAllTweenAnimation()
        {
            for (int count = 0; count < m_allTweener.Length; ++count)
            {
                if (null == m_allTweener[count])
                    continue;

                m_allTweener[count].enabled = true;
                m_allTweener[count].PlayForward();
            }
        }

        void StopAllTweenAnimation()
        {
            for (int count = 0; count < m_allTweener.Length; ++count)
            {
                if (null == m_allTweener[count])
                    continue;

                m_allTweener[count].enabled = false;
            }
        }

        void ClearAllTweenAnimation()
        {
            for (int count = 0; count < m_allTweener.Length; ++count)
            {
                if (null == m_allTweener[count])
                    continue;

                m_allTweener[count].ResetToBeginning();
                m_allTweener[count].enabled = false;
            }
        }

        public void OnFinished()
        {
            if (m_clearCondition != null)
            {
                // Reveals the slot at the stored index and passes it the same condition.
                GUIClearConditionItem item = GameGUIManager.instance.GetGUIClearConditionItem(m_itemIndex);
                if (item != null)
                {
                    item.gameObject.SetActive(true);
                    item.Init(m_clearCondition);
                }
            }
            else
            {
                GameGUIManager.instance.guiBossHpBar.ShowHpBar();
            }
        }
    }
}
