/*
 * Shows one reward entry's icon and count, with a check marker that On shows and Off hides. Both
 * set the sprite and label through SetRewardItem.
 */
using UnityEngine;
using MagneticPuzzle;

namespace MagneticPuzzle
{
    public class GUIRewardItemCtrl : MonoBehaviour
    {
        public UISprite m_rewardSprite;
        public UILabel m_rewardNumber;

        public GameObject m_checkNumber;

        public void On(REWARD_TYPE rewardType, string param1, string param2)
        {
            SetRewardItem(rewardType, param1, param2);
            m_checkNumber.SetActive(true);
        }

        public void Off(REWARD_TYPE rewardType, string param1, string param2)
        {
            SetRewardItem(rewardType, param1, param2);
            m_checkNumber.SetActive(false);
        }

        public void SetRewardItem(REWARD_TYPE rewardType, string param1, string param2)
        {
            // The sprite name comes from GUICommon, and param1 also serves as the count text.
            m_rewardSprite.spriteName = GUICommon.RewardTypeSpriteName(rewardType, param1, param2);
            m_rewardNumber.text = param1;
        }
    }
}
