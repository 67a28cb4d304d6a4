/*
 * Shows a floating guide bubble at a given world position in one of three mutually exclusive
 * states. These are a mix bubble pairing two blocks' sprites, a "use available" icon and a "use
 * disavailable" icon. Each Active method moves and activates the root, sets the relevant sprite,
 * and turns on exactly one child state. DeactiveGuideBubble hides only the root, leaving the last
 * child state in place for the next activation to overwrite. SelfGameObject and SelfTransform
 * cache their components on first access.
 */
using UnityEngine;
using MagneticPuzzle;

namespace MagneticPuzzle
{
    public class GUISpecialBlockGuidePlus : MonoBehaviour
    {
        GameObject m_selfGameObject = null;
        Transform m_selfTransform = null;

        public SpriteRenderer m_blockASpriteRenderer = null;
        public SpriteRenderer m_blockBSpriteRenderer = null;

        public GameObject m_mixBubble = null;
        public GameObject m_useAvailable = null;
        public SpriteRenderer m_useAvailableSpriteRenderer = null;
        public GameObject m_useDisavailable = null;
        public SpriteRenderer m_useDisavailableSpriteRenderer = null;
        
        public GameObject SelfGameObject
        {
            get
            {
                if (m_selfGameObject == null) { m_selfGameObject = gameObject; }
                return m_selfGameObject;
            }
        }

        public Transform SelfTransform
        {
            get
            {
                if (m_selfTransform == null) { m_selfTransform = transform; }
                return m_selfTransform;
            }
        }

        public void ActiveGuideBubble(BlockController blockA, BlockController blockB, Vector3 position)
        {
            // With either block missing, the bubble keeps its previous state and position rather
            // than being hidden.
            if (blockA == null || blockB == null)
                return;

            // Both icons use each block's sprite at index 1.
            m_blockASpriteRenderer.sprite = blockA.GetBlockData().GetSprite(1);
            m_blockBSpriteRenderer.sprite = blockB.GetBlockData().GetSprite(1);
            
            SelfTransform.position = position;
            SelfGameObject.SetActive(true);

            m_mixBubble.SetActive(true);
            // The other two states are switched off so only the mix bubble shows.
            m_useAvailable.SetActive(false);
            m_useDisavailable.SetActive(false);
        }

        public void ActiveUseAvailable(Sprite sprite, Vector3 position)
        {
            SelfTransform.position = position;
            SelfGameObject.SetActive(true);

            m_useAvailableSpriteRenderer.sprite = sprite;

            m_mixBubble.SetActive(false);
            m_useAvailable.SetActive(true);
            m_useDisavailable.SetActive(false);
        }

        public void ActiveUseDisavailable(Sprite sprite, Vector3 position)
        {
            SelfTransform.position = position;
            SelfGameObject.SetActive(true);

            m_useDisavailableSpriteRenderer.sprite = sprite;

            m_mixBubble.SetActive(false);
            m_useAvailable.SetActive(false);
            m_useDisavailable.SetActive(true);
        }

        public void DeactiveGuideBubble()
        {
            SelfGameObject.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
	    
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
