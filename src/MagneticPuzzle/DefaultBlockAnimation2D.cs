/*
 * Chooses how a block is animated. For blocks whose data marks them as 2D models, it spawns a
 * pooled model prefab chosen by HP and rotten state, takes that model's Animator and hides the
 * built-in sprite. Other blocks use the built-in sprite with m_tempAnimator. DestroyModel2D
 * returns any spawned model to the pool and runs before a model is replaced. Colour changes go to
 * the model when one is in use, and alpha goes to its renderers.
 */
using UnityEngine;

namespace MagneticPuzzle
{
	public class DefaultBlockAnimation2D : BlockAnimationSprite
	{
		BlockData m_blockData;
		GameObject m_modelObject;
		public Animator m_tempAnimator;

		SpriteRenderer[] m_modelSpriteRenderers;
		protected override void OnInit()
		{
			base.OnInit ();
			m_blockData = blockController.GetBlockData();
			if(m_blockData.IsBlockModel2D)
			{
				DestroyModel2D();
				ChangeBlockModel2D(m_blockData.GetBlockModel2D(blockController.CurHP, blockController.IsRotten).name);
				m_spriteRenderer.gameObject.SetActive(false);
			}
			else
			{
				DestroyModel2D();
                m_animator = m_tempAnimator;
				m_spriteRenderer.gameObject.SetActive(true);
			}
		}

		public void DestroyModel2D()
		{
			m_modelSpriteRenderers = null;
			if(m_animator != null)
			{
				ClearAllAnimation();
				m_animator = null;
			}
			if(m_modelObject != null)
			{
				XCSingleton<XCObjectPool>.instance.Destroy(m_modelObject, false);
				m_modelObject = null;
			}
		}

		BlockModel2D m_blockModel2D;
		public void ChangeBlockModel2D(string blockName)
		{
			// Asking for the model that is already shown does nothing, so a matching object name
			// causes no respawn.
			if(m_modelObject != null && blockName == m_modelObject.name)
				return;

			DestroyModel2D();
			m_modelObject = XCSingleton<XCObjectPool>.instance.CreateObject(blockName, ResourceManager.block2DModelPath);
			m_modelObject.transform.parent = transform;
			m_modelObject.transform.localPosition = Vector3.zero;
			m_modelObject.transform.localRotation = Quaternion.Euler( Vector3.zero );
			m_modelObject.transform.localScale = Vector3.one;

			m_modelSpriteRenderers = m_modelObject.GetComponentsInChildren<SpriteRenderer>(true);

			m_blockModel2D = m_modelObject.GetComponent<BlockModel2D>();
			if( m_blockModel2D != null )
				m_blockModel2D.Init(blockController);
			
            // The animator is rebound only when it is not yet initialized, and animations are
            // cleared after that.
            m_animator = m_modelObject.GetComponent<BlockModel2D>().BlockAnimator;
            if(!m_animator.isInitialized)
            {
                m_animator.Rebind();
            }
			ClearAllAnimation();
		}

		/// <summary>
		/// For models, alpha is written to every child renderer collected at spawn time, including
		/// inactive ones.
		/// </summary>
		public override void ChangeBlockAlpha(float alpha)
		{
			if( m_blockData.IsBlockModel2D)
			{
				for(int i=0; i < m_modelSpriteRenderers.Length; i++)
				{
					if(m_modelSpriteRenderers[i] == null)
						continue;
					var color = m_modelSpriteRenderers[i].color;
					color.a = alpha;
					m_modelSpriteRenderers[i].color = color;
				}
				ClearAllAnimation();
			}
			else
			{
				base.ChangeBlockAlpha(alpha);
			}
		}

		public override void ChangeBlockColor(Color color)
		{
			if( m_blockData.IsBlockModel2D && m_blockModel2D != null)
				m_blockModel2D.ChangeBlockColor(color);
		}

		public override void WillDestroy()
		{
			DestroyModel2D();
		}
	}
}
