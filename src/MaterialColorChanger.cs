/*
 * Writes m_color to this renderer's _Color_Add through a material property block whenever the
 * field changes, leaving the material asset itself unmodified. Awake requires m_material to expose
 * both _Color and _Color_Add, plus a Renderer on this object; otherwise Update does nothing. It
 * also seeds m_color and its cache from the material's _Color_Add.
 */
using UnityEngine;

public class MaterialColorChanger : MonoBehaviour
{
	public Material m_material;
	
	private int m_colorID;
	private int m_addColorID;
	
	public Color m_color = Color.black;
	private Color m_cachedColor;
	
	private bool m_isActive = true;
	
	private Renderer m_renderer;
	private MaterialPropertyBlock m_materialPropertyBlock;

	private void Awake ()
	{
		if (null == m_material)
			return;

		if (false == m_material.HasProperty("_Color") || false == m_material.HasProperty("_Color_Add"))
		{
			m_isActive = false;
			return;
		}
		
		m_renderer = GetComponent<Renderer>();
		
		if (null == m_renderer)
		{
			m_isActive = false;
			return;
		}
		
		m_materialPropertyBlock = new MaterialPropertyBlock();
		m_renderer.GetPropertyBlock(m_materialPropertyBlock);
		
		m_colorID = Shader.PropertyToID("_Color");
		m_addColorID = Shader.PropertyToID("_Color_Add");
		
		m_color = m_cachedColor = m_material.GetColor("_Color_Add");
	}
	
	private void Update ()
	{
        if (null == m_material) 
				return;

        if (false == m_isActive)
        {
            return;
        }

        // Comparing against the cached copy avoids the property block round trip on frames where
        // the color is unchanged.
        if (m_color == m_cachedColor)
        {
            return;
        }

        m_cachedColor = m_color;
        m_renderer.GetPropertyBlock(m_materialPropertyBlock);
        m_materialPropertyBlock.SetColor(m_addColorID, m_color);
        m_renderer.SetPropertyBlock(m_materialPropertyBlock);
	}
}
