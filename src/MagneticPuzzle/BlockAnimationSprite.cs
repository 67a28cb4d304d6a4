/*
 * Shows a block as a single sprite that the block data picks from the controller's current HP.
 * Damage and HP restore pick that sprite again, and the respawn wait swaps in the data's fixed
 * wait sprite. Update pushes m_spriteColor into the shader's _Color_Add property through a
 * MaterialPropertyBlock, but only when that color has changed.
 */
using UnityEngine;

namespace MagneticPuzzle{
	public class BlockAnimationSprite : BlockAnimationBase{
		
		public SpriteRenderer m_spriteRenderer;
		public override SpriteRenderer mainSprite { get { return m_spriteRenderer; } }
		public Color m_spriteColor;
		Color m_cachedSpriteColor;
		MaterialPropertyBlock m_material;
		int m_colorID;
		int m_addColorID;

		#region implemented abstract members of BlockAnimationBase

		protected override void OnInit ()
		{
			// The renderer is hidden first, so a blank block stays invisible because the early
			// return skips showing it again.
			m_spriteRenderer.enabled = false;
			if(blockController.GetBlockData().IsBlank)
				return;
			// The cached color starts as (0,0,0,0), and black is (0,0,0,1), so the first Update
			// after Init always writes the add color.
			m_spriteColor = Color.black;
			if(!m_spriteRenderer.enabled)
				m_spriteRenderer.enabled = true;
			m_spriteRenderer.sprite = blockController.GetBlockData().GetSprite(blockController.CurHP);
		}
	

		protected override void OnPlayDamage ()
		{
			m_spriteRenderer.sprite = blockController.GetBlockData().GetSprite(blockController.CurHP);
		}

		protected override void OnPlayRestoreHP ()
		{
			m_spriteRenderer.sprite = blockController.GetBlockData().GetSprite(blockController.CurHP);

		}
		protected override void OnPlayRespawnWait ()
		{
			m_spriteRenderer.sprite = blockController.GetBlockData().BlockRespawnWaitSprite;
		}
		#endregion

		/// <summary>
		/// Keeps the current RGB and replaces only alpha; for example, (1,0.5,0,0.3) with alpha 1
		/// becomes (1,0.5,0,1).
		/// </summary>
		public override void ChangeBlockAlpha(float alpha)
		{
			Color color = m_spriteRenderer.color;
			color.a = alpha;
			m_spriteRenderer.color = color;
		}
		
		public override void ChangeBlockColor(Color color){
			m_spriteRenderer.color = color;
		}

		/// <summary>
		/// The property block and shader IDs are created on the first change. Reading the
		/// renderer's block before SetColor keeps any other values that are already on it.
		/// </summary>
		void Update () {
			if(m_cachedSpriteColor != m_spriteColor)
			{
				m_cachedSpriteColor = m_spriteColor;
				if(m_material == null)
				{
					m_material = new MaterialPropertyBlock ();
					m_colorID = Shader.PropertyToID ("_Color");
					m_addColorID = Shader.PropertyToID ("_Color_Add");
				}
				m_spriteRenderer.GetPropertyBlock(m_material);
				m_material.SetColor (m_addColorID, m_spriteColor);
				m_spriteRenderer.SetPropertyBlock(m_material);
			}
			
		}
	}
}
