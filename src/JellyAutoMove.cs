/*
 * Drives a wobble shader on a sprite from how much its transform moves. Each LateUpdate adds Heat
 * for every axis that changed, lets Heat decay over time, then writes it and the tuning fields
 * into the renderer's shared material, along with the sprite's texture-rect bounds. OnEnable
 * assigns either ForceMaterial or a newly created material built from the shader field. LateUpdate
 * switches between these two when ForceMaterial is set or cleared, using ShaderChange as the flag.
 * OnDisable and OnDestroy put a default sprite material back and release the created one.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu ("2DxFX/Standard/JellyAutoMove_SpriteSheet_Deprecated")]
[System.Serializable]
public class JellyAutoMove : MonoBehaviour {
    [HideInInspector]
    public Material ForceMaterial;
    [HideInInspector]
    public bool ActiveChange = true;
    [HideInInspector]
    public int ShaderChange = 0;
    [HideInInspector][Range(0,1)]
    public float _Alpha =1;
	[HideInInspector][Range(0,4)]
	public float Heat = 1;
	[HideInInspector][Range(0,4)]
	public float RandomPos = 1;
	[HideInInspector][Range(1,2)]
	public float Inside = 1;
	[HideInInspector][Range(1,8)]
	public float Stabilisation = 4;	
	[HideInInspector][Range(0,4)]
	public float Speed = 1;	
	private string shader = "2DxFX/Standard/Jelly_SpriteSheet";
	private Material tempMaterial;
	private Material defaultMaterial; 
	private Vector3 SaveMove1;
	private Vector3 SaveMove2;
	public SpriteRenderer m_spriteRenderer; 
	private bool isSpriteChanged = false;
	private Sprite prevSprite;
	private Vector4 m_minTexCoord = new Vector4(1, 1, 0, 0); 
	private Vector4 m_maxTexCoord = new Vector4(0, 0, 0, 0);
	
	private MaterialPropertyBlock _property;
	
	void Awake ()
	{
		InitCoord ();
	}
	
	/// <summary>
	/// Converts the sprite's pixel rect within its texture into 0 to 1 bounds; for example, a rect
	/// spanning x 256 to 512 on a 1024-wide texture gives 0.25 and 0.5.
	/// </summary>
	void InitCoord()
	{
        if (m_spriteRenderer != null)
        {
            m_minTexCoord.x = m_spriteRenderer.sprite.textureRect.min.x / m_spriteRenderer.sprite.texture.width;
            m_minTexCoord.y = m_spriteRenderer.sprite.textureRect.min.y / m_spriteRenderer.sprite.texture.height;
            m_maxTexCoord.x = m_spriteRenderer.sprite.textureRect.max.x / m_spriteRenderer.sprite.texture.width;
            m_maxTexCoord.y = m_spriteRenderer.sprite.textureRect.max.y / m_spriteRenderer.sprite.texture.height;
            prevSprite = m_spriteRenderer.sprite;
        }
	}
	
	void Start ()
	{
		// Resetting ShaderChange to 0 means that, if ForceMaterial is set, the next LateUpdate
		// reapplies it to the renderer.
		ShaderChange = 0;
		Heat = 0;
	}
	
	public void CallUpdate ()
	{
		LateUpdate();
	}
	
	void LateUpdate ()
	{
		
		// SaveMove2 holds last frame's position, so on the first frame the comparison is made
		// against the zero vector.
		SaveMove1 = transform.position;
		
			// Each changed axis adds 0.5, so movement on all three axes adds 1.5 in one frame
			// before decay and the cap of 4.
			if (SaveMove1.x != SaveMove2.x)
			{
				Heat= Heat + 0.5f;
			}
			
			if (SaveMove1.y != SaveMove2.y)
			{
				Heat= Heat + 0.5f;
			}
			
			if (SaveMove1.z != SaveMove2.z)
			{
				Heat= Heat + 0.5f;
			}
			

		// Decay is Stabilisation units per second; with the default of 4 and a deltaTime of 0.02,
		// Heat drops by 0.08.
		Heat = Heat - (Time.deltaTime * Stabilisation);
		
		if (Heat > 4)
		{
			Heat = 4;
		}
		
		if (Heat <0)
		{
			// The int overload of Random.Range excludes its upper bound, so each time Heat bottoms
			// out, RandomPos becomes a whole number from 0 to 255.
			RandomPos = Random.Range(0, 256); 
			Heat = 0;
		}
		
		SaveMove2 = SaveMove1;
        // ShaderChange is 1 while ForceMaterial is applied and 0 while a created material is in
        // use. Assigning ForceMaterial destroys the created material, and clearing it builds a
        // fresh one.
        if (ShaderChange == 0 && ForceMaterial != null)
        {

            ShaderChange = 1;

            if (tempMaterial != null)
            {
                DestroyImmediate(tempMaterial);
            }

            if (m_spriteRenderer != null)
            {
                m_spriteRenderer.sharedMaterial = ForceMaterial; 
            }
            
            ForceMaterial.hideFlags = HideFlags.None;
            ForceMaterial.shader = Shader.Find(shader);
        }
        
        if (ForceMaterial == null && ShaderChange == 1)
        {
            
            if (tempMaterial != null)
            {
                DestroyImmediate(tempMaterial);
            }
            
            tempMaterial = new Material (Shader.Find(shader));
            tempMaterial.hideFlags = HideFlags.None;
            if (m_spriteRenderer != null)
            {
                m_spriteRenderer.sharedMaterial = tempMaterial; 
            }
            
            ShaderChange = 0;
        }
        
        if (ActiveChange && m_spriteRenderer != null)
        {
			
            // These values go into the shared material, so every renderer using it sees them. The
            // inspector alpha is inverted, so 1 is sent as 0.
            m_spriteRenderer.sharedMaterial.SetFloat("_Alpha", 1- _Alpha);
			m_spriteRenderer.sharedMaterial.SetFloat("_Distortion", Heat);
			m_spriteRenderer.sharedMaterial.SetFloat("_RandomPos", RandomPos);
			m_spriteRenderer.sharedMaterial.SetFloat("_Inside", Inside);
			m_spriteRenderer.sharedMaterial.SetFloat("_Speed", Speed);
			    
            // Re-read every frame, so the bounds follow whichever sprite is currently shown.
            InitCoord();
            // Reading the existing block first keeps any other per-renderer overrides while the
            // bounds are replaced.
            _property = new MaterialPropertyBlock();
            m_spriteRenderer.GetPropertyBlock(_property);
            _property.SetVector("_MinTex", m_minTexCoord);
            _property.SetVector("_MaxTex", m_maxTexCoord);
            m_spriteRenderer.SetPropertyBlock(_property);
        }
	}
	
	void OnDestroy ()
	{
		if (Application.isPlaying && tempMaterial != null)
		{
			Destroy(tempMaterial);
		}
		// In edit mode, when not playing, the generated material is destroyed immediately.
		if (Application.isPlaying == false && Application.isEditor)
		{
			if (tempMaterial != null)
			{
				DestroyImmediate(tempMaterial);
			}
			
			if (gameObject.activeSelf && defaultMaterial != null && m_spriteRenderer != null)
			{
				m_spriteRenderer.sharedMaterial = defaultMaterial;
				m_spriteRenderer.sharedMaterial.hideFlags = HideFlags.None;
			}
		}
	}
	
	void OnDisable ()
	{
		// The default material is put back only while the GameObject's own active flag is still
		// set.
		if (gameObject.activeSelf && defaultMaterial != null && m_spriteRenderer != null)
		{	
			m_spriteRenderer.sharedMaterial = defaultMaterial;
			m_spriteRenderer.sharedMaterial.hideFlags = HideFlags.None;
		}
	}
	
    void OnEnable()
    {
        if (defaultMaterial == null)
        {
            defaultMaterial = new Material(Shader.Find("Sprites/Default"));
        }

        if (ForceMaterial == null)
        {
            ActiveChange = true;
            if (tempMaterial != null)
            {
                DestroyImmediate(tempMaterial);
            }
            tempMaterial = new Material(Shader.Find(shader));
            tempMaterial.hideFlags = HideFlags.None;
            if (m_spriteRenderer != null)
            {
                m_spriteRenderer.sharedMaterial = tempMaterial;
            }
        }
        else
        {
            ForceMaterial.shader = Shader.Find(shader);
            ForceMaterial.hideFlags = HideFlags.None;
            if (m_spriteRenderer != null)
            {
                m_spriteRenderer.sharedMaterial = ForceMaterial;
            }
        }
    }
}
