/*
 * Moves a GUI effect from a start point to a target and reports completion through IsComplete. One
 * Init aims at a block in the game scene, converting its position through the game and GUI
 * cameras. When that tween ends, the effect either replaces the block with a random special block
 * and destroys itself, or returns to the object pool. The other Init moves between two transforms
 * and always returns the effect to the pool.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUITurnMovingEffect : MonoBehaviour
    {
        private BlockController m_targetBlock;

        private bool m_isComplete;
        /// <summary>
        /// False from Init until a completion callback runs.
        /// </summary>
        public bool IsComplete { get { return m_isComplete; } }

        private TweenPosition m_tweenPosition;

        private Transform m_selfTransform;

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

        public void Init(Transform startTransform, BlockController targetBlock, bool createSpecialBlock = true)
        {
            m_targetBlock = targetBlock;
            m_isComplete = false;

            if (m_tweenPosition == null)
            {
                m_tweenPosition = GetComponent<TweenPosition>();
            }

            Camera gameCamera = XCSingleton<GameManager>.instance.GameCamera;
            Camera guiCamera = XCSingleton<GameGUIManager>.instance.GUICamera;

            // The game-over number text is the fallback start when no start transform is given.
            Vector3 worldstartPosition = XCSingleton<GameGUIManager>.instance.m_gameOverNumberText.transform.position;

            if (startTransform != null)
            {
                worldstartPosition = startTransform.position;
            }

            // The lowered z is reused for the end point below, so the effect travels at one depth.
            worldstartPosition.z -= 0.1f;
            SelfTransform.position = worldstartPosition;

            // worldstartPosition을 로컬포지션으로 다시 변환시킨다.
            m_tweenPosition.from = SelfTransform.localPosition;

            // Converts the block's world position to a game camera viewport point, then to a GUI
            // camera world point, then to the parent's local space, so the tween ends over the
            // block on screen.
            Vector3 localEndPosition = SelfTransform.parent.InverseTransformPoint(guiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(m_targetBlock.BlockAnimationTransform.position)));
            localEndPosition.z = worldstartPosition.z;
            m_tweenPosition.to = localEndPosition;

            m_tweenPosition.PlayForward();
            // createSpecialBlock selects which finish callback runs.
            if (createSpecialBlock)
            {
                m_tweenPosition.AddOnFinished(CompleteEffect);
            }
            else
            {
                m_tweenPosition.AddOnFinished(CompleteMovingEffect);
            }
        }

        public void CompleteEffect()
        {
            m_tweenPosition.ResetToBeginning();

            m_targetBlock.RemoveBlock();
            // The special block is created at the removed block's cell; this effect is then
            // destroyed rather than returned to the pool.
            XCSingleton<GameManager>.instance.CreateRandomSpecialBlock(m_targetBlock.CellIndex);

            m_isComplete = true;
            Destroy(gameObject);
        }

        public void Init(Transform startPosition, Transform endPosition)
        {
            m_isComplete = false;

            if (m_tweenPosition == null)
            {
                m_tweenPosition = GetComponent<TweenPosition>();
            }

            // With no start transform, the effect starts at the end point.
            Vector3 worldstartPosition = (startPosition != null ? startPosition : endPosition).position;
            worldstartPosition.z -= 0.1f;

            // InverseTransformPoint accounts for the parent's position when converting to local space.
            m_tweenPosition.from = SelfTransform.parent.InverseTransformPoint(worldstartPosition);
            // The end point keeps its own z, without the 0.1 offset applied to the start.
            m_tweenPosition.to = SelfTransform.parent.InverseTransformPoint(endPosition.position);

            m_tweenPosition.PlayForward();
            m_tweenPosition.AddOnFinished(CompleteMovingEffect);
        }

        public void CompleteMovingEffect()
        {
            // The tween is reset before the object goes back to the pool, so a reused effect
            // starts from the beginning.
            m_tweenPosition.ResetToBeginning();

            m_isComplete = true;
            XCSingleton<XCObjectPool>.instance.Destroy(this.gameObject);
        }
    }

}
