/*
 * Runs one block on a puzzle grid. It holds the block's data, hit points, grid cell and
 * drag-preview cell, and drives its per-frame motion: falling, rolling, shuffling, jumping,
 * following a drag and flying into a merge. Motion and effect methods return true once finished,
 * so a caller polls them every frame until they report done. Damage goes through DamageToBlock,
 * which sets removal and deleting-tag state and notifies ObserverManager. DeletingBlock or
 * ExplosionBlock then start coroutines that play the effects and set a completion flag the caller
 * polls. Init (or ChangeBlockData) must run before other calls, since almost every member reads
 * m_blockData and the cell group that SetBlockIndex creates.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace MagneticPuzzle
{
    /// <summary>
    /// Init refills the per-block fields each time a block is set up, and Destroy hands the
    /// GameObject to XCObjectPool.Destroy instead of destroying it. Any field that Init does not
    /// reset keeps its value from the block's previous use.
    /// </summary>
    public class BlockController : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Squared snap distance shared by every block: 0.0009 is 0.03 world units squared. A block
        /// closer than that to its target counts as arrived in IsAvailablePositionInPreview,
        /// PreviewMoveBlock and PreviewMoveMatchedBlock.
        /// </summary>
        public static float			s_minimumMoveDistanceSqr	= 0.0009f;
        public BlockAnimationBase	m_blockAnimation;
        /// <summary>
        /// Filled on first read by BlockAnimationTransform and BlockAnimationGameObject, so the
        /// component lookups run only once.
        /// </summary>
        private Transform			m_blockAnimationTransform	= null;
        private GameObject			m_blockAnimationGameObject	= null;

        public GameObject			m_textRoot;
        public TextMesh				m_textMesh;

        public LineRenderer			m_upLineRenderer;
        public LineRenderer			m_rightLineRenderer;
        public SpriteRenderer		m_upLineSpecial;
        public SpriteRenderer		m_rightLineSpecial;

        public static float			s_lineCellMarginRate	= 1.18f;
        /// <summary>
        /// Maximum neighbour distance at which a connection line is still drawn. The value 0 means
        /// "not yet computed"; the first ActiveLineRenderer call sets it to 1.414 × CellDistance
        /// (about one cell diagonal). Because the field is static, every block shares that value.
        /// </summary>
        public static float			s_lineCellMarginMax 	= 0f;
        /// <summary>
        /// Line widths go from s_lineWidthMin when neighbours are far apart to s_lineWidthMax when
        /// they are exactly one cell apart.
        /// </summary>
        public static float			s_lineWidthMax			= 0.5f;
        public static float			s_lineWidthMin			= 0.2f;

        public static float			s_startVelocity		= 5.0f;
        public static float			s_maxVelocity		= 5.0f;
        public static float			s_maxVelocityWhenGameClear = 8.0f;
        public static float			s_minVelocity		= 5.0f;

        /// <summary>
        /// When set, PlayExplosionEffect uses "eff_break_block2" instead of "eff_break_block" for
        /// blocks that have no per-HP damage effect.
        /// </summary>
        private bool				m_isOnCheckedDraggingExplosionEffect = false;
        private bool				m_isDraggingBlock		= false;
        private bool				m_isRotten				= false;
        private bool				m_isForming				= false;

        private bool				m_checkedToExit			= false;
        /// <summary>
        /// While true, DamageToBlock skips OnDestroyBlock and the next CreateGameConditionGUIEffect
        /// call is skipped once. CheckBlockToExit sets it so an exiting block is not counted twice.
        /// </summary>
        private bool				m_ignoreGetBlockWhenExit= false;
        private bool				m_checkedToRemove		= false;
        private bool				m_decidedToRemove		= false;
        /// <summary>
        /// Damage taken by the most recent hit, or the whole start HP on exit. The clear-condition
        /// GUI effects pass it on as the amount to add.
        /// </summary>
        private int					m_dmgCount				= 0;
        /// <summary>
        /// While true, PlayExplosionEffect plays no explosion sound. Init resets it to false and
        /// ActiveBlockExplosionSound sets it.
        /// </summary>
        private bool				m_blockExplosionSound	= false;

        /// <summary>
        /// Logical grid cell, -1 until SetBlockIndex runs. The preview cell below matches it except
        /// while a drag moves the block to a tentative cell.
        /// </summary>
        private int					m_xPos 					= -1;
        private int					m_yPos					= -1;
        private int					m_previewX				= -1;
        private int					m_previewY				= -1;

        /// <summary>
        /// Created lazily by SetBlockIndex or SetPreviewBlockIndex. Destroy sets it back to null,
        /// after which DropBlock returns true at once.
        /// </summary>
        private CellIndexGroup		m_cellIndexGroup		= null;
        private BLOCK_TYPE			m_blockType				= BLOCK_TYPE.BLOCK_NO_COLOR;
        private SPECIAL_BLOCK_TYPE	m_specialBlockType		= SPECIAL_BLOCK_TYPE.BLOCK_NORMAL;

        private Transform			m_selfTransform 		= null;
        private GameObject			m_selfGameObject		= null;
        /// <summary>
        /// Deleting tags group blocks removed by the same chain. A value of 0 means unset, and the
        /// first nonzero tag from DamageToBlock is kept until ClearDeletingFlags. m_deletingOrder
        /// keeps the largest order seen for that tag.
        /// </summary>
        private int 				m_deletingTag			= 0;
        private int					m_specialDeletingTag	= 0;
        private int					m_deletingOrder			= 0;

        private int					m_startHP				= 0;
        private int					m_curHP					= 0;
        private int					m_score					= 0;

        private BlockDataInfo		m_blockDataInfo			= null;
        private BlockData			m_blockData				= null;

        /// <summary>
        /// Behaviour objects built from BlockData.MakeBlockFunctionList. Each one is registered
        /// with ObserverManager while it is in this list, and the block forwards drop, effect and
        /// action calls to all non-null entries.
        /// </summary>
        private List<BlockFunctionDelegate> m_blockFunctionDelegate = new List<BlockFunctionDelegate>();

        /// <summary>
        /// Fall speed in units per second. DropBlock adds m_dropGravity × deltaTime each frame, and
        /// it returns to 0 on landing or in OnFinishDrop.
        /// </summary>
        private float				m_dropVelocity			= 0.0f;

        private int					m_stackCount			= 1;

        public float				m_dropGravity			= 15.0f;

        /// <summary>
        /// Quadratic Bezier control points and timer for the jump set up by InitJumpBlock and
        /// advanced by JumpBlock.
        /// </summary>
        private Vector2				jump_p0;
        private Vector2				jump_p1;
        private Vector2				jump_p2;
        private float				jump_time;
        private float				jump_duration;

        /// <summary>
        /// The landing animation and sound play only when both flags are set. That means the block
        /// really translated, not just snapped into place.
        /// </summary>
        private bool				m_isMoved				= false;
        private bool				m_willPlayLandingAnimation = false;

        /// <summary>
        /// Rolling state: the direction holds components in -1..1, accumulated by AddRollingVector.
        /// It moves at m_rollingVelocity units per second while active.
        /// </summary>
        private bool				m_isActiveRollingBlock	= false;
        private CellIndex2			m_rollingDirection		= new CellIndex2(0, 0);
        private float				m_rollingVelocity		= 3.0f;

        /// <summary>
        /// For each shuffling pair, the first value is the target and the _Value field is the
        /// elapsed time. The move waits until the delay elapses, then runs for the move time.
        /// </summary>
        private float				m_shufflingMoveTime		= 0.0f;
        private float				m_shufflingMoveTime_Value = 0.0f;
        private float				m_shufflingDelayTime	= 0.0f;
        private float				m_shufflingDelayTime_Value = 0.0f;

        private Vector2				m_shuffling_p0;
        private Vector2				m_shuffling_p1;
        private Vector2				m_shuffling_p2;

        private Vector3				m_moveBlock_start		= Vector3.zero;
        private Vector3				m_moveBlock_target		= Vector3.zero;
        private float				m_moveBlock_duration	= 0.0f;
        private float				m_moveBlock_time		= 0.0f;

        /// <summary>
        /// Order in which CheckBlockDroppable tries to fall. Straight down is tried first, and the
        /// two diagonals only when straight down is blocked.
        /// </summary>
        private QUAD_8DIRECTION[]	m_droppableDirection	= new QUAD_8DIRECTION[]{
                QUAD_8DIRECTION.DOWN, QUAD_8DIRECTION.DOWN_LEFT, QUAD_8DIRECTION.DOWN_RIGHT
        };

        public bool					m_isTest				= false;
        private CellIndex2			m_groupIndex			= new CellIndex2();

        public string				blockGetSoundName		= string.Empty;

        /// <summary>
        /// Merge flight toward another block: target, elapsed time, and a three-point Bezier curve
        /// set by SetIsMakingSpecialBlock. MoveBlockTo measures progress against
        /// m_makingSpecialBlockDuration.
        /// </summary>
        private Vector3				m_makingSpecialBlockPosition = Vector3.zero;
        private bool				m_isMakingSpecialBlock	= false;
        public  float				m_makingSpecialBlockDuration = 8.0f;
        private float				m_makingSpecialBlockTime = 0.0f;
        private Vector2[]			m_makingSpecialBlockCurve = new Vector2[3];

        /// <summary>
        /// One entry per status type. GetBlockSpecialStatus adds entries the first time a type is
        /// asked for.
        /// </summary>
        private Dictionary<SPECIAL_STATUS_TYPE, BlockSpecialStatus>  m_blockSpecialStatus = new Dictionary<SPECIAL_STATUS_TYPE, BlockSpecialStatus>();

        // draggin block
        private bool				m_draggingBlockEffect	= false;
        // connected block
        private bool				m_connectedBlockEffect  = false;

        // effect processing
        private bool				m_hasBeganDeletingBlockAnimation = false;
        /// <summary>
        /// One-shot override for the next PlayExplosionEffect. It is emptied as soon as it is used,
        /// and Init also clears it.
        /// </summary>
        private string				explosionEffectName		= string.Empty;
        /// <summary>
        /// Effect timings in seconds. Init reloads them from the special-effect table by special
        /// block type, DoMixSpecialBlocksAction overwrites them for the merged block, and a damage
        /// hit with IsChangeDuration can replace three of them.
        /// </summary>
        public  float				waitDeletingDuration	= 0.0f;
        public  float				intervalDeletingDuration= 0.07f;
        public  float				afterDeletingDuration	= 0.15f;
        public  float				afterExplosionDuration	= 0.2f;
        /// <summary>
        /// Extra wait added after the explosion. The coroutines drop it to 0 unless the block
        /// counts toward a clear condition, and it is also cleared at game end and on each
        /// OnTurnStart.
        /// </summary>
        public  float				addAfterExplosionDuration = 0.0f;
        /// <summary>
        /// Set by the deleting, explosion and damage coroutines and returned by DeletingBlock and
        /// ExplosionBlock as their "done" result.
        /// </summary>
        private bool				m_hasCompletedPlayingEffect = false;
        private bool				m_hasBeganExplosionBlockAnimation = false;

        // in-game booster
        private bool				m_isAddedInGameBoosterEffect = false;
        /// <summary>
        /// Stored by AddInGameBoosterEffect and used by DoInGameBoosterEffect. ChangeBlockData and
        /// Init clear it.
        /// </summary>
        private string				m_addedInGameBoosterEffectName = string.Empty;

        // block color customize
        private Color				m_defaultBlockColor		= Color.black;

        #endregion

        #region Properties

        /// <summary>
        /// Never returns null: a missing type is created with a count of 0 and stored. The pickable
        /// and movable checks can therefore add entries just by asking.
        /// </summary>
        public BlockSpecialStatus GetBlockSpecialStatus( SPECIAL_STATUS_TYPE type )
        {
            BlockSpecialStatus status = null;

            if( m_blockSpecialStatus.TryGetValue( type, out status ) )
            {
                status = m_blockSpecialStatus[ type ];
            }
            else
            {
                status = new BlockSpecialStatus( type, 0 );
                m_blockSpecialStatus.Add( type, status );
            }

            return status;
        }

        public BlockAnimationBase BlockAnimation 
        { 
            get { return m_blockAnimation; }
        }

        /// <summary>
        /// Cached on first read. It stays null until a block animation is assigned.
        /// </summary>
        public Transform BlockAnimationTransform 
        { 
            get 
            { 
                if( m_blockAnimationTransform == null && m_blockAnimation != null )
                {
                    m_blockAnimationTransform = m_blockAnimation.SelfTransform;
                }
                return m_blockAnimationTransform; 
            }
        }

        public GameObject BlockAnimationGameObject 
        { 
            get 
            { 
                if( m_blockAnimationGameObject == null && m_blockAnimation != null )
                {
                    m_blockAnimationGameObject = m_blockAnimation.gameObject;
                }
                return m_blockAnimationGameObject; 
            }
        }

        public bool IsDraggingBlock
        {
            get { return m_isDraggingBlock; }
        }

        public void SetIsDraggingBlock( bool isDraggingBlock )
        {
            m_isDraggingBlock = isDraggingBlock;
        }

        public bool IsRotten
        {
            get { return m_isRotten; }
        }

        public bool IsForming
        {
            get { return m_isForming; }
        }

        /// <summary>
        /// BlockType reports BLOCK_NO_COLOR on cells where GameManager disables connection. A block
        /// whose data says normal can therefore read false while it sits on such a cell.
        /// </summary>
        public bool IsNormalBlock 
        { 
            get 
            { 
                return m_blockData.IsNormalBlock && ( BlockType != BLOCK_TYPE.BLOCK_NO_COLOR );
            }
        }

        /// <summary>
        /// A forming block cannot be broken for as long as it forms, whatever its data says.
        /// DamageToBlock lets only forced breaks through.
        /// </summary>
        public bool IsUnbreakable 
        { 
            get { return m_blockData.IsUnbreakable || m_isForming; }
        }

        /// <summary>
        /// Every condition must hold: pickable data, movable right now (which includes the
        /// grab-cell and UNMOVABLE status checks), not rotten or forming, not a multi-cell,
        /// devourer or blank block, and no active UNPICKABLE status.
        /// </summary>
        public bool IsPickable 
        { 
            get 
            { 
                return m_blockData.IsPickable && IsMovable && !IsRotten && !IsForming && !m_blockData.IsMultiBlockOccupy && !m_blockData.IsBlockDevourer && !m_blockData.IsBlank && !GetBlockSpecialStatus( SPECIAL_STATUS_TYPE.UNPICKABLE ).IsActive;
            }
        }

        /// <summary>
        /// False while GameManager holds the block's cell as a grab cell or while forming, even if
        /// the data is movable. Otherwise an active UNMOVABLE status decides.
        /// </summary>
        public bool IsMovable 
        { 
            get 
            {
                if( m_blockData.IsMovable && !XCSingleton<GameManager>.instance.IsGrabBlockCell( CellIndex.Index ) && !IsForming )
                    return !GetBlockSpecialStatus( SPECIAL_STATUS_TYPE.UNMOVABLE ).IsActive;

                return false;
            }
        }

        public bool IsSpecial
        {
            get 
            {
                if( m_specialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_NORMAL )
                    return false;

                return true;
            }
        }

        /// <summary>
        /// True only for respawnable blocks at 0 HP. RestoreHP and DamageToBlock ignore the block
        /// in this state, and DamageToBlock reports it does not die.
        /// </summary>
        public bool IsRespawnTime
        {
            get { return ( m_curHP == 0 && m_blockData.IsRespawnable ); }
        }

        public bool IsTouchActive
        {
            get { return ( m_blockData.IsTouchActive ); }
        }

        public int XPos
        {
            get { return m_xPos; }
        }

        public int YPos
        {
            get { return m_yPos; }
        }

        /// <summary>
        /// Builds a new index from the current fields on every read, so a value read earlier does
        /// not follow later SetBlockIndex calls.
        /// </summary>
        public CellIndex2 CellIndex
        {
            get { return new CellIndex2( m_xPos, m_yPos ); }
        }

        public int XPreview
        {
            get { return m_previewX; }
        }

        public int YPreview
        {
            get { return m_previewY; }
        }

        public CellIndex2 PreviewCellIndex
        {
            get { return new CellIndex2( m_previewX, m_previewY ); }
        }

        public CellIndexGroup CellIndexGroup
        {
            get { return m_cellIndexGroup; }
        }

        public bool IsConnectable
        {
            get 
            {
                if( XCSingleton<GameManager>.instance.IsDisableBlockConnection( CellIndex.Index ) )
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsConnectableInPreview
        {
            get 
            {
                if( XCSingleton<GameManager>.instance.IsDisableBlockConnection( PreviewCellIndex.Index ) )
                {
                    return false;
                }
                
                return true;
            }
        }

        /// <summary>
        /// The connection-disabled check uses the logical cell, so the colour a block reports
        /// depends on where it sits. Matching, line drawing and IsNormalBlock all read this value.
        /// </summary>
        public BLOCK_TYPE BlockType 
        { 
            get 
            { 
                if( XCSingleton<GameManager>.instance.IsDisableBlockConnection( CellIndex.Index ) )
                {
                    return BLOCK_TYPE.BLOCK_NO_COLOR;
                }

                return m_blockType;
            }
        }

        public SPECIAL_BLOCK_TYPE SpecialBlockType
        { 
            get { return m_specialBlockType; }
        }

        public Transform SelfTransform 
        { 
            get 
            { 
                if( null == m_selfTransform )
                {
                    m_selfTransform = this.transform;
                }
                return m_selfTransform; 
            }
        }

        public GameObject SelfGameObject 
        { 
            get 
            { 
                if( null == m_selfGameObject )
                {
                    m_selfGameObject = this.gameObject;
                }
                
                return m_selfGameObject; 
            }
        }

        public int StackCount 
        { 
            get { return m_stackCount; }
        }

        /// <summary>
        /// Special blocks get a fresh tag from GameManager on every hit in DamageToBlock. Normal
        /// blocks keep the first tag they were damaged with.
        /// </summary>
        public int DeletingTag
        { 
            get 
            { 
                if( IsSpecial )
                {
                    return m_specialDeletingTag;
                }
                
                return m_deletingTag;
            }
        }

        public int DeletingOrder
        { 
            get { return m_deletingOrder; }
        }

        public int StartHP
        {
            get { return m_startHP; }
        }

        public int CurHP
        {
            get { return m_curHP; }
        }

        public int Score
        {
            get { return m_score; }
        }

        public void SetScore( int score )
        {
            m_score = score;
        }

        public BlockDataInfo GetBlockDataInfo()
        {
            return m_blockDataInfo;
        }

        public BlockData GetBlockData()
        {
            return m_blockData;
        }

        /// <summary>
        /// The answer comes only from the cell group. A block whose group is null (never placed, or
        /// after Destroy) reports false.
        /// </summary>
        public bool IsNoUpperBlock( bool isCheckInGroup = false )
        {
            if( null == m_cellIndexGroup ) return false;
            return m_cellIndexGroup.IsNoUpperBlock();
        }

        public CellIndex2 GroupIndex
        {
            get { return m_groupIndex; }
        }

        #endregion

        #region Main Function

        private void Awake()
        {
        }

        /// <summary>
        /// Replaces the block's data in place while keeping its cell and HP. It re-rolls the type,
        /// resets the animation, swaps observers, recolours the lines and plays the creation sound
        /// and effect. Unlike Init, it does not reload HP, score or effect timings.
        /// </summary>
        public void ChangeBlockData( BlockData blockData )
        {
            m_textRoot.SetActive( false );
            m_blockData = blockData;
            SetBlockType( blockData.BlockType, blockData.SpecialBlockType );
            // SetBlockIndex needs a cell group; it re-runs the group's index refresh with the new
            // data before the animation is placed at the group's position.
            SetBlockIndex( m_xPos, m_yPos ); // Refresh BlockIndexArray

            m_blockAnimation.Init( this );
            m_blockAnimation.SelfTransform.localPosition = m_cellIndexGroup.GetBlockAnimationPosition();
            if( ( false == blockData.IsMovable ) || ( false == blockData.IsBlockModel2D ) )
            {
                m_blockAnimation.PlayNotMoving();
            }

            // The old behaviour objects are unregistered before the list is cleared. Otherwise
            // they would stay subscribed to game events after this block changed.
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                XCSingleton<ObserverManager>.instance.RemoveGameObserver( m_blockFunctionDelegate[i] );
            }

            m_blockFunctionDelegate.Clear();
            m_blockData.MakeBlockFunctionList( this, m_blockFunctionDelegate );
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                XCSingleton<ObserverManager>.instance.AddGameObserver( m_blockFunctionDelegate[i] );
            }

            // Random-type blocks start with white lines because their real colour is only chosen
            // per block in SetBlockType. ActiveLineRenderer then colours the lines by the rolled
            // type.
            if( true == m_blockData.IsRandomBlockType )
            {
                m_upLineRenderer.SetColors( Color.white, Color.white );
                m_rightLineRenderer.SetColors( Color.white, Color.white );
            }
            else
            {
                m_upLineRenderer.SetColors( blockData.ConnectLineColor, blockData.ConnectLineColor );
                m_rightLineRenderer.SetColors( blockData.ConnectLineColor, blockData.ConnectLineColor );
            }

            // The cell group is thrown away after use and rebuilt at once from the current
            // cell, so DropBlock keeps moving the block.
            m_cellIndexGroup = null;
            SetBlockIndex( m_xPos, m_yPos );

            // Creation sound is skipped when no game phase is available. It goes to the boost
            // channel at game end or for special blocks and to the effect channel otherwise.
            if (XCSingleton<GameManager>.instance.gamePhase != GAME_PHASE.NOT_AVAILABLE)
            {
                if (XCSingleton<GameManager>.instance.IsGameEnd || this.IsSpecial)
                    XCSingleton<SoundManager>.instance.PlaySoundClip(blockData.BlockCreatingSoundName, string.Empty, false, (int)SOUND_TYPE.BOOST_SOUND);
                else
                    XCSingleton<SoundManager>.instance.PlaySoundClip(blockData.BlockCreatingSoundName, string.Empty, false, (int)SOUND_TYPE.EFFECT_SOUND);
            }

            // The pooled creation effect is parented to the block so it follows the block while it
            // moves.
            if( null != m_blockData.CreateBlockEffectPrefab )
            {
                GameObject effectObj = XCSingleton<XCObjectPool>.instance.CreateObject( m_blockData.CreateBlockEffectPrefab.name );
                effectObj.transform.position = SelfTransform.position;
                effectObj.transform.parent = SelfTransform;
            }

            // Any merge flight in progress is cancelled, so DropBlock stops returning early.
            m_isMakingSpecialBlock = false;
            ClearInGameBoosterEffect();
        }

        /// <summary>
        /// 머지 중...
        /// </summary>
        public void SetIsMakingSpecialBlock( bool isMakingSpecialBlock, Vector3 target, float duration )
        {
            // Curve from the current position to the target. The middle point lies one unit past
            // the start, on the side away from the target, so the block first pulls back and then
            // swings in. Example: start (0,0), target (3,0) gives control point (-1,0).
            m_isMakingSpecialBlock = isMakingSpecialBlock;
            m_makingSpecialBlockPosition = target;
            m_makingSpecialBlockTime = 0.0f;
            m_makingSpecialBlockCurve[0] = SelfTransform.position;
            m_makingSpecialBlockCurve[1] = SelfTransform.position + ( SelfTransform.position - target ).normalized;
            m_makingSpecialBlockCurve[2] = target;
        }

        /// <summary>
        /// Shows the text root as well as setting the text, so no separate ShowBlockText call is
        /// needed.
        /// </summary>
        public void SetBlockText( string text )
        {
            m_textRoot.SetActive( true );

            m_textMesh.text = text;
        }

        public void ShowBlockText()
        {
            m_textRoot.SetActive( true );
        }
        
        public void HideBlockText()
        {
            m_textRoot.SetActive( false );
        }

        /// <summary>
        /// Full setup when a block is placed. It sets HP, score and timings, resets per-turn flags,
        /// places the block on its cell, builds and registers behaviour objects, prepares lines,
        /// plays the creation sound and effect, and handles random colour. It must run before any
        /// other use of the block.
        /// </summary>
        public void Init( BlockData blockData, int x, int y, BlockDataInfo blockDataInfo )
        {
            m_blockExplosionSound = false;
            m_textRoot.SetActive( false );

            m_blockDataInfo = blockDataInfo;
            // HP source, checked in this order: switch blocks take HP from their data, blocks with
            // no layout info get 1 HP, and all others take HP and rotten state from the layout
            // info. Example: a non-switch block with info HP 3 starts at 3/3.
            if( blockData.IsSwitchBlock )
            {
                m_curHP = blockData.HP;
                m_startHP = blockData.HP;
            }
            else if( null == m_blockDataInfo )
            {
                m_curHP = 1;
                m_startHP = 1;
                m_isRotten = false;
            }
            else 
            {
                m_curHP = m_blockDataInfo.HP;
                m_startHP = m_blockDataInfo.HP;
                m_isRotten = m_blockDataInfo.IsRotten;
            }

            m_score = blockData.Score;

            // Effect timings come from the special-effect table row named after the special block
            // type. A call here undoes earlier changes from a merge, a damage override or a
            // booster.
            Google2u.SpecialBlockEffectDataRow effectData = Google2u.SpecialBlockEffectData.Instance.GetRow( blockData.SpecialBlockType.ToString() );
            this.waitDeletingDuration		= effectData._WaitDeletingDuration;
            this.intervalDeletingDuration	= effectData._IntervalDeletingDuration;
            this.afterDeletingDuration		= effectData._AfterDeletingDuration;
            this.afterExplosionDuration		= effectData._AfterExplosionDuration;

            BlockAnimationTransform.localPosition = Vector3.zero;

            // m_blockData must be set before SetBlockType, which reads IsRandomBlockType and the
            // random colour table from it.
            m_blockData = blockData;
            SetBlockType( blockData.BlockType, blockData.SpecialBlockType );

            ResetBlockController();

            m_blockAnimation.SelfGameObject.SetActive( true );
            // SetBlockIndex creates the cell group when there is none. GetBlockAnimationPosition
            // two lines later depends on that group existing.
            SetBlockIndex( x, y );
            m_blockAnimation.Init( this );
            m_blockAnimation.SelfTransform.localPosition = m_cellIndexGroup.GetBlockAnimationPosition();

            if( ( false == blockData.IsMovable ) || ( false == blockData.IsBlockModel2D ) )
            {
                m_blockAnimation.PlayNotMoving();
            }

            m_hasBeganDeletingBlockAnimation = false;
            m_hasBeganExplosionBlockAnimation = false;
            
            // The list is rebuilt from the data and each non-null entry is registered with
            // ObserverManager.
            m_blockFunctionDelegate.Clear();
            m_blockData.MakeBlockFunctionList( this, m_blockFunctionDelegate );
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                XCSingleton<ObserverManager>.instance.AddGameObserver( m_blockFunctionDelegate[i] );
            }

            if( true == m_blockData.IsRandomBlockType )
            {
                m_upLineRenderer.SetColors( Color.white, Color.white );
                m_rightLineRenderer.SetColors( Color.white, Color.white );
            }
            else
            {
                m_upLineRenderer.SetColors( blockData.ConnectLineColor, blockData.ConnectLineColor );
                m_rightLineRenderer.SetColors( blockData.ConnectLineColor, blockData.ConnectLineColor );
            }

            // Lines stay hidden until ActiveLineRenderer decides which neighbours to connect.
            DeactiveLineRenderer();

            if (XCSingleton<GameManager>.instance.gamePhase != GAME_PHASE.NOT_AVAILABLE)
            {
                if (XCSingleton<GameManager>.instance.IsGameEnd || this.IsSpecial)
                    XCSingleton<SoundManager>.instance.PlaySoundClip(blockData.BlockCreatingSoundName, string.Empty, false, (int)SOUND_TYPE.BOOST_SOUND);
                else
                    XCSingleton<SoundManager>.instance.PlaySoundClip(blockData.BlockCreatingSoundName, string.Empty, false, (int)SOUND_TYPE.EFFECT_SOUND);
            }

            if( null != m_blockData.CreateBlockEffectPrefab )
            {
                GameObject effectObj = XCSingleton<XCObjectPool>.instance.CreateObject( m_blockData.CreateBlockEffectPrefab.name );
                effectObj.transform.position = SelfTransform.position;
                effectObj.transform.parent = SelfTransform;
            }

            m_isMakingSpecialBlock = false;
            blockGetSoundName = blockData.BlockGetSoundName;
            explosionEffectName = string.Empty;
            ClearInGameBoosterEffect();

            // Random-type blocks are tinted here. ChangeBlockColor multiplies white by the default
            // colour that SetBlockType chose, so the block shows its rolled colour.
            if( true == m_blockData.IsRandomBlockType )
            {
                ChangeBlockColor( Color.white );
            }
        }

        /// <summary>
        /// Compares only x and y with the preview cell's middle-layer position. The block counts as
        /// in place when it is within 0.03 units (squared distance below 0.0009).
        /// </summary>
        public bool IsAvailablePositionInPreview()
        {
            Vector3 position = XCSingleton<GameManager>.instance.GetBlockPosition( m_previewX, m_previewY, BLOCK_LAYER.MIDDLE ) - SelfTransform.position;
            position.z = 0.0f;

            if( position.sqrMagnitude < BlockController.s_minimumMoveDistanceSqr )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws connection lines to the up and right neighbours in the preview grid. Normal blocks
        /// get a LineRenderer when the neighbour has the same BlockType and is close enough. Two
        /// special blocks get the special sprite instead, with no distance check. Only up and right
        /// are drawn, so each pair of neighbours is handled once, by the lower or left block.
        /// </summary>
        public void ActiveLineRenderer()
        {
            if( 0.0f == s_lineCellMarginMax )
            {
                s_lineCellMarginMax = 1.414f * XCSingleton<GameManager>.instance.CellDistance;
            }

            if( true == m_blockData.IsRandomBlockType )
            {
                Color nextColor = Color.white;
                // Line colour is looked up by the rolled block type. A type beyond the colour
                // table keeps white.
                if( ( int )this.BlockType < m_blockData.RandomBlockTypeColor.Length )
                {
                    nextColor = m_blockData.RandomBlockTypeColor[ ( int )this.BlockType ];
                }

                m_rightLineRenderer.SetColors( nextColor, nextColor );
                m_upLineRenderer.SetColors( nextColor, nextColor );
            }

            // All four connectors are switched off first. Lines from an earlier frame then
            // disappear when a neighbour no longer matches.
            m_upLineRenderer.enabled = false;
            m_rightLineRenderer.enabled = false;
            m_upLineSpecial.enabled = false;
            m_rightLineSpecial.enabled = false;

            // Colourless normal blocks never connect. Blocks whose animation scale is not yet set
            // draw nothing either.
            if( BlockType == BLOCK_TYPE.BLOCK_NO_COLOR && !IsSpecial ) return;
            if( false == m_blockAnimation.IsScaleInited ) return;
            
            // upper
            CellIndex2 nextIndex = PreviewCellIndex + XCSingleton<GameManager>.instance.GetNearCellArray( PreviewCellIndex )[0];
            BlockController nextBlock = XCSingleton<GameManager>.instance.GetBlockInPreviewByXY( nextIndex.x, nextIndex.y );
            if( null != nextBlock && false == IsSpecial && nextBlock.BlockType == this.BlockType && nextBlock.BlockAnimation.IsScaleInited )
            {
                // Distance is measured between block transforms, but the line ends at the
                // animation transforms, which can be offset inside the block.
                Vector3 diff = nextBlock.SelfTransform.position - m_selfTransform.position;
                float distance = diff.magnitude;
                if( distance < s_lineCellMarginMax )
                {
                    m_upLineRenderer.enabled = true;
                    // Adding -z + 0.01 to a point puts its depth at 0.01 whatever the block's
                    // layer. Example: animation z = -2 gives an offset of 2.01 and a final z of
                    // 0.01.
                    float zPos = -BlockAnimationTransform.position.z;
                    m_upLineRenderer.SetPosition( 0, BlockAnimationTransform.position + new Vector3( 0.0f, 0.0f, zPos + 0.01f ) );
                    zPos = -nextBlock.BlockAnimationTransform.position.z;
                    m_upLineRenderer.SetPosition( 1, nextBlock.BlockAnimationTransform.position + new Vector3( 0.0f, 0.0f, zPos + 0.01f ) );

                    // Width falls off with gap size. With CellDistance 1 and s_lineCellMarginMax
                    // 1.414: a gap of 1 gives rate 1 and width 0.5, a gap of 1.207 gives rate 0.5
                    // and width 0.35. A gap below one cell gives rate above 1, which the clamp
                    // holds at 0.5.
                    float rate = 1.0f - ( distance - XCSingleton<GameManager>.instance.CellDistance ) / ( s_lineCellMarginMax - XCSingleton<GameManager>.instance.CellDistance );
                    
                    float lineWidth = s_lineWidthMin + ( s_lineWidthMax - s_lineWidthMin ) * rate;
                    lineWidth = Mathf.Clamp( lineWidth, s_lineWidthMin, s_lineWidthMax );
                    m_upLineRenderer.SetWidth( lineWidth, lineWidth );
                }
            }
            else if( nextBlock != null && nextBlock.IsSpecial && IsSpecial )
            {
                m_upLineSpecial.enabled = true;

            }
            
            // right
            nextIndex = PreviewCellIndex + XCSingleton<GameManager>.instance.GetNearCellArray( PreviewCellIndex )[3];
            // Same test as the upper neighbour, using near-cell entry 3.
            nextBlock = XCSingleton<GameManager>.instance.GetBlockInPreviewByXY( nextIndex.x, nextIndex.y );
            if( null != nextBlock && false == IsSpecial && nextBlock.BlockType == BlockType && nextBlock.BlockAnimation.IsScaleInited )
            {
                Vector3 diff = nextBlock.SelfTransform.position - m_selfTransform.position;
                float distance = diff.magnitude;
                if( distance < s_lineCellMarginMax )
                {
                    m_rightLineRenderer.enabled = true;
                    float zPos = -BlockAnimationTransform.position.z;
                    m_rightLineRenderer.SetPosition( 0, BlockAnimationTransform.position + new Vector3( 0.0f, 0.0f, zPos + 0.01f ) );
                    zPos = -nextBlock.BlockAnimationTransform.position.z;
                    m_rightLineRenderer.SetPosition( 1, nextBlock.BlockAnimationTransform.position + new Vector3( 0.0f, 0.0f, zPos + 0.01f ) );
                    
                    float rate = 1.0f - ( distance - XCSingleton<GameManager>.instance.CellDistance ) / ( s_lineCellMarginMax - XCSingleton<GameManager>.instance.CellDistance );
                    
                    float lineWidth = s_lineWidthMin + ( s_lineWidthMax - s_lineWidthMin ) * rate;
                    lineWidth = Mathf.Clamp( lineWidth, s_lineWidthMin, s_lineWidthMax );
                    m_rightLineRenderer.SetWidth( lineWidth, lineWidth );
                }
            }
            else if( nextBlock != null && nextBlock.IsSpecial && IsSpecial )
            {
                m_rightLineSpecial.enabled = true;
                
            }
        }

        public void DeactiveLineRenderer()
        {
            m_upLineRenderer.enabled = false;
            m_rightLineRenderer.enabled = false;
            m_upLineSpecial.enabled = false;
            m_rightLineSpecial.enabled = false;
        }

        /// <summary>
        /// Marks the block so its break effect switches to the drag variant. The mark stays until
        /// UncheckDraggingExplosionEffect or ResetBlockController.
        /// </summary>
        public void CheckDraggingExplosionEffect()
        {
            m_isOnCheckedDraggingExplosionEffect = true;
        }

        public void UncheckDraggingExplosionEffect()
        {
            m_isOnCheckedDraggingExplosionEffect = false;
        }

        /// <summary>
        /// Swaps to the default data for the given type through ChangeBlockData, so the cell and HP
        /// are kept.
        /// </summary>
        public void ChangeDefaultBlockColor( BLOCK_TYPE blockType )
        {
            ChangeBlockData( XCSingleton<ResourceManager>.instance.GetDefaultBlockData( blockType ) );
        }

        /// <summary>
        /// Clears the remove, exit, deleting-tag and drag-effect flags. It leaves HP, rotten,
        /// forming and the effect flags that ClearFlagsWhenTurnEnd resets untouched.
        /// </summary>
        public void ResetBlockController()
        {
            ClearCheckedToRemoveFlag();
            ClearDecideToRemoveFlag();
            ClearCheckedToExit();
            ClearDeletingFlags();
            m_isOnCheckedDraggingExplosionEffect = false;
        }

        public void PlayIdleAnim()
        {
            m_blockAnimation.PlayIdle();
        }

        /// <summary>
        /// Random-type blocks ignore the type argument. They take the type of a random default
        /// block and store the colour from RandomBlockTypeColor at that type's index as the default
        /// tint. The special type is always copied from the argument.
        /// </summary>
        private void SetBlockType( BLOCK_TYPE type, SPECIAL_BLOCK_TYPE specialType )
        {
            if( true == m_blockData.IsRandomBlockType )
            {
                m_blockType = XCSingleton<ResourceManager>.instance.GetRandomDefaultBlockData().BlockType;
                SetDefaultBlockColor( m_blockData.RandomBlockTypeColor[ ( int )m_blockType ] );
            }
            else
            {
                m_blockType = type;
            }

            m_specialBlockType = specialType;
        }

        public bool IsCheckedToExit 
        { 
            get { return m_checkedToExit; }
        }

        /// <summary>
        /// Counts the whole start HP as damage and reports it to observers. Unless the data says to
        /// ignore, the block also sets m_ignoreGetBlockWhenExit and fires destroy and exit events
        /// here. DamageToBlock and CreateGameConditionGUIEffect then do not count it a second time.
        /// </summary>
        public void CheckBlockToExit()
        {
            m_checkedToExit = true;
            m_dmgCount = m_startHP;
            XCSingleton<ObserverManager>.instance.OnDamageToBlock( this, new DamageToBlockInfo( m_blockData, CellIndex, m_dmgCount, false, QUAD_8DIRECTION.CENTER, 0, 0 ) );

            if( false == m_blockData.IgnoreGetBlockWhenExit )
            {
                m_ignoreGetBlockWhenExit = true;
                XCSingleton<ObserverManager>.instance.OnDestroyBlock( this );
                XCSingleton<ObserverManager>.instance.OnExitBlock( this );
            }
        }

        public void ClearCheckedToExit()
        {
            m_checkedToExit = false;
        }

        public bool IsDecidedToRemove 
        { 
            get { return m_decidedToRemove; }
        }

        public void SetIsDecidedToRemove( bool val )
        {
            m_decidedToRemove = val;
        }

        public void CheckBlockToRemove()
        {
            m_checkedToRemove = true;
        }

        /// <summary>
        /// HP is capped at StartHP. Example: 1 of 3 HP plus 5 gives 3. Nothing happens while
        /// waiting to respawn.
        /// </summary>
        public void RestoreHP( int addHP )
        {
            if( IsRespawnTime ) return;

            m_curHP += addHP;
            if( m_curHP > StartHP ) m_curHP = StartHP;
            m_blockAnimation.PlayRestoreHP();
        }

        /// <summary>
        /// Builds a hit equal to the current HP and without hitting-block data, so DamageToBlock
        /// never picks the fish effect for it. The result is DamageToBlock's.
        /// </summary>
        public bool DamageToBlockToDie()
        {
            DamageToBlockInfo dmgToBlockInfo = new DamageToBlockInfo( null, CellIndex, m_curHP, false, QUAD_8DIRECTION.CENTER, 0, 0, true );
            return DamageToBlock( dmgToBlockInfo, false, false );
        }

        public int DamageCount
        {
            get { return m_dmgCount; }
        }

        /// <summary>
        /// Returns false without changes for blocks that cannot be broken (unless forced), blocks
        /// already decided this turn, and blocks waiting to respawn. Otherwise it lowers HP,
        /// handles death and respawn, affects the upper-layer block, triggers switch connections,
        /// records the deleting tag, marks the block decided and notifies observers. It then adds
        /// fever gauge and runs special actions.
        /// </summary>
        public bool DamageToBlock( DamageToBlockInfo damageToBlockInfo, bool ignoreGroupBlock = false, bool changeImmediately = false )
        {
            if( IsUnbreakable && !damageToBlockInfo.IsForcedToBreak ) return false;
            if( m_decidedToRemove ) return false;
            if( IsRespawnTime ) return false;

            if( m_blockData.IsSwitchBomb )
            {
                // 느슨히 폭탄은 1씩 깍는다
                damageToBlockInfo.Damage = 1;
            }

            // Damage is clamped to the HP left. Example: 3 HP hit for 5 is recorded as 3 damage
            // and leaves 0.
            damageToBlockInfo.Damage = Mathf.Min( damageToBlockInfo.Damage, m_curHP );
            if( damageToBlockInfo.IsForcedToBreak )
            {
                m_dmgCount = m_curHP;
                m_curHP = 0;
            }
            else
            {
                m_curHP -= damageToBlockInfo.Damage;
                m_dmgCount = damageToBlockInfo.Damage;
            }

            // The hit can replace three effect timings. The interval timing is left as it was.
            if( damageToBlockInfo.IsChangeDuration )
            {
                this.waitDeletingDuration			= damageToBlockInfo.WaitDeletingDuration_To;
                this.afterDeletingDuration			= damageToBlockInfo.AfterDeletingDuration_To;
                this.afterExplosionDuration			= damageToBlockInfo.AfterExplosionDuration_To;
            }

            // A respawnable block with RespawnTurn 0 refills straight away, so the checks below
            // see HP above 0 and no destroy event is sent. Other blocks stay at 0 HP.
            if( m_curHP <= 0 )
            {
                if( m_blockData.IsRespawnable && 0 == m_blockData.RespawnTurn )
                {
                    this.RespawnBlock();
                }
                else
                {
                    m_curHP = 0;
                }
                
                // Blocks flagged to take their upper-layer block with them remove it with the
                // delayed explosion animation when they die. They make it play its damage effect
                // when they only lose HP.
                if( m_blockData.CanDestroyUpperBlockWhenDestroyed == true )
                {
                    BlockController block = XCSingleton<GameManager>.instance.GetBlockByXY( XPos, YPos, BLOCK_LAYER.UPPER );
                    if( null != block )
                    {
                        block.RemoveBlockWithExplosionAnimation( true );
                    }
                }
            }
            else
            {
                if( m_blockData.CanDestroyUpperBlockWhenDestroyed )
                {
                    BlockController block = XCSingleton<GameManager>.instance.GetBlockByXY( XPos, YPos, BLOCK_LAYER.UPPER );
                    if( null != block ) block.PlayDamageBlock();
                }
                
                if( true == changeImmediately )
                {
                    m_blockAnimation.PlayDamage();
                }
            }

            // Switch blocks fire their connected block's action whenever HP differs from the data
            // HP. After the first hit, that means every hit.
            if( m_blockData.IsSwitchBlock && m_blockData.HP != m_curHP && m_blockDataInfo != null )
            {
                BlockController block = XCSingleton<GameManager>.instance.GetBlockByXY( m_blockDataInfo.Connection.x, m_blockDataInfo.Connection.y, m_blockDataInfo.ConnectionLayer );
                if( null != block )
                {
                    block.DoConnectionAction();
                }
            }

            // Example: tag 0, hit with tag 7 order 2 gives tag 7 and order 2. A later tag 7 order
            // 5 raises the order to 5, and a tag 9 order 8 is ignored until ClearDeletingFlags.
            if( 0 == m_deletingTag ) m_deletingTag = damageToBlockInfo.DeletingTag;
            if( m_deletingTag == damageToBlockInfo.DeletingTag && m_deletingOrder < damageToBlockInfo.DeletingOrder ) m_deletingOrder = damageToBlockInfo.DeletingOrder;
            // Each hit on a special block gets its own tag from GameManager, which also registers
            // it.
            if( IsSpecial )
            {
                m_specialDeletingTag = XCSingleton<GameManager>.instance.GetNewDeletingTag();
                XCSingleton<GameManager>.instance.AddDeletingTag( m_specialDeletingTag );
            }

            // Set even when HP remains, so any further hit this turn is refused until
            // ClearFlagsWhenTurnEnd or ClearDecideToRemoveFlag.
            m_decidedToRemove = true;

            XCSingleton<ObserverManager>.instance.OnDamageToBlock( this, damageToBlockInfo );
            if( this.CurHP <= 0 && !IsRespawnTime )
            {
                if( m_ignoreGetBlockWhenExit == false )
                {
                    XCSingleton<ObserverManager>.instance.OnDestroyBlock( this );
                }
                
                // The fish explosion effect is used only when the hitting block's special type is
                // BLOCK_NORMAL. It is consumed once by PlayExplosionEffect.
                if( null != damageToBlockInfo.BlockData && damageToBlockInfo.BlockData.SpecialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_NORMAL )
                {
                    // Stored here and consumed by the next PlayExplosionEffect.
                    explosionEffectName = "eff_fish_explosion";
                }
            }

            XCSingleton<GameManager>.instance.AddFeverGauge( ADD_FEVER_GAUGE_TYPE.BLOCK_DAMAGED, m_blockData.FeverGaugeWhenDamaged );

            DoSpecialBlockAction( damageToBlockInfo.IsBomb, damageToBlockInfo.BombDirection );

            return true;
        }

        public bool IsCheckedBlock()
        {
            return m_checkedToRemove;
        }

        /// <summary>
        /// True only for blocks hit this turn that are at 0 HP. A hit that respawned the block
        /// leaves full HP, so the result is false.
        /// </summary>
        public bool WillBlockRemove()
        {
            return ( m_decidedToRemove && this.CurHP <= 0 );
        }

        public bool IsDamagedBlock()
        {
            return m_decidedToRemove;
        }

        /// <summary>
        /// Per-turn reset: the decided and deleting flags, both animation-start flags, completion,
        /// and damage count. The checked-to-remove and exit flags are left as they are.
        /// </summary>
        public void ClearFlagsWhenTurnEnd()
        {
            ClearDecideToRemoveFlag();
            ClearDeletingFlags();
            m_hasBeganDeletingBlockAnimation = false;
            m_hasBeganExplosionBlockAnimation = false;
            m_hasCompletedPlayingEffect = false;
            m_dmgCount = 0;
        }

        public void ClearCheckedToRemoveFlag()
        {
            m_checkedToRemove = false;
        }

        public void ClearDecideToRemoveFlag()
        {
            m_decidedToRemove = false;
        }

        public void ClearDeletingFlags()
        {
            m_deletingTag = 0;
            m_deletingOrder = 0;
        }

        /// <summary>
        /// Respawnable blocks stay on the board unless ignoreRespawnable is set. Otherwise the
        /// block leaves its cell in GameManager and goes through Destroy.
        /// </summary>
        public void RemoveBlock( bool ignoreRespawnable = false )
        {
            if( m_blockData.IsRespawnable && !ignoreRespawnable ) return;
            XCSingleton<GameManager>.instance.RemoveFromCell( this );
            Destroy();
        }

        /// <summary>
        /// The effect is spawned before removal because Destroy hands the block to the pool.
        /// </summary>
        public void RemoveBlockWithExplosion( bool ignoreRespawnable = false )
        {
            PlayExplosionEffect();
            this.RemoveBlock( ignoreRespawnable );
        }

        public void RemoveBlockWithExplosionAnimation( bool ignoreRespawnable )
        {
            StartCoroutine( OnRemoveBlockWithExplosionAnimation( ignoreRespawnable ) );
        }

        /// <summary>
        /// Plays the special explosion animation for one second, then stops it and removes the
        /// block with its effect.
        /// </summary>
        private IEnumerator OnRemoveBlockWithExplosionAnimation( bool ignoreRespawnble )
        {
            m_blockAnimation.PlaySpecialExplosion();
            yield return new WaitForSeconds( 1.0f );
            m_blockAnimation.StopSpecialExplosion();
            RemoveBlockWithExplosion( ignoreRespawnble );
        }

        /// <summary>
        /// Non-respawnable blocks are unaffected. Otherwise HP is refilled to the start value.
        /// </summary>
        public void RespawnBlock()
        {
            if( false == m_blockData.IsRespawnable ) return;
            m_curHP = m_startHP;
            m_blockAnimation.PlayRestoreHP();
        }

        /// <summary>
        /// Silences the explosion sound for the rest of this block's life, until Init resets the
        /// flag. DoMixSpecialBlocksAction uses it so the merge plays one combined sound.
        /// </summary>
        public void ActiveBlockExplosionSound()
        {
            m_blockExplosionSound = true;
        }
        
        /// <summary>
        /// Spawns the break effect at the animation position and returns it, or returns null when
        /// nothing should show. hpState -1 means the current HP; the value selects a per-HP damage
        /// effect from the block data.
        /// </summary>
        public GameObject PlayExplosionEffect( int hpState = -1 )
        {
            int nextHP = ( hpState == -1 ) ? m_curHP : hpState;

            if( false == m_blockExplosionSound )
            {
                if (XCSingleton<GameManager>.instance.IsGameEnd || this.IsSpecial)
                    XCSingleton<SoundManager>.instance.PlaySoundClip(m_blockData.BlockExplosionSoundName, string.Empty, false, (int)SOUND_TYPE.BOOST_SOUND);
                else
                    XCSingleton<SoundManager>.instance.PlaySoundClip(m_blockData.BlockExplosionSoundName, string.Empty, false, (int)SOUND_TYPE.EFFECT_SOUND);
                m_blockExplosionSound = false;
            }

            // break_block 은 파괴 효과.
            string effectName = "eff_break_block";
            // In normal time the block data's per-HP effect wins. Without one, special blocks show
            // nothing and normal ones use the plain or drag break effect. During fever play a
            // fever effect is used. Any other phase keeps the plain break effect.
            if( XCSingleton<GameManager>.instance.feverPhase == FEVER_PHASE.FEVER_WAIT ) // 일반 시간일 때만
            {
                GameObject singleBlockEffect = m_blockData.GetDamageEffectPref( nextHP );
                if ( null == singleBlockEffect )
                {
                    if( this.IsSpecial ) return null;
                    if( this.m_isOnCheckedDraggingExplosionEffect )
                    {
                        effectName = "eff_break_block2";
                    }
                }
                else
                {
                    effectName = singleBlockEffect.name;
                }
            }
            else if( XCSingleton<GameManager>.instance.feverPhase == FEVER_PHASE.FEVER_PLAYING )
            {
                effectName = "eff_break_block_hugtime";
            }

            // A pending one-shot effect from DamageToBlock replaces whatever was chosen, except
            // when the special-block case above has already returned null.
            if( false == string.IsNullOrEmpty( explosionEffectName ) )
            {
                effectName = explosionEffectName;
                explosionEffectName = string.Empty;
            }

            GameObject effectObj = XCSingleton<XCObjectPool>.instance.CreateObject( effectName );
            effectObj.transform.position = BlockAnimationTransform.position;
            return effectObj;
        }

        /// <summary>
        /// Unsubscribes every behaviour object but keeps the list. Later calls forwarded through
        /// the list still reach them.
        /// </summary>
        public void RemoveAllGameObserver()
        {
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                XCSingleton<ObserverManager>.instance.RemoveGameObserver( m_blockFunctionDelegate[i] );
            }

            return;
        }

        /// <summary>
        /// Tears the block down: clears animations, lets each behaviour object clean up and
        /// unsubscribe, empties the list, drops the cell group, stops iTween tweens on the block
        /// and hands it to the pool. IsNormalBlock is read here, so m_blockData must still be set.
        /// </summary>
        public void Destroy()
        {
            m_blockAnimation.ClearAllAnimation();
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                m_blockFunctionDelegate[i].OnDestroy();
                XCSingleton<ObserverManager>.instance.RemoveGameObserver( m_blockFunctionDelegate[i] );
            }
            
            m_blockFunctionDelegate.Clear();
            m_cellIndexGroup = null;

            iTween.Stop( this.SelfGameObject );

            m_willPlayLandingAnimation = false;
            XCSingleton<XCObjectPool>.instance.Destroy( SelfGameObject, IsNormalBlock );
        }

        public void OnFinishDrop()
        {
            m_dropVelocity = 0.0f;
            m_willPlayLandingAnimation = false;
        }

        /// <summary>
        /// True once either the deleting or the explosion sequence has started this turn. DropBlock
        /// uses it to stop a hit block from falling further.
        /// </summary>
        public bool IsDamaged
        {
            get 
            {
                if( m_hasBeganDeletingBlockAnimation || m_hasBeganExplosionBlockAnimation )
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Every behaviour object is polled each frame, with no early stop, so all of them advance.
        /// The result is true only when none reports false, and an empty list gives true.
        /// </summary>
        public bool AfterDropMoving()
        {
            bool result = true;
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                if( m_blockFunctionDelegate[i].OnUpdateAfterDropMoving() == false )
                {
                    result = false;
                }
            }

            return result;
        }

        // 점프하는 블럭 처리
        public void InitJumpBlock( CellIndex2 from, CellIndex2 to, float duration )
        {
            // The jump apex is halfway across in x and five block heights above the start.
            // Example: start y 0 and BlockSize.y 1 put the control point at y 5.
            jump_p0 = XCSingleton<GameManager>.instance.GetBlockPosition( from.x , from.y, BLOCK_LAYER.MIDDLE );
            jump_p2 = XCSingleton<GameManager>.instance.GetBlockPosition( to.x, to.y, BLOCK_LAYER.MIDDLE );
            jump_p1 = new Vector2( ( jump_p0.x + jump_p2.x ) / 2.0f, jump_p0.y + XCSingleton<GameManager>.instance.BlockSize.y * 5.0f );
            jump_time = 0;
            jump_duration = duration;

            XCSingleton<SoundManager>.instance.PlaySoundClip( m_blockData.BlockMovingSoundName, string.Empty, false, ( int )SOUND_TYPE.BOOST_SOUND );
        }

        /// <summary>
        /// Advances the jump along the Bezier curve, with progress clamped to 1, at the fixed
        /// take-block depth. It returns true on the first call after the time has passed the
        /// duration, so the block rests at the end point for one extra frame.
        /// </summary>
        public bool JumpBlock()
        {
            if( jump_time > jump_duration ) return true;

            jump_time += Time.deltaTime;

            Vector3 vec3 = XCUtil.BezierCurve( jump_p0, jump_p1, jump_p2, Mathf.Min( jump_time / jump_duration, 1.0f ) );
            vec3.z = GameManager.TakeBlockLayerOrder;
            SelfTransform.position = vec3;

            return false;
        }

        /// <summary>
        /// Moves the block toward its logical cell, speeding up by gravity each frame. Example:
        /// gravity 15 and deltaTime 0.02 give speeds 0.3, 0.6, 0.9 and steps of 0.006, 0.012, 0.018
        /// units. It returns true when the block has landed or when it cannot move (merging, no
        /// cell group).
        /// </summary>
        public bool DropBlock()
        {
            if( m_isMakingSpecialBlock ) return true;
            if( null == m_cellIndexGroup ) return true;
            if( m_isActiveRollingBlock ) return RollingBlock();

            Vector3 destPosition = XCSingleton<GameManager>.instance.GetBlockPosition( m_xPos, m_yPos, m_blockData.BlockLayer );
            
            Vector3 diff = destPosition - m_selfTransform.position;
            m_dropVelocity += m_dropGravity * Time.deltaTime;

            float distance = diff.magnitude;
            // Arrival happens when this frame's step would reach or pass the target. The block
            // then snaps exactly onto the cell.
            if( distance <= ( m_dropVelocity * Time.deltaTime ) )
            {
                m_selfTransform.position = destPosition;

                if( true == IsDamaged ) return true;

                CellIndex2 bottomIndex = new CellIndex2();
                // If a lower cell is free, the block moves its logical index there and keeps
                // falling at the speed it already has, so falls through several cells accelerate
                // smoothly.
                if( m_cellIndexGroup.CheckBlockDroppable( ref bottomIndex ) )
                {
                    m_willPlayLandingAnimation = true;
                    SetBlockIndex( bottomIndex.x, bottomIndex.y );
                    return false;
                }

                m_dropVelocity = 0.0f;
                m_blockAnimation.StopDropping();

                // The landing animation and sound play only after real movement. The data's moving
                // sound is used if set, otherwise "block_fall_1".
                if( true == m_willPlayLandingAnimation && true == m_isMoved )
                {
                    m_isMoved = false;
                    m_blockAnimation.PlayLanding();

                    if( true == string.IsNullOrEmpty( m_blockData.BlockMovingSoundName ) )
                    {
                        string soundName = "block_fall_1";
                        XCSingleton<SoundManager>.instance.PlaySoundClip( soundName, string.Empty, false, ( int )SOUND_TYPE.EFFECT_SOUND );
                    }
                    else
                    {
                        XCSingleton<SoundManager>.instance.PlaySoundClip( m_blockData.BlockMovingSoundName, string.Empty, false, ( int )SOUND_TYPE.EFFECT_SOUND );
                    }
                }

                return true;
            }

            m_willPlayLandingAnimation = true;

            diff.Normalize();
            m_selfTransform.Translate( diff.x * m_dropVelocity * Time.deltaTime, diff.y * m_dropVelocity * Time.deltaTime, 0 );
            m_isMoved = true;

            m_blockAnimation.PlayDropping();
            return false;
        }

        public void PlayingDropBlock()
        {
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                m_blockFunctionDelegate[i].PlayingDropBlock();
            }
        }

        public CellIndex2 RollingDirection
        {
            get { return m_rollingDirection; }
        }

        /// <summary>
        /// Data without rolling move ignores this call. Each component is clamped to -1, 0 or 1.
        /// Example: (1,0) plus (1,1) gives (2,1), stored as (1,1). Opposite pushes cancel to (0,0),
        /// and RollingBlock then returns at once.
        /// </summary>
        public void AddRollingVector( CellIndex2 direction )
        {
            if( m_blockData.IsRollingMove == false ) return;

            m_isActiveRollingBlock = true;
            m_rollingDirection += direction;

            if( m_rollingDirection.x > 0 ) m_rollingDirection.x = 1;
            else if( m_rollingDirection.x < 0 ) m_rollingDirection.x = -1;

            if( m_rollingDirection.y > 0 ) m_rollingDirection.y = 1;
            else if( m_rollingDirection.y < 0 ) m_rollingDirection.y = -1;
        }

        /// <summary>
        /// Moves at a constant rolling speed to the cell centre, then tries to swap one step
        /// further in the rolling direction. Each successful swap returns false so rolling goes on
        /// from the new cell. When no swap is possible, it lands and clears the rolling state.
        /// </summary>
        private bool RollingBlock()
        {
            if( m_rollingDirection == new CellIndex2( 0, 0 ) ) return true; // check

            Vector3 destPosition = XCSingleton<GameManager>.instance.GetBlockPosition( m_xPos, m_yPos, m_blockData.BlockLayer );
            
            Vector3 diff = destPosition - m_selfTransform.position;

            float distance = diff.magnitude;
            if( distance <= ( m_rollingVelocity * Time.deltaTime ) )
            {
                m_selfTransform.position = destPosition;
                CellIndex2 rollingDestIndex = CellIndex + m_rollingDirection;

                if( true == m_cellIndexGroup.CheckBlockSwapable( rollingDestIndex ) )
                {
                    m_willPlayLandingAnimation = true;
                    XCSingleton<GameManager>.instance.SwapBlock( CellIndex, rollingDestIndex );
                    return false;
                }

                // 구르고 끝
                m_blockAnimation.StopDropping();

                if( true == m_willPlayLandingAnimation )
                {
                    m_blockAnimation.PlayLanding();

                    if( true == string.IsNullOrEmpty( m_blockData.BlockMovingSoundName ) )
                    {
                        string soundName = "block_fall_1";
                        XCSingleton<SoundManager>.instance.PlaySoundClip( soundName, string.Empty, false, ( int )SOUND_TYPE.EFFECT_SOUND );
                    }
                    else
                    {
                        XCSingleton<SoundManager>.instance.PlaySoundClip( m_blockData.BlockMovingSoundName, string.Empty, false, ( int )SOUND_TYPE.EFFECT_SOUND );
                    }
                }

                m_isActiveRollingBlock = false;
                m_rollingDirection = new CellIndex2( 0, 0 );

                return true;
            }

            m_willPlayLandingAnimation = true;

            diff.Normalize();
            m_selfTransform.Translate( diff.x * m_rollingVelocity * Time.deltaTime, diff.y * m_rollingVelocity * Time.deltaTime, 0 );

            m_blockAnimation.PlayDropping();
            return false;
        }

        // 이동하기 전 초기화
        public void InitShufflingMoveBlock()
        {
            // Each block waits a random 1.5–2 s, then arcs to its logical cell through a control
            // point 2 units above the higher of start and end. Move time is 0.2 s per unit of
            // distance. Example: a 5-unit move takes 1 s, and a block already in place finishes as
            // soon as its delay ends.
            m_shufflingDelayTime = UnityEngine.Random.Range( 1.5f, 2.0f );
            m_shufflingDelayTime_Value = 0;
            m_shufflingMoveTime_Value = 0;

            m_shuffling_p0 = SelfTransform.position;

            Vector3 destPosition = XCSingleton<GameManager>.instance.GetBlockPosition( m_xPos, m_yPos, m_blockData.BlockLayer );
            m_shuffling_p2 = destPosition;

            float upY = m_shuffling_p0.y;
            if( m_shuffling_p0.y < m_shuffling_p2.y ) upY = m_shuffling_p2.y;
            m_shuffling_p1 = new Vector2( m_shuffling_p0.x + ( m_shuffling_p2.x - m_shuffling_p0.x ) / 2.0f, upY + 2.0f );

            m_shufflingMoveTime = ( m_shuffling_p2 - m_shuffling_p0 ).magnitude * 0.2f;
        }

        /// <summary>
        /// Polled each frame. Devourer blocks finish at once, other blocks wait out their delay and
        /// then follow the shuffle curve at the take-block depth until the move time is used up.
        /// </summary>
        public bool SufflingMoveBlock()
        {
            // GetBlockByXY 로 가져오는 블럭들은 IsBlockDevourer == false 이다.
            if( m_blockData.IsBlockDevourer ) return true;

            m_shufflingDelayTime_Value += Time.deltaTime;
            if( m_shufflingDelayTime > m_shufflingDelayTime_Value ) return false;

            Vector3 destPosition = m_shuffling_p2;

            Vector3 diff = destPosition - m_selfTransform.position;
            diff.z = 0.0f;

            if( m_shufflingMoveTime_Value >= m_shufflingMoveTime )
            {
                m_selfTransform.position = destPosition;
                return true;
            }

            m_shufflingMoveTime_Value += Time.deltaTime;

            Vector3 vec3 = XCUtil.BezierCurve( m_shuffling_p0, m_shuffling_p1, m_shuffling_p2, m_shufflingMoveTime_Value / m_shufflingMoveTime );
            vec3.z = GameManager.TakeBlockLayerOrder;
            m_selfTransform.position = vec3;

            return false;
        }

        /** 지정된 위치로 블럭 이동
         */
        public bool MoveBlockTo( Vector3 target, float duration )
        {
			// 이동 종료
            if( m_makingSpecialBlockTime >= m_makingSpecialBlockDuration )
            {
                m_selfTransform.position = target;
                return true;
            }

            // Timing uses m_makingSpecialBlockDuration for progress. The block flies 0.1 in front
            // of its layer depth so it passes over other blocks on the way to the merge target.
            m_makingSpecialBlockTime += Time.deltaTime;

            Vector3 vec3 = XCUtil.BezierCurve( m_makingSpecialBlockCurve[0], m_makingSpecialBlockCurve[1], m_makingSpecialBlockCurve[2], m_makingSpecialBlockTime / m_makingSpecialBlockDuration );
            vec3.z = XCSingleton<GameManager>.instance.GetBlockZOrder( m_blockData.BlockLayer ) - 0.1f;
            m_selfTransform.position = vec3;

            return false;
        }

        /// <summary>
        /// Tries straight down, then down-left, then down-right, and returns the first free valid
        /// cell in bottomIndex. A diagonal cell is allowed only when its own column cannot be
        /// refilled from above. With no stage cell info, GameManager's normal check is used.
        /// </summary>
        public bool CheckBlockDroppable( ref CellIndex2 bottomIndex )
        {
            if( IsMovable == false ) return false;

            int nextX = XPos;
            int nextY = YPos;

            CellInfo cellInfo = XCSingleton<GameManager>.instance.GetStageDataCellInfo( nextX, nextY );
            if( null == cellInfo )
            {
                Debug.LogWarning( "Cell Info is null : " + nextX + "," + nextY );
                return XCSingleton<GameManager>.instance.CheckBlockDroppableNormal( nextX, nextY, ref bottomIndex );
            }

            for( int i = 0; i < m_droppableDirection.Length; ++i )
            {
                bottomIndex = new CellIndex2( nextX, nextY ) + cellInfo.nearCells[XCSingleton<GameManager>.instance.GetQuad8DirectionToCellInfoIndex( m_droppableDirection[i] ) ];
                if( XCSingleton<GameManager>.instance.IsValidTileXY( bottomIndex ) == false )
                {
                    continue;
                }

                BlockController block = XCSingleton<GameManager>.instance.GetBlockByXY( bottomIndex.x, bottomIndex.y, BLOCK_LAYER.MIDDLE );
                if( null != block ) continue;

                // Walks up the side column from the free cell. Reaching the top edge without a
                // respawn point allows the diagonal. Meeting a respawn point refuses it, because
                // refill can come from there. The first block found decides: an unmovable one
                // allows the diagonal, a movable one refuses it.
                if( i != 0 )
                {
                    bool pass = false;
                    CellInfo cellInfoSide = XCSingleton<GameManager>.instance.GetStageDataCellInfo( bottomIndex.x, bottomIndex.y );

                    int loopBreaker = 0;
                    while( true )
                    {
                        CellIndex2 upperIndex = new CellIndex2( cellInfoSide.X, cellInfoSide.Y ) + cellInfoSide.nearCells[XCSingleton<GameManager>.instance.GetQuad8DirectionToCellInfoIndex( QUAD_8DIRECTION.UP )];

                        if( XCSingleton<GameManager>.instance.IsValidTileXY( upperIndex ) == false )
                        {
                            if( false == cellInfoSide.isRespawnPoint ) pass = true;
                            break;       
                        }

                        if( true == cellInfoSide.isRespawnPoint )
                        {
                            pass = false;
                            break;
                        }

                        cellInfoSide = XCSingleton<GameManager>.instance.GetStageDataCellInfo( upperIndex.x, upperIndex.y );
                        BlockController blockSide = XCSingleton<GameManager>.instance.GetBlockByXY( upperIndex.x, upperIndex.y, BLOCK_LAYER.MIDDLE );
                        if( null != blockSide ) // 절대로 가지 못한다.
                        {
                            if( false == blockSide.IsMovable )
                            {
                                pass = true;
                                break;
                            }

                            pass = false;
                            break;
                        }

                        ++loopBreaker;     
                    }

                    if( false == pass )
                    {
                        continue;
                    }
                }

                return true;
            }

            return false;
        }

        // 이동하기 전 초기화
        public void InitMoveBlock( Vector3 start, Vector3 target, float duration )
        {
            // Only stores the tween. MoveBlock advances it from elapsed time on later frames.
            m_moveBlock_start = start;
            m_moveBlock_target = target;
            m_moveBlock_duration = duration;
            m_moveBlock_time = 0;
        }

        /// <summary>
        /// Eases in and out along the sine curve toward the stored target. When finished, the block
        /// snaps to its logical cell in the middle layer, not to the stored target. A duration of 0
        /// finishes on the first call.
        /// </summary>
        public bool MoveBlock()
        {
            m_moveBlock_time += Time.deltaTime;

            float rate = m_moveBlock_time / m_moveBlock_duration;
            rate = Mathf.Clamp( rate, 0.0f, 1.0f );

            // GetBlockByXY 로 가져오는 블럭들은 IsBlockDevourer == false 이다.
            if( m_blockData.IsBlockDevourer ) return true;

            if( rate >= 1.0f )
            {
                m_selfTransform.position = XCSingleton<GameManager>.instance.GetBlockPosition( m_xPos, m_yPos, BLOCK_LAYER.MIDDLE );
                return true;
            }

            Vector3 vec3;
            vec3 = new Vector3();
            vec3.x = EaseManager.easeInOutSine( rate, m_moveBlock_start.x, ( m_moveBlock_target.x - m_moveBlock_start.x ), 1 );
            vec3.y = EaseManager.easeInOutSine( rate, m_moveBlock_start.y, ( m_moveBlock_target.y - m_moveBlock_start.y ), 1 );
            vec3.z = GameManager.PreviewMovingBlockLayerOrder;

            m_selfTransform.position = vec3;

            return false;
        }

        /// <summary>
        /// Follows the preview cell while dragging, so blocks slide aside. A preview coordinate
        /// outside the board falls back to the logical coordinate on that axis only. Returns true
        /// once within the snap distance.
        /// </summary>
        public bool PreviewMoveBlock()
        {
            if( IsMovable == false ) return true;

            // GetBlockByXY 로 가져오는 블럭들은 IsBlockDevourer == false 이다.
            if( m_blockData.IsBlockDevourer ) return true;
            
            int nextX = m_previewX;
            int nextY = m_previewY;
            if( ( m_previewX < 0 ) || ( m_previewX >= GameManager.MaxWidth ) )
            {
                nextX = m_xPos;
            }

            if( ( m_previewY < 0 ) || ( m_previewY >= GameManager.MaxHeight ) )
            {
                nextY = m_yPos;
            }

            Vector3 destPosition = XCSingleton<GameManager>.instance.GetBlockPosition( nextX, nextY, m_blockData.BlockLayer );
            Vector3 diff = destPosition - m_selfTransform.position;
            diff.z = 0.0f;

            if( diff.sqrMagnitude <= BlockController.s_minimumMoveDistanceSqr )
            {
                m_selfTransform.position = destPosition;

                return true;
            }

            // Moves a share of the remaining gap that grows with frame time, so the pace is
            // similar at any frame rate. Share = deltaTime / 0.0308: at deltaTime 0.0077 it closes
            // a quarter of the gap, at 60 fps (0.0167) about 54%.
            float remainDuration = 0.0077f / Time.deltaTime;
            Vector3 vec3 = m_selfTransform.position + ( destPosition - m_selfTransform.position ) / ( 4.0f * remainDuration );
            vec3.z = GameManager.PreviewMovingBlockLayerOrder;
            m_selfTransform.position = vec3;
            return false;
        }

        /// <summary>
        /// Like PreviewMoveBlock, but it closes a fixed 40% of the remaining gap each frame,
        /// whatever the frame time, at the matched-block depth. Example: a 1-unit gap becomes 0.6,
        /// then 0.36, until it falls within 0.03 units.
        /// </summary>
        public bool PreviewMoveMatchedBlock()
        {
            if( IsMovable == false ) return true;

            // GetBlockByXY 로 가져오는 블럭들은 IsBlockDevourer == false 이다.
            if( m_blockData.IsBlockDevourer ) return true;

            int nextX = m_previewX;
            int nextY = m_previewY;
            if( ( m_previewX < 0 ) || ( m_previewX >= GameManager.MaxWidth ) )
            {
                nextX = m_xPos;
            }
            
            if( ( m_previewY < 0 ) || ( m_previewY >= GameManager.MaxHeight ) )
            {
                nextY = m_yPos;
            }
            
            Vector3 destPosition = XCSingleton<GameManager>.instance.GetBlockPosition( nextX, nextY, m_blockData.BlockLayer );
            if( ( destPosition - m_selfTransform.position ).sqrMagnitude <= BlockController.s_minimumMoveDistanceSqr )
            {
                m_selfTransform.position = destPosition;

                if( true == m_isTest )
                {
                    Debug.Log( "stop preview moving : " + destPosition );
                }
                return true;
            }

            Vector3 vec3 = m_selfTransform.position + ( destPosition - m_selfTransform.position ) / 2.5f;
            vec3.z = GameManager.PreviewMovingMatchedBlockLayerOrder;
            m_selfTransform.position = vec3;

            if( true == m_isTest )
            {
                Debug.Log( "update preview moving : " + destPosition );
            }

            return false;
        }

        /// <summary>
        /// Snaps to the logical cell in the block's own layer, without animation.
        /// </summary>
        public void RefreshBlockPosition()
        {
            SelfTransform.position = XCSingleton<GameManager>.instance.GetBlockPosition( m_xPos, m_yPos, m_blockData.BlockLayer );
        }

        public void RefreshPreviewBlockPosition()
        {
            SelfTransform.position = XCSingleton<GameManager>.instance.GetBlockPosition( m_previewX, m_previewY, m_blockData.BlockLayer );
        }

        public bool IsOnDraggingBlockEffect 
        { 
            get { return m_draggingBlockEffect; }
        }

        /// <summary>
        /// Starts the drag effect on this block only, without spreading to neighbours.
        /// </summary>
        public void PlayDraggingBlockEffectSingle()
        {
            m_draggingBlockEffect = true;
            m_blockAnimation.PlayDragging();
        }

        /// <summary>
        /// Spreads the drag effect to preview neighbours of the same colour, and to NEAR_ONLY_COLOR
        /// blocks that accept this colour. The early return on an already-set flag stops the
        /// recursion from looping back. A connected effect on this block is replaced.
        /// </summary>
        public void PlayDraggingBlockEffect()
        {
            if( m_draggingBlockEffect ) return;

            if( m_connectedBlockEffect )
            {
                StopConnectedBlockEffect();
            }

            m_draggingBlockEffect = true;
            m_blockAnimation.PlayDragging();

            CellIndex2[] nearCells = XCSingleton<GameManager>.instance.GetNearCellArray( PreviewCellIndex ); // CellIndex 는 그 다음 호출을 방해하므로 첫번째 PreviewCellIndex 로 작업한다.
            for( int i = 0; i < nearCells.Length; ++i )
            {
                CellIndex2 nextIndex = PreviewCellIndex + nearCells[i];
                BlockController nextBlock = XCSingleton<GameManager>.instance.GetBlockInPreviewByXY( nextIndex.x, nextIndex.y );
                if( null == nextBlock ) continue;
                if( nextBlock.GetBlockData().IsBlank ) continue;
                if( nextBlock.BlockType == BlockType )
                {
                    nextBlock.PlayDraggingBlockEffect();
                }
                else if( nextBlock.GetBlockData().BreakingCondition == BREAKING_CONDITION.NEAR_ONLY_COLOR && nextBlock.GetBlockData().NearOnlyColor.Contains( BlockType ) )
                {
                    nextBlock.PlayDraggingBlockEffect();
                }
            }
        }

        public void StopDraggingBlockEffect()
        {
            m_draggingBlockEffect = false;
            m_blockAnimation.StopDragging();
        }

        public bool IsOnConnectedBlockEffect 
        { 
            get { return m_connectedBlockEffect; }
        }

        /// <summary>
        /// The drag effect takes precedence: on a dragged block, any connected effect is stopped
        /// and none is started. The animation played depends on whether fever time is active.
        /// </summary>
        public void PlayConnectedBlockEffect()
        {
            if( m_draggingBlockEffect )
            {
                if( m_connectedBlockEffect ) StopConnectedBlockEffect();
                return;
            }

            if( true == m_connectedBlockEffect ) return;

            m_connectedBlockEffect = true;
            if( XCSingleton<GameManager>.instance.feverPhase == FEVER_PHASE.FEVER_WAIT )
            {
                m_blockAnimation.PlayConnecting();
            }
            else if( XCSingleton<GameManager>.instance.feverPhase == FEVER_PHASE.FEVER_PLAYING )
            {
                m_blockAnimation.PlayHugTimeGroup();
            }
        }

        /// <summary>
        /// Both connected animations are stopped, because either may have been started depending on
        /// the fever phase.
        /// </summary>
        public void StopConnectedBlockEffect()
        {
            m_connectedBlockEffect = false;
            m_blockAnimation.StopConnecting();
            m_blockAnimation.StopHugTimeGroup();
        }

        // Deleting, Damage 와 다른 부분
        public bool DeletingBlock()
        {
            // Polled every frame. The deleting coroutine starts once per turn, and the result is
            // its completion flag. Unity cannot start a coroutine on an inactive GameObject, so an
            // inactive block reports done.
            if( SelfGameObject.activeSelf == false ) return true;
            if( false == m_hasBeganDeletingBlockAnimation )
            {
                m_hasBeganDeletingBlockAnimation = true;
                StartCoroutine( OnDeletingBlock() );
            }

            return m_hasCompletedPlayingEffect;
        }
        
        /// <summary>
        /// Extra wait after the explosion. It is kept at 0 once the game has ended.
        /// </summary>
        public void AddAfterExplosionDuration( float sec )
        {
            if( XCSingleton<GameManager>.instance.IsGameEnd ) // can Not Add Duration after Gameend.
            {
                this.addAfterExplosionDuration = 0.0f;
                return;
            }

            this.addAfterExplosionDuration = sec;
        }

        /// <summary>
        /// Timeline: wait waitDeletingDuration, start the delayed-explosion animation and score
        /// popup, wait afterDeletingDuration, then report done. StartCoroutine runs up to the first
        /// yield before returning, so the flag is already false when DeletingBlock returns.
        /// </summary>
        private IEnumerator OnDeletingBlock()
        {
            m_hasCompletedPlayingEffect = false;

            yield return new WaitForSeconds( waitDeletingDuration );

            m_blockAnimation.PlayDelayExplosion();

            this.CreateScoreGUIEffect();
            yield return new WaitForSeconds( afterDeletingDuration );

            m_hasCompletedPlayingEffect = true;

            /* 원래 폭파하고 다시 생성 후 활성화 되면 보여줘야 함.
             * 다시 보여줄 때 랜덤 컬러가 들어가도록 수정함.
             */
            if( true == m_blockData.IsRandomBlockType )
            {
                SetBlockType( m_blockData.BlockType, m_blockData.SpecialBlockType );
                ChangeBlockColor( Color.white );
            }
        }

        // Deleting, Damage 와 다른 부분
        public bool ExplosionBlock( bool isDead )
        {
            // Starts the explosion coroutine for a dead block or the damage coroutine for a
            // surviving one, once per turn, then reports completion. A merge flight is marked
            // finished once the effect completes.
            if( SelfGameObject.activeSelf == false ) return true;

            if( false == m_hasBeganExplosionBlockAnimation )
            {
                m_hasBeganExplosionBlockAnimation = true;

                if( true == isDead )
                {
                    StartCoroutine( OnExplosionBlock() );
                }
                else
                {
                    StartCoroutine( OnDamageBlock() );
                }
            }

            if( true == m_hasCompletedPlayingEffect )
            {
                m_isMakingSpecialBlock = false;
            }

            return m_hasCompletedPlayingEffect;
        }

        /// <summary>
        /// Explosion timeline: star popup, optional merge flight, explosion animation and effect,
        /// then the wait. Next it waits until every behaviour object reports its deleting effect
        /// finished, updates clear-condition GUI and tells observers the block exploded.
        /// </summary>
        private IEnumerator OnExplosionBlock()
        {
            CreateStarGUIEffect();
            m_hasCompletedPlayingEffect = false;
            yield return null;
            if( m_isMakingSpecialBlock )
            {
                bool isPlaying = true;
                while( isPlaying )
                {
                    isPlaying = false;
                    if( false == MoveBlockTo( m_makingSpecialBlockPosition, m_makingSpecialBlockDuration ) )
                    {
                        isPlaying = true;
                    }
                    yield return null;
                }
            }

            m_blockAnimation.StopDelayExplosion();
            m_blockAnimation.PlayExplosion();
            PlayExplosionEffect();

            // The extra wait is kept only for blocks that count toward a clear condition when
            // destroyed.
            if( addAfterExplosionDuration > 0 && !CheckGameConditionGUI(true, true) )
            {
                addAfterExplosionDuration = 0;
            }

            if( XCSingleton<GameManager>.instance.IsGameEnd ) // can Not Add Duration after Gameend.
            {
                this.addAfterExplosionDuration = 0.0f;
            }

            yield return new WaitForSeconds( this.afterExplosionDuration + addAfterExplosionDuration );

            bool isEffectPlaying = true;
            while( isEffectPlaying )
            {
                isEffectPlaying = false;
                for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
                {
                    if( m_blockFunctionDelegate[i] == null ) continue;
                    if( m_blockFunctionDelegate[i].PlayingDeletingEffect() == false )
                    {
                        isEffectPlaying = true;
                    }
                }
                yield return null;
            }
            
            CreateGameConditionGUIEffect( true, true );
            m_blockAnimation.StopExplosion();

            m_hasCompletedPlayingEffect = true;
            XCSingleton<ObserverManager>.instance.OnExplosionBlock( this );
        }

        /// <summary>
        /// Plays the damage effect without the per-turn start guard in ExplosionBlock.
        /// DamageToBlock uses it on the upper-layer block.
        /// </summary>
        public void PlayDamageBlock()
        {
            StartCoroutine( OnDamageBlock() );
        }

        /// <summary>
        /// Damage timeline: hit sound, damage animation and break effect, then the wait (extended
        /// only if the block counts toward a damage condition), then clear-condition GUI update and
        /// done.
        /// </summary>
        private IEnumerator OnDamageBlock()
        {
            m_hasCompletedPlayingEffect = false;
            m_blockAnimation.StopDelayExplosion();
            yield return null;

            XCSingleton<SoundManager>.instance.PlaySoundClip( m_blockData.BlockHitSoundName, string.Empty, false, ( int )SOUND_TYPE.EFFECT_SOUND );

            m_blockAnimation.PlayDamage();
            PlayExplosionEffect();

            if( addAfterExplosionDuration > 0 && !CheckGameConditionGUI(true, false) )
            {
                addAfterExplosionDuration = 0;
            }

            yield return new WaitForSeconds( afterExplosionDuration + addAfterExplosionDuration );

            // 여기 수정할때 IN GAME BLOCK HIT BOOSTER 도 수정해줘야 한다...
            CreateGameConditionGUIEffect( true, false );
            m_blockAnimation.StopDamage();

            m_hasCompletedPlayingEffect = true;
        }

        /// <summary>
        /// True when any clear condition of the game matches this block's data for the given damage
        /// or destroy case.
        /// </summary>
        public bool CheckGameConditionGUI( bool isDamage, bool isDestroy )
        {
            List<GameClearCondition> conditionList = XCSingleton<GameManager>.instance.gameCondition.gameClearConditions;
            for( int i = 0; i < conditionList.Count; ++i )
            {
                if( conditionList[i] == null ) continue;

                if( conditionList[i].IsMatchedWithBlockData( isDamage, isDestroy, m_blockData ) )
                {
                    return true;
                }
            }

            return false;
        }

        public void CheckIgnoreGetBlockWhenExit( bool val )
        {
            m_ignoreGetBlockWhenExit = val;
        }

        /// <summary>
        /// Credits only the first matching clear condition. The data's get-effect prefab flies to
        /// the GUI carrying m_dmgCount; without that prefab, the condition item's count is raised
        /// directly. The call is skipped once after an exit, which already reported the block, and
        /// always after game end.
        /// </summary>
        public void CreateGameConditionGUIEffect( bool isDamage, bool isDestroy )
        {
            if( m_ignoreGetBlockWhenExit == true )
            {
                m_ignoreGetBlockWhenExit = false;
                return;
            }

            if( XCSingleton<GameManager>.instance.IsGameEnd ) return;

            List<GameClearCondition> conditionList = XCSingleton<GameManager>.instance.gameCondition.gameClearConditions;
            for( int i = 0; i < conditionList.Count; ++i )
            {
                if( conditionList[i] == null ) continue;

                if( conditionList[i].IsMatchedWithBlockData( isDamage, isDestroy, m_blockData ) )
                {
                    if( m_blockData.GetBlockEffectPrefab != null )
                    {
                        GameObject obj = XCSingleton<XCObjectPool>.instance.CreateNGUIObject( m_blockData.GetBlockEffectPrefab, XCSingleton<GameGUIManager>.instance.gameObject );
                        GUIGetBlockEffectCtl ctl = obj.GetComponent<GUIGetBlockEffectCtl>();
                        if( ctl != null )
                        {
                            ctl.Init( this, conditionList[i], m_dmgCount );
                        }
                    }
                    else
                    {
                        GUIClearConditionItem item = XCSingleton<GameGUIManager>.instance.GetGUIClearConditionItem( conditionList[i] );
                        if( item != null )
                        {
                            item.AddCurCountByEffect( m_dmgCount );
                        }
                    }

                    break;
                }
            }
        }

        public void CreateScoreGUIEffect()
        {
            // The prefab is loaded from Resources on every call and then spawned through the pool
            // under the GUI root.
            GameObject obj = Resources.Load<GameObject>( "MagneticPuzzle/Block_Score_Point" );
            GameObject scoreEffectObj = XCSingleton<XCObjectPool>.instance.CreateNGUIObject( obj, XCSingleton<GameGUIManager>.instance.gameObject );
            scoreEffectObj.GetComponent<GUIShowScoreCtrl>().Init( this, m_score );
        }

        /// <summary>
        /// Shows flying stars only for special blocks, and only when the user has a card equipped.
        /// Cross and plain bombs send 3 stars and other special types 2.
        /// </summary>
        public void CreateStarGUIEffect()
        {
            if( false == this.IsSpecial ) return;

            if( 0 == XCSingleton<UserDataManager>.instance.UserData.EquippedCard )
            {
                return;
            }

            int count = 0;
                
            if( m_specialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB )
            {
                count = 3;
            }
            else if( m_specialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_BOMB )
            {
                count = 3;
            }
            else if( m_specialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_NORMAL )
            {
                count = 5;
            }
            else
            {
                count = 2;
            }

            GameObject obj = XCSingleton<XCObjectPool>.instance.CreateNGUIObject( "StarMovingEffect", XCSingleton<GameGUIManager>.instance.gameObject );
            GUIGetNormalBlockEffectCtrl ctrl = obj.GetComponent<GUIGetNormalBlockEffectCtrl>();
            if( null != ctrl ) ctrl.Init( BlockAnimation.SelfTransform.position, count );
        }

        /// <summary>
        /// Only stores the effect. DoInGameBoosterEffect plays it later.
        /// </summary>
        public void AddInGameBoosterEffect( string boosterEffectName )
        {
            m_isAddedInGameBoosterEffect = true;
            m_addedInGameBoosterEffectName = boosterEffectName;
        }

        /// <summary>
        /// The booster effect takes over the block's current sprite and hides the block's own
        /// sprite. The explosion wait grows by 1 second, which lasts until Init reloads timings.
        /// </summary>
        public void DoInGameBoosterEffect()
        {
            if( false == m_isAddedInGameBoosterEffect ) return;

            GameObject obj = XCSingleton<XCObjectPool>.instance.CreateObject( m_addedInGameBoosterEffectName );
            obj.transform.position = SelfTransform.position;

            SpriteRenderer blockRenderer = obj.GetComponent<XCSpriteProxy>().mainSprite;
            blockRenderer.sprite = BlockAnimation.mainSprite.sprite;
            BlockAnimation.mainSprite.enabled = false;

            afterExplosionDuration += 1;
        }

        public void ClearInGameBoosterEffect()
        {
            m_isAddedInGameBoosterEffect = false;
            m_addedInGameBoosterEffectName = string.Empty;
        }

        /// <summary>
        /// Moves the block's logical cell and also sets the preview cell to the same place. The
        /// cell group is created here when missing, and both its index lists are refreshed.
        /// </summary>
        public void SetBlockIndex( int x, int y )
        {
            m_xPos = x;
            m_yPos = y;
            
            if( m_cellIndexGroup == null )
            {
                m_cellIndexGroup = new CellIndexGroup();
                m_cellIndexGroup.Init( this );
            }

            m_cellIndexGroup.RefreshCellIndexList();
            m_cellIndexGroup.SetBlockIndexArray();

            SetPreviewBlockIndex( x, y );
        }

        public void SetBlockIndex( CellIndex2 idx )
        {
            SetBlockIndex( idx.x, idx.y );
        }

        /// <summary>
        /// Changes only the preview cell, which drag previews, line drawing and grid marks read.
        /// The logical cell stays where it is.
        /// </summary>
        public void SetPreviewBlockIndex( int x, int y )
        {
            if( m_isTest )
            {
                Debug.Log( "current block x : " + m_previewX + " block y : " + m_previewY );
                Debug.Log( "preview block x : " + x + " block y : " + y );
            }

            m_previewX = x;
            m_previewY = y;
            
            if( m_cellIndexGroup == null )
            {
                m_cellIndexGroup = new CellIndexGroup();
                m_cellIndexGroup.Init( this );
            }

            m_cellIndexGroup.RefreshCellPreviewIndexList();
            m_cellIndexGroup.SetBlockPreviewIndexArray();
        }

        public void SetPreviewBlockIndex( CellIndex2 idx )
        {
            SetPreviewBlockIndex( idx.x, idx.y );
        }

        /// <summary>
        /// Only the turn count is copied into this block's own entry for that status type. A second
        /// call for the same type replaces the count and does not add to it.
        /// </summary>
        public void AddSpecialStatus( BlockSpecialStatus status )
        {
            BlockSpecialStatus blockSpecialStatus = GetBlockSpecialStatus( status.specialStatusType );
            blockSpecialStatus.specialStatusTurn = status.specialStatusTurn;
        }

        public void DoConnectionAction()
        {
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                m_blockFunctionDelegate[i].DoConnectionAction();
            }
        }

        public void DoSpecialBlockAction( bool isBomb, QUAD_8DIRECTION direction )
        {           
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                m_blockFunctionDelegate[i].DoSpecialBlockAction( isBomb, direction );
            }
        }

        /// <summary>
        /// Merges two special blocks. Both lose their special behaviour, and a combined behaviour
        /// chosen from the two types is attached to a only. a takes the combined effect timings,
        /// and b flies onto a. Both single explosion sounds are silenced and one merge sound plays.
        /// The work is done on a and b, not on this block.
        /// </summary>
        public void DoMixSpecialBlocksAction( BlockController a, BlockController b )
        {
            // Puts the BLOCK_NORMAL block in slot a when only one is, so the mix lookup always gets
            // the pair in a set order.
            if( b.SpecialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_NORMAL && a.SpecialBlockType != SPECIAL_BLOCK_TYPE.BLOCK_NORMAL )
            {
                BlockController tmpBlockController = a;
                a = b;
                b = tmpBlockController;
            }

            // Special functions are removed before the mix is attached, so neither block fires its
            // single-type action as well.
            a.RemoveAllSpecialBlockFunction();
            b.RemoveAllSpecialBlockFunction();

            SpecialBlockFunction mixSpecialBlockFunction = SpecialBlockFunction.GetMixSpecialBlockFunction( a.SpecialBlockType, b.SpecialBlockType );
            mixSpecialBlockFunction.InitMixSpecialBlocksAction( a, b );
            a.AddMixSpecialBlockFunction( mixSpecialBlockFunction );

            Google2u.SpecialBlockEffectDataRow effectDataRow = mixSpecialBlockFunction.GetSpecialBlockEffectData();
            a.waitDeletingDuration			= effectDataRow._WaitDeletingDuration;
            a.afterDeletingDuration			= effectDataRow._AfterDeletingDuration;
            a.afterExplosionDuration		= effectDataRow._AfterExplosionDuration;
            a.intervalDeletingDuration		= effectDataRow._IntervalDeletingDuration;

            b.SetIsMakingSpecialBlock( true, a.SelfTransform.position, 1.0f );
            a.ActiveBlockExplosionSound();
            b.ActiveBlockExplosionSound();
            
            XCSingleton<SoundManager>.instance.PlaySoundClip( "mactch_item_create", string.Empty, false, ( int )SOUND_TYPE.BOOST_SOUND );

        }

        /// <summary>
        /// The function is added to the list and registered, so Destroy later unregisters it with
        /// the rest.
        /// </summary>
        public void AddMixSpecialBlockFunction( BlockFunctionDelegate function )
        {
            m_blockFunctionDelegate.Add( function );
            XCSingleton<ObserverManager>.instance.AddGameObserver( function );
        }

        /// <summary>
        /// Matching entries are collected first and removed afterwards, so the list is not changed
        /// while it is being scanned.
        /// </summary>
        public void RemoveAllSpecialBlockFunction()
        {
            List<BlockFunctionDelegate> removableFunctions = new List<BlockFunctionDelegate >();
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i].BlockFunctionType == BLOCK_FUNCTION_TYPE.SPECIAL )
                {
                    removableFunctions.Add( m_blockFunctionDelegate[i] );
                }
            }

            for( int i = 0; i < removableFunctions.Count; ++i )
            {
                XCSingleton<ObserverManager>.instance.RemoveGameObserver( removableFunctions[i] );
                m_blockFunctionDelegate.Remove( removableFunctions[i] );
            }
        }

        /** 턴 종료 후
         */
        public void OnDeactive()
        {
            // Called after the turn ends; only the animation is told.
            m_blockAnimation.WillDestroy();
        }

        /**
         * 게임턴 시작 직전
         */
        public void OnTurnStart()
        {
            // Advances every special status by one turn, then drops any extra explosion wait added
            // last turn.
            foreach( KeyValuePair<SPECIAL_STATUS_TYPE, BlockSpecialStatus> status in m_blockSpecialStatus )
            {
                if( status.Value == null ) continue;
                status.Value.OnTurnStart();
            }

            addAfterExplosionDuration = 0;
        }

        /// <summary>
        /// Each rotten and forming switch only acts on a real state change, so repeated calls do
        /// not replay the animation.
        /// </summary>
        public void MakeBlockRotten()
        {
            if( m_isRotten ) return;
            m_isRotten = true;
            m_blockAnimation.PlayBlockRotten();
        }

        public void MakeBlockUnrotten()
        {
            if( false == m_isRotten ) return;
            m_isRotten = false;
            m_blockAnimation.PlayBlockUnrotten();
        }

        public void MakeBlockForming()
        {
            if( m_isForming ) return;
            m_isForming = true;
            m_blockAnimation.PlayForming();
        }

        public void MakeBlockUnforming()
        {
            if( false == m_isForming ) return;
            m_isForming = false;
            m_blockAnimation.StopForming();
        }

        public void MixPlayGridEffect( BlockController blockA, BlockController blockB )
        {
            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                m_blockFunctionDelegate[i].MixPlayGridEffect( blockA, blockB );
            }
        }

        /// <summary>
        /// Marks the cells this block's explosion will cover, if the preview cell allows marks.
        /// Multi-cell blocks mark their whole footprint, offset by MultiBlockBottomIndex and
        /// skipping invalid cells. Example: 2×2 with bottom index (0,0) at preview (3,4) marks
        /// (3,4), (4,4), (3,5) and (4,5). Each behaviour object then adds its own marks.
        /// </summary>
        public void PlayGridEffect(bool isBomb, QUAD_8DIRECTION dir)
        {
            if(!XCSingleton<GameManager>.instance.IsExplosionMarkOnable(this.PreviewCellIndex.Index)) 
                return;

            if(m_blockData.IsMultiBlockOccupy)
            {
                for(int x = 0; x < m_blockData.MultiBlockWidth; ++x)
                {
                    for(int y = 0; y < m_blockData.MultiBlockHeight; ++y)
                    {
                        CellIndex2 index = (PreviewCellIndex + (new CellIndex2(x, y) - m_blockData.MultiBlockBottomIndex));

                        if(XCSingleton<GameManager>.instance.IsValidTileXY(index))
                        {
                            XCSingleton<GameManager>.instance.OnExplosionMark(index.Index);
                        }
                    }
                }
            }
            else
            {
                XCSingleton<GameManager>.instance.OnExplosionMark(this.PreviewCellIndex.Index);
            }

            for( int i = 0; i < m_blockFunctionDelegate.Count; ++i )
            {
                if( m_blockFunctionDelegate[i] == null ) continue;
                m_blockFunctionDelegate[i].PlayGridEffect( isBomb, dir );
            }
        }

        public void SetDefaultBlockColor( Color color )
        {
            m_defaultBlockColor = color;
        }

        /// <summary>
        /// Random-type blocks multiply the colour by their rolled default tint. Example: white ×
        /// red stays red, and grey × red darkens it. Other blocks use the colour as given.
        /// </summary>
        public void ChangeBlockColor( Color color )
        {
            Color blockColor = color;

            if( true == m_blockData.IsRandomBlockType )
            {
                blockColor *= m_defaultBlockColor;
            }

            m_blockAnimation.ChangeBlockColor( blockColor );
        }

        /// <summary>
        /// Tweens the animation object's scale over 0.5 s. Destroy stops tweens on the block object
        /// itself.
        /// </summary>
        public void ChangeImageScale( Vector3 scale )
        {
            iTween.ScaleTo( m_blockAnimation.SelfGameObject, scale, 0.5f );
        }

        public void RefreshAnimationStatus()
        {
            m_blockAnimation.OnRefreshStatus();
        }
        #endregion
    }
}
