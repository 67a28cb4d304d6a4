/*
 * Minimal model component. Init shows the sprite that BlockData gives for the controller's current
 * HP, and BlockSprite and BlockAnimator expose the inspector-assigned renderer and animator.
 * ChangeBlockColor sets the renderer colour directly, not through a property block.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{
	public class DefaultBlockModel2D : MonoBehaviour
	{
		public SpriteRenderer m_spriteRenderer;
		public Animator m_animator;
		BlockController m_blockController;
		BlockData m_blockData;
		Dictionary<int, StateSpriteInfo> m_hashToStateSpriteInfo;

		public Sprite BlockSprite
		{
			get{ return m_spriteRenderer.sprite; }
		}

		public Animator BlockAnimator
		{
			get{ return m_animator; }
		}

		public void OnActive()
		{
		}

		public void OnDeactive()
		{
		}

		/// <summary>
		/// m_spriteRenderer must be assigned, because Init, BlockSprite and ChangeBlockColor use it
		/// without a null check.
		/// </summary>
		public void Init(BlockController blockController)
		{
			m_blockController = blockController;
			m_blockData = blockController.GetBlockData();
			m_spriteRenderer.sprite = m_blockData.GetSprite(m_blockController.CurHP);
		}

		public void ChangeSprite(AnimationEvent aevent)
		{
			if( !m_blockData.IsBlockModel2D )
				return;
		}

		public void UpdateSprite(AnimatorStateInfo stateInfo, int layerIndex)
		{
			if( !m_blockData.IsBlockModel2D )
				return;
		}

		public void ChangeBlockColor(Color color)
		{
			m_spriteRenderer.color = color;
		}

		public void OnHPChanged(int hp)
		{
		}
	}
}
