/*
 * Drives a 2D block model's sprite from its Animator. Each LateUpdate picks a sprite, looked up by
 * block data name, state hash, current HP and normalized time, from the highest animator layer
 * that has entered a state and has a sprite for it, then copies it to the sub renderers. HP is
 * cached through OnHPChanged and also pushed to an animator integer named HP when the controller
 * defines one. Either Init sets the starting sprite and HP and resets the per-layer list that
 * OnStateEnter fills. ChangeBlockColor tints through a MaterialPropertyBlock.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{
    public class BlockModel2D : MonoBehaviour
    {
        /// <summary>
        /// Set once in Awake. It guards SetInteger, so controllers without an HP parameter are
        /// never sent one. Awake reads m_animator without a null check, so the animator must be
        /// assigned.
        /// </summary>
        bool m_isHpParam = false;
        public SpriteRenderer m_spriteRenderer;
        GameObject m_spriteRendererGameObject;
        public Animator m_animator;
        /// <summary>
        /// When true, OnActive also reactivates the main sprite's GameObject, not only its
        /// renderer.
        /// </summary>
        public bool m_activeMainSpriteWhenActive = false;
        public List<SpriteRenderer> m_subSpriteRendererList = new List<SpriteRenderer>();
        int m_curHp;

        public Sprite BlockSprite
        {
            get{
                if(m_spriteRenderer == null)
                    return null;
                return m_spriteRenderer.sprite;
            }
        }

        public Animator BlockAnimator
        {
            get{ return m_animator;}
        }

        private void Awake()
        {
            if(m_spriteRenderer != null)
                m_spriteRendererGameObject = m_spriteRenderer.gameObject;

            for(int i=0; i < m_animator.parameters.Length; i++)
            {
                if(m_animator.parameters[i].name.Equals("HP"))
                {
                    m_isHpParam = true;
                    break;
                }
            }
        }

        public void OnActive()
        {
            if(m_spriteRenderer != null)
            {
                m_spriteRenderer.enabled = true;
                if(m_activeMainSpriteWhenActive)
                    m_spriteRenderer.gameObject.SetActive(true);
            }

        }

        public void OnDeactive()
        {
            
        }

        BlockController m_blockController;
        BlockData m_blockData;
        public bool m_isDebugging = false;
        /// <summary>
        /// This overload keeps the controller. The other overload works from the data and an HP
        /// value alone, and it sets the controller to null.
        /// </summary>
        public void Init(BlockController blockController)
        {
            if(m_spriteRenderer != null)
                m_spriteRenderer.enabled = true;
            m_blockController = blockController;
            m_blockData = blockController.GetBlockData();
            if(m_spriteRenderer != null)
                m_spriteRenderer.sprite = m_blockData.GetSprite(m_blockController.CurHP);
            OnHPChanged( m_blockController.CurHP );

            RefreshAnimationSpriteInfo();
        }

        public void Init(BlockData blockData, int curHP)
        {
            if(m_spriteRenderer != null)
                m_spriteRenderer.enabled = true;
            m_blockController = null;
            m_blockData = blockData;
            if(m_spriteRenderer != null)
                m_spriteRenderer.sprite = m_blockData.GetSprite(curHP);
            OnHPChanged( curHP );

            RefreshAnimationSpriteInfo();

        }

        /// <summary>
        /// Per-layer record of the state last entered, kept by OnStateEnter. isInitialized is false
        /// until the layer enters a state after the last refresh, and UpdateSprite skips such
        /// layers.
        /// </summary>
        [System.Serializable]
        public struct AnimatorSpriteInfo
        {
            public AnimatorStateInfo animatorStateInfo;
            public int layerIndex;
            public bool isInitialized;

            public AnimatorSpriteInfo(AnimatorStateInfo info, int index, bool isInit)
            {
                this.animatorStateInfo = info;
                this.layerIndex = index;
                this.isInitialized = isInit;
            }
        }

        List<AnimatorSpriteInfo> m_animatorSpriteInfos = new List<AnimatorSpriteInfo>();
        /// <summary>
        /// Builds one default entry per animator layer. It must run before OnStateEnter indexes the
        /// list, which is why both Init overloads call it.
        /// </summary>
        private void RefreshAnimationSpriteInfo()
        {
            m_animatorSpriteInfos.Clear();
            for(int i = 0; i < m_animator.layerCount; i++)
            {
                m_animatorSpriteInfos.Add(new AnimatorSpriteInfo(default(AnimatorStateInfo), i, false));
            }
        }

        public void ChangeSprite(AnimationEvent aevent)
        {

        }

        /// <summary>
        /// Looks up the animation row for the given state's hash and the current HP, and shows the
        /// frame for its normalized time. It does nothing when no row exists or the block is not a
        /// 2D model.
        /// </summary>
        public void UpdateSprite(AnimatorStateInfo stateInfo, int layerIndex)
        {
            if( !m_blockData.IsBlockModel2D ) 
                return;
            var dataRow = XCSingleton<ClientDataManager>.instance.GetBlockAnimationData(m_blockData.BlockDataName, stateInfo.shortNameHash, m_curHp);
            if(dataRow != null)
            {
                // Maps normalized time onto the frame list: a looping state wraps, a one-shot clamps
                // to the last frame, e.g. 4 frames at time 1.0 gives 4, clamped to 3.
                float frameTime = stateInfo.loop ? Mathf.Repeat(stateInfo.normalizedTime, 1f) : stateInfo.normalizedTime;
                int spriteTime = Mathf.Min( Mathf.FloorToInt(dataRow._SpriteNames.Count * frameTime), dataRow._SpriteNames.Count-1 );
                if(m_isDebugging)
                {
                    Debug.Log("name : " + m_blockData.BlockDataName + " hp : " + m_curHp);
                }
                if(m_spriteRenderer != null)
                {
                    m_spriteRenderer.sprite = XCSingleton<SpriteManager>.instance.GetBlockSprite(dataRow._SpriteNames[spriteTime]);
                }
           
                UpdateSubSpriteRenderer();

            }
        }

        void UpdateSubSpriteRenderer()
        {
            // Random-type blocks keep their own sub sprites; only their colour is synced, and that
            // happens in ChangeBlockColor.
            if( m_blockData.IsRandomBlockType ) return;
            for(int i=0; i < m_subSpriteRendererList.Count; i++)
            {
                if(m_subSpriteRendererList[i] == null)
                    continue;
                if(m_spriteRenderer != null)
                    m_subSpriteRendererList[i].sprite = m_spriteRenderer.sprite;
            }  
        }

        /// <summary>
        /// LateUpdate runs after the Animator has updated this frame, so the chosen sprite matches
        /// that frame's animation time.
        /// </summary>
        void LateUpdate()
        {
            UpdateSprite();
        }

        MaterialPropertyBlock m_material;
        int m_colorID = 0;
        int m_addColorID = 0;
        /// <summary>
        /// The property IDs are resolved once, on first use. Reading the renderer's current
        /// property block before SetColor keeps any other properties already set on it.
        /// </summary>
        public void ChangeBlockColor(Color color)
        {
            if(m_material == null)
            {
                m_material = new MaterialPropertyBlock();
                m_colorID = Shader.PropertyToID("_Color");
                m_addColorID = Shader.PropertyToID("_Color_Add");
            }
            if(m_spriteRenderer != null)
                m_spriteRenderer.GetPropertyBlock(m_material);
            m_material.SetColor(m_colorID, color);
            if(m_spriteRenderer != null)
                m_spriteRenderer.SetPropertyBlock(m_material);

            if( m_blockData.IsRandomBlockType )
            {
                for(int i=0; i < m_subSpriteRendererList.Count; i++)
                {
                    if(m_subSpriteRendererList[i] == null)
                        continue;
                    MaterialPropertyBlock mp = new MaterialPropertyBlock();
                    m_subSpriteRendererList[i].GetPropertyBlock(mp);
                    mp.SetColor(m_colorID, color);
                    m_subSpriteRendererList[i].SetPropertyBlock(mp);
                }
            }
        }

        /// <summary>
        /// The cached HP is used by both sprite lookups.
        /// </summary>
        public void OnHPChanged(int hp)
        {
            m_curHp = hp;
            if(m_isHpParam)
                m_animator.SetInteger("HP", m_curHp);
            if(m_isDebugging)
            {
                Debug.Log("OnHPChanged : " + hp);
            }
        }

        /// <summary>
        /// An out-of-range layer index rebuilds the list from the animator's layer count before the
        /// write. That rebuild also resets every other layer's record to uninitialized.
        /// </summary>
        public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(layerIndex < 0 || layerIndex >= m_animatorSpriteInfos.Count)
            {
                Debug.Log("layer index : " + layerIndex + " name : " + name + " count : " + m_animatorSpriteInfos.Count);
                RefreshAnimationSpriteInfo();
            }
            m_animatorSpriteInfos[layerIndex] = new AnimatorSpriteInfo(stateInfo, layerIndex, true);
        }

        /// <summary>
        /// Walks the layers from the highest index down and stops at the first recorded state that
        /// yields a sprite, so higher layers override lower ones. The state hash comes from the
        /// recorded entry, while the normalized time comes from the animator's current state,
        /// wrapped into 0..1 for looping states.
        /// </summary>
        public void UpdateSprite()
        {
            if( !m_blockData.IsBlockModel2D ) 
                return;
            for(int i = m_animatorSpriteInfos.Count-1; i >= 0; i--)
            {
                if(m_animatorSpriteInfos[i].isInitialized == false)
                    continue;
                var stateInfo = m_animator.GetCurrentAnimatorStateInfo(i);
                var normalizedTime = stateInfo.loop ? Mathf.Repeat(stateInfo.normalizedTime, 1f) : stateInfo.normalizedTime;
                var sprite = m_blockData.GetBlockAnimationSprite(m_blockData.BlockDataName,
                    m_animatorSpriteInfos[i].animatorStateInfo.shortNameHash, m_curHp, normalizedTime);
                if(sprite == null)
                {
                    if(m_isDebugging)
                    {
                        Debug.Log("layer : " + i + " sprite name : " + m_animator.GetCurrentAnimatorStateInfo(i).shortNameHash + " hp : " + m_curHp);
                    }
                }
                else
                {
                    if(m_isDebugging)
                    {
                        Debug.Log("layer : " + i + " sprite name : " + sprite.name + " hp : " + m_curHp);
                    }
                    if(m_spriteRenderer != null)
                        m_spriteRenderer.sprite = sprite;
                    UpdateSubSpriteRenderer();
                    break;
                }

            }
        }
    }
}
