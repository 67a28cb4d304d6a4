/*
 * A bubble that shows a special block's sprite at a given position. ActiveGuideBubble looks up the
 * block's data from ResourceManager by block type and special type, sets the sprite, moves the
 * bubble and shows it. DeactiveGuideBubble hides it.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUISpecialBlockGuide : MonoBehaviour
    {
        #region MEMBER
        private GameObject m_selfGameObject;
        private Transform m_selfTransform;
        public SpriteRenderer m_specialBlockSprite;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Cached on first access.
        /// </summary>
        public GameObject SelfGameObject
        {
            get
            {
                if (m_selfGameObject == null)
                {
                    m_selfGameObject = gameObject;
                }
                return m_selfGameObject;
            }
        }

        public Transform SelfTransform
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
        #endregion

        public void ActiveGuideBubble(NewSpecialBlockInfo blockInfo, Vector3 position)
        {
            var blockData = ResourceManager.instance.GetSpecialBlockData(blockInfo.blockType, blockInfo.specialBlockType);
            // If no data matches, the bubble is neither moved nor shown.
            if (blockData == null)
                return;

            // The sprite at index 1 of the block data is used.
            m_specialBlockSprite.sprite = blockData.GetSprite(1);
            SelfTransform.position = position;
            SelfGameObject.SetActive(true);
        }

        public void DeactiveGuideBubble()                                    //버블 비활성화
        {
            SelfGameObject.SetActive(false);
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
