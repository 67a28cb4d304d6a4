/*
 * Shows one clear condition in the HUD as an icon with the count still needed, switching to a
 * completion marker when nothing remains. Init resets the appear tweens and the scale tween and
 * caches the counts, and Update then refreshes the text every frame. Conditions without a
 * clear-condition effect read their counts from the GameClearCondition each frame. Conditions with
 * the effect advance only through AddCurCountByEffect, which uses GetBlockCount to turn a hit into
 * a count.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUIClearConditionItem : MonoBehaviour
    {
        GameClearCondition m_gameClearCondtion;
        public UI2DSprite m_clearConditionImage;
        public UILabel m_clearConditionText;

        public GameObject m_conditionCompleteMarker;

        int m_maxCount = 0;
        int m_curCount = 0;

        UITweener[] m_allTweener = null;
        TweenScale m_scaleTweener = null;

        bool m_hasClearConditionEffect = false;

        public GameClearCondition curGameClearCondition
        {
            get { return m_gameClearCondtion; }
        }

        void OnDisable()
        {
            // A disabled item stops its scale tween.
            if (m_scaleTweener != null)
            {
                m_scaleTweener.enabled = false;
            }
        }

        public void Init(GameClearCondition gameClearCondtion)
        {
            // The scale tween is disabled before the first tweener scan, so the scan below drops
            // it from the replay list.
            if (m_scaleTweener == null)
            {
                m_scaleTweener = GetComponent<TweenScale>();
                m_scaleTweener.enabled = false;
            }
            // The item starts at 1.7 times its size. The scale tween is set to go from 1.7 to zero
            // but is left disabled here.
            transform.localScale = Vector3.one * 1.7f;

            if (m_scaleTweener != null)
            {
                m_scaleTweener.from = Vector3.one * 1.7f;
                m_scaleTweener.to = Vector3.zero;
                m_scaleTweener.enabled = false;
            }

            if (m_allTweener == null)
            {
                // Captured only once, and inactive children are excluded. Tweeners that are
                // disabled at this moment are nulled out, so later calls to Init replay only those
                // that were enabled the first time.
                m_allTweener = GetComponentsInChildren<UITweener>();

                for (int count = 0; count < m_allTweener.Length; ++count)
                {
                    if (null == m_allTweener[count])
                        continue;

                    if (false == m_allTweener[count].enabled)
                        m_allTweener[count] = null;
                }
            }

            for (int count = 0; count < m_allTweener.Length; ++count)
            {
                if (null == m_allTweener[count])
                    continue;

                m_allTweener[count].enabled = true;
                m_allTweener[count].ResetToBeginning();
                m_allTweener[count].PlayForward();
            }

            m_gameClearCondtion = gameClearCondtion;
            m_clearConditionImage.sprite2D = ResourceManager.instance.GetClearConditionBlockSprite(m_gameClearCondtion);
            
            m_hasClearConditionEffect = m_gameClearCondtion.HasClearConditionEffect();
            m_maxCount = m_gameClearCondtion.GetMaxCount();
            m_curCount = 0;
        }

        public Sprite Sprite
        {
            get { return m_clearConditionImage.sprite2D; }
        }

        public Transform spriteTransform
        {
            get { return m_clearConditionImage.cachedTransform; }
        }

        void Update()
        {
            if (m_gameClearCondtion == null)
            {
                return;
            }

            UpdateContents();
        }

        public int GetBlockCount(int damage)
        {
            switch (m_gameClearCondtion.Type)
            {
                // BLOCK_REQUIRED counts the full damage, while destroy and tag conditions count 1
                // per hit, so damage 3 adds 3 or 1. Other types keep the damage unchanged.
                case GAME_CLEAR_CONDITION.BLOCK_REQUIRED: break;
                case GAME_CLEAR_CONDITION.DESTROY_REQUIRED: damage = 1; break;
                case GAME_CLEAR_CONDITION.TAG_REQUIRED: damage = 1; break;
            }

            return damage;
        }

        public void AddCurCountByEffect(int damage)
        {
            int damageCount = GetBlockCount(damage);

            m_curCount += damageCount;
            iTween.PunchScale(m_clearConditionImage.gameObject, iTween.Hash("amount", new Vector3(2.0f, 2.0f, 2.0f), "time", 0.25f));

            // Clamped so the displayed remainder never drops below zero.
            if (m_curCount > m_maxCount)
            {
                m_curCount = m_maxCount;
            }
        }

        void UpdateContents()
        {
            // Counts are polled from the condition only when there is no clear-condition effect.
            // Otherwise they come from AddCurCountByEffect.
            if (m_hasClearConditionEffect == false)
            {
                m_maxCount = m_gameClearCondtion.GetMaxCount();
                m_curCount = Mathf.Min(m_maxCount, m_gameClearCondtion.GetCurCount());
            }
            // Shows what remains: a maximum of 10 with a current count of 7 shows 3.
            m_clearConditionText.text = (m_maxCount - m_curCount).ToString();

            // At or past the maximum, the text is hidden and the completion marker is shown.
            if (m_maxCount <= m_curCount)
            {
                m_conditionCompleteMarker.SetActive(true);
                m_clearConditionText.gameObject.SetActive(false);
            }
            else
            {
                m_conditionCompleteMarker.SetActive(false);
                m_clearConditionText.gameObject.SetActive(true);
            }
        }
    }
}
