/*
 * Runs one match-three stage as a Unity singleton, owning five stacked layer arrays of blocks, a
 * preview copy of the middle layer and a grid-tile array, all indexed y * MaxWidth + x. InitGame
 * builds the board and StartGame begins play, after which Update drives a phase machine: input,
 * match finding through the recursive CheckBlockMatched and layered DamageToBlock, then explosion,
 * refill and falling until no match remains. Shared queues carry matched, damaged, exiting, forced
 * and bombed blocks and pending special blocks from OnDeleteDecision to OnDeleteBlock. Turn hooks,
 * stage clear and game over handle fever, respawns, bonuses, ads and server packets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MagneticPuzzle
{
	/// <summary>
	/// A single shared instance through XCSingleton; this class itself reaches it as
	/// XCSingleton&lt;GameManager&gt;.instance, so every static and instance field below acts as
	/// game state for the whole running stage.
	/// </summary>
	public class GameManager : XCSingleton<GameManager>
	{
        /// <summary>
        /// A cell coordinate pair; IsEquals is true only when both x and y match.
        /// </summary>
        public struct PathInfo
        {
            public int x;
            public int y;

            public PathInfo(int xPos, int yPos) { x = xPos; y = yPos; }

            public bool IsEquals(PathInfo pathInfo)
            {
                if (pathInfo.x == x && pathInfo.y == y)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Tracks one hidden-block entry whose startRespawnNumber is above zero, together with how
        /// many times GetCurrentHiddenBlock has handed it out; the entry leaves respawnHiddenBlocks
        /// once currentBlockNumber reaches startRespawnNumber.
        /// </summary>
        public class RespawnHiddenBlock
        {
            public HiddenBlockInfo hiddenBlockInfo;
            public int currentBlockNumber;

            public RespawnHiddenBlock(HiddenBlockInfo info, int num)
            {
                hiddenBlockInfo = info;
                currentBlockNumber = num;
            }
        }

        /// <summary>
        /// Bundles the damage amount, target cell and blast direction of one bomb hit.
        /// </summary>
        public struct BombingInfo
        {
            public int Damage;
            public CellIndex2 Index;
            public QUAD_8DIRECTION Direction;

            public BombingInfo(int damage, CellIndex2 index, QUAD_8DIRECTION direction)
            {
                Damage = damage;
                Index = index;
                Direction = direction;
            }
        }

        public enum PLAY_AD_PHASE
        {
            NONE = 0,
            NEXT_STAGE = 1,
            RETRY = 2,
            EXIT_GAME = 3,
        }

        /// <summary>
        /// Offsets in the order up, down, left, right, upper right, upper left, down right, down
        /// left, with y growing upward because GetBlockPosition places higher rows higher on
        /// screen. m_checkDropIdxQuad indexes this array by (int)QUAD_8DIRECTION, so that enum must
        /// keep the same order, and OnDropBlock pairs RespawnNewBlockInfos[j] with entry j. The
        /// stage CellInfo.nearCells table uses a different order, which
        /// GetQuad8DirectionToCellInfoIndex maps.
        /// </summary>
        public static CellIndex2[] Quad8Direction =
        {
            new CellIndex2(0, 1),   // up
            new CellIndex2(0, -1),  // down
            new CellIndex2(-1, 0),  // left
            new CellIndex2(1, 0),   // right
            new CellIndex2(1, 1),   // upper right
            new CellIndex2(-1, 1),  // upper left
            new CellIndex2(1, -1),  // down right
            new CellIndex2(-1, -1), // down left
        };

        public Transform m_upperBound;
        public Camera m_gameCamera;

        // score variable
        private int m_score;

        /// <summary>
        /// Bit set of deletion tags in use, where tag n is bit 1 &lt;&lt; n; m_lastDeletingTag
        /// holds the tag number most recently issued or added. ClearDeletingTag zeroes both at the
        /// start of each OnDeleteDecision.
        /// </summary>
        private int m_deletingTag;
        private int m_lastDeletingTag;

        /// <summary>
        /// Depth values for blocks in motion, as z offsets: plain preview at -9, matched preview at
        /// -9.3, devourer movement at -9.5 and taken blocks at -10. Each value is derived from the
        /// one before, so changing PreviewMovingBlockLayerOrder shifts the whole chain. Static
        /// initialisers run in textual order, which is why each line can read the value above it.
        /// </summary>
        public static float BlockLayerOrder = 0.0f;            
		public static float PreviewMovingBlockLayerOrder = -9f;
		public static float PreviewMovingMatchedBlockLayerOrder = PreviewMovingBlockLayerOrder - 0.3f;
		public static float DevourerMovingBlockLayerOrder = PreviewMovingMatchedBlockLayerOrder - 0.2f;
		public static float TakeBlockLayerOrder = DevourerMovingBlockLayerOrder - 0.5f;

        /// <summary>
        /// Board size in cells. The layer arrays below are sized from the values these hold when
        /// the component is constructed (9 by 9, 81 slots, by default). InitGame replaces both
        /// values with the stage's size and reallocates the arrays, so every y * MaxWidth + x index
        /// has to be computed after InitGame has run.
        /// </summary>
        public static int MaxWidth = 9;
        public static int MaxHeight = 9;

        /// <summary>
        /// Stage name that InitGame() loads; NextStage and Retry overwrite it before the game scene
        /// reloads.
        /// </summary>
        public static string stageName = "4matchtest_Stage_1";

        /// <summary>
        /// Seconds between the one-at-a-time special block detonations that OnDeleteBlock performs
        /// after the stage has ended.
        /// </summary>
        public static float m_removeSpecialBlockDuration = 0.2f;
        public static float layerMargin = 1f;

        /// <summary>
        /// Switches between square and hexagon grids: it selects the neighbour tables, drop
        /// directions and square checks, and turns on the half-cell column offset in
        /// GetBlockPosition.
        /// </summary>
        public static bool IsHexagon = false;
        /// <summary>
        /// Gate that OnDeleteDecision reads before any special block can come out of a match.
        /// </summary>
        public static bool IsCreateSpecialBlock = true;
        public static bool IsRectSprite = false;
        public static bool IsStackable = false;
        public static bool Is3DImage = true;

        private StageData m_currentStageData;
        private Google2u.ClientCharacterDataRow m_currentCharacterData;

        /// <summary>
        /// Boss of this stage, if any; isBossStage is just whether this is set, and several
        /// animations and music choices branch on it.
        /// </summary>
        private BossBase m_bossController;
        private CharacterBase m_characterController;

        // total block number is MaxWidth * MaxHeight
        private List<BlockController[]> m_block_all = new List<BlockController[]>();
        /// <summary>
        /// The five layer arrays, the preview array and the grid array all share one index per
        /// cell, so the same index finds every block stacked on a cell. m_block_all lists the
        /// layers in the order InitGame adds them, and (int)BLOCK_LAYER indexes that list.
        /// </summary>
        private BlockController[] m_block_deep_bottom = new BlockController[MaxWidth * MaxHeight];   // it can be shown nomally in the back of all blocks up to 3 levels
        private BlockController[] m_block_bottom = new BlockController[MaxWidth * MaxHeight];  // it can be showed normally in the back of m_block_middle   
        private BlockController[] m_block_middle = new BlockController[MaxWidth * MaxHeight];   // this block is working general blocks
        private BlockController[] m_block_upper = new BlockController[MaxWidth * MaxHeight];    // it can be shoed normally in the front of m_block_middle
        private BlockController[] m_block_upper_upper = new BlockController[MaxWidth * MaxHeight];    // it can be shoed normally in the front of m_block_middle

        /// <summary>
        /// Where middle-layer blocks would sit during a drag preview. RefreshAllBlockMiddlePreview
        /// empties it and rebuilds it from each block's PreviewCellIndex, and the preview match
        /// checks run against it instead of m_block_middle.
        /// </summary>
        private BlockController[] m_block_middle_preview = new BlockController[MaxWidth * MaxHeight];

        /// <summary>
        /// One grid tile per cell, carrying the selection, hint and explosion-mark visuals;
        /// InitGame creates the tiles after the blocks.
        /// </summary>
        private GridController[] m_grid = new GridController[MaxWidth * MaxHeight];
        
        /// <summary>
        /// Stays NOT_AVAILABLE until StartGame; Update and OnApplicationPause do nothing while it
        /// holds.
        /// </summary>
        private GAME_PHASE m_gamePhase = GAME_PHASE.NOT_AVAILABLE;        
        private Transform m_tileRoot;
        private Transform m_gridRoot;
        private FEVER_PHASE m_feverPhase;

        /// <summary>
        /// Fever gauge value, capped at m_feverGaugeMax (15 per board row, set in InitGame);
        /// AddFeverGauge starts fever when the gauge reaches the cap.
        /// </summary>
        private int m_feverGauge;
        private int m_feverGaugeMax;
        /// <summary>
        /// Turns counted since fever began; OnTurnStart ends fever once this passes
        /// s_feverModeTurn.
        /// </summary>
        public int m_feverModeTurn;

        //Hidden Block Respawn
        public List<RespawnHiddenBlock> m_respawnHiddenBlocks;

        /// <summary>
        /// Distance between neighbouring cell centres in world units; it is also the hit box size
        /// in CheckPositionInBlock. Because the field is non-serialized, Unity keeps no saved value
        /// for it and this initialiser decides it.
        /// </summary>
        [System.NonSerialized]
        public Vector2 CellMargin = new Vector2(0.66f, 0.66f);

        [System.NonSerialized]
        public Vector3 BlockSize = new Vector3(1.0f, 1.0f, 1.0f);

        /// <summary>
        /// Start forces this back to false, whatever was set before the component started.
        /// </summary>
        [HideInInspector]
        public bool IsTestMode = false;

        /// <summary>
        /// CheckBlockMatched never matches block types at or above this value by colour.
        /// </summary>
        public static int MaxBlockType = 7;
        /// <summary>
        /// Shortest line that counts as a match. CheckBlockMatched needs MatchBlockNumber - 1
        /// neighbours on one axis, which is 2 besides the centre.
        /// </summary>
        public static int MatchBlockNumber = 3;

        /// <summary>
        /// Divides CellDistance into the distance a swipe must pass (ThreeMatchInput.m_inputDistance):
        /// 2 (drag toggle on) needs half a cell, 1 a whole cell.
        /// </summary>
        public static int MinBlockPickUp = 2; //드래그하여 블록 데이터 이동시키기 최소값, 이보다 적게 이동시키면 유효하지 않음.

        /// <summary>
        /// The first InitGame creates this once as ThreeMatchInput, and every later stage reuses
        /// it.
        /// </summary>
        private InputDelegate m_inputDelegate;
        private BoosterDelegate m_inGameBoosterDelegate;

        /// <summary>
        /// Special blocks waiting to appear. OnDeleteDecision queues one per qualifying match, and
        /// CreateSpecialBlockObject places it when the block at its cell finishes exploding.
        /// OnDeleteBlock clears whatever is left once all deletions complete.
        /// </summary>
        private List<NewSpecialBlockInfo> m_newSpecialBlockInfo = new List<NewSpecialBlockInfo>();

        /// <summary>
        /// Blocks to be dropped onto the board after a number of turns; OnTurnStart advances them
        /// through OnAddTurnToBlockRespawnReservation.
        /// </summary>
        public List<BlockRespawnReservation> m_blockRespawnReservation = new List<BlockRespawnReservation>();

        /// <summary>
        /// Ready boosters registered before play; in-game boosters go to m_inGameBoosterDelegate
        /// instead.
        /// </summary>
        private List<BoosterDelegate> m_readyBoosterDelegate = new List<BoosterDelegate>();
        /// <summary>
        /// Pending events filled from outside during a turn: blocks that reached an exit, blocks to
        /// break by force, and queued bomb hits. The next OnDeleteDecision consumes and clears each
        /// list.
        /// </summary>
        private List<BlockController> m_exitedBlock = new List<BlockController>();

        private List<BlockController> m_forcedToBreakBlock = new List<BlockController>();
        /// <summary>
        /// Cells currently barred from receiving moved blocks. Entries are compared with CellIndex2
        /// equality, and Remove drops one matching entry per call.
        /// </summary>
        private List<CellIndex2> m_blockedToMoveCell = new List<CellIndex2>();

        private List<DamageToBlockInfo> m_bombingIndexes = new List<DamageToBlockInfo>();

        /// <summary>
        /// Blocks that will disappear and blocks that only took damage in this step, each listed
        /// once by AddDamagedBlock. OnDeleteBlock steps them through their animations until every
        /// entry is done.
        /// </summary>
        private List<BlockController> m_removedBlocks = new List<BlockController>();
        private List<BlockController> m_damagedBlocks = new List<BlockController>();

        /// <summary>
        /// Time since the last end-of-stage special detonation; GameClearLastMatching presets it to
        /// the full interval so the first detonation fires without delay.
        /// </summary>
        private float m_removeSpecialBlockTime;

        /// <summary>
        /// Seconds of input time since a random block last played its idle animation; the timer
        /// resets every 3 seconds.
        /// </summary>
        private float m_idleAnimPlayTime = 0.0f;

        public GUISpecialBlockGuide m_guiSpecialBlockGuide;
        public GUISpecialBlockGuidePlus m_guiSpecialBlockGuidePlus;

        /// <summary>
        /// Match groups and forced or bomb events counted in the current chain. It is reset on
        /// every INPUTABLE frame, so each turn's chain starts from 0; m_blockNumber sums the
        /// matched block counts of the same chain.
        /// </summary>
        private int m_combo;
        private int m_blockNumber;

        /// <summary>
        /// The block the player dragged and the block it was swapped with, kept from the end of
        /// input until the next OnDeleteDecision so that a special block made by that move lands on
        /// the moved block. That pass clears both.
        /// </summary>
        private BlockController m_draggingCenterBlock;
        private BlockController m_targetCenterBlock;

        /// <summary>
        /// Seconds without dragging during input. A value of -1 means the hint is on screen and
        /// counting has stopped until StopHintEffect or OnInputable resets it to 0.
        /// </summary>
        private float m_boredTime = 0.0f;

        public static int[] s_completeCombo = { 2, 2, 3, 3, 4, 4, 5, 5, 5, 5 };
        public static int[] s_matchBlock =    { 0, 0, 0, 0, 4, 6, 8, 10, 10, 10 };

        /// <summary>
        /// Fever length in turns. With this at 3 and m_feverModeTurn starting at 0, fever survives
        /// the turn starts that raise the count to 1, 2 and 3, and ends on the one that raises it
        /// to 4.
        /// </summary>
        public static int s_feverModeTurn = 3;

        /// <summary>
        /// Essence gained this turn; AddSkillEssence stops accepting more once this has passed 20,
        /// and OnTurnStart resets it.
        /// </summary>
        private int m_skillEssenceInTurn;

        /// <summary>
        /// DisableCreateSpecialBlock clears this. OnDeleteDecision sets it true again after the
        /// first matched group it handles, so only that one group is denied a special block.
        /// </summary>
        private bool m_isAvailableToCreateSpecialBlock = true;

        /// <summary>
        /// Set true at turn end; the first DELETEDECISION of a turn that finds no match spends it
        /// to run AFTERDROP once.
        /// </summary>
        private bool m_activeAfterDrop = true;

        /// <summary>
        /// A movable special block with nothing above it, chosen as the hint when no swap hint was
        /// found; the hint marks its own cell.
        /// </summary>
        private BlockController m_hintSpecialBlock;
        
        /// <summary>
        /// While true, Update stops right after managing the pause button, so no phase advances.
        /// </summary>
        public static bool guiBlockGameLoop = false;

        public int MixSpecialBlockNumber;

        public Transform UpperBound { get { return m_upperBound; } }

        public Camera GameCamera { get { return m_gameCamera; } }

        public int Score { get { return m_score; } }

        public void AddScore(int score) { m_score += score; }

        /// <summary>
        /// Issues the next tag number without setting its bit; AddDeletingTag is what marks a tag
        /// as in use.
        /// </summary>
        public int GetNewDeletingTag()
        {
            return ++m_lastDeletingTag;
        }

        /// <summary>
        /// Marks the tag in the bit set and makes it the last tag, so the following
        /// GetNewDeletingTag returns tag + 1. For example, tag 3 adds 8 to the set and the next new
        /// tag is 4.
        /// </summary>
        public void AddDeletingTag(int tag)
        {
            m_deletingTag += 1 << tag;
            m_lastDeletingTag = tag;
        }

        /// <summary>
        /// Tag 0 means untagged and always counts as present; any other tag tests its bit. After
        /// AddDeletingTag(3), the check for 3 computes 8 &amp; 8 and is true, while the check for 2
        /// computes 8 &amp; 4 and is false.
        /// </summary>
        public bool IsExistDeletingTag(int tag)
        {
            if (tag == 0)
                return true;

            return (m_deletingTag & (1 << tag)) != 0;
        }

        public void ClearDeletingTag()
        {
            m_deletingTag = 0;
            m_lastDeletingTag = 0;
        }

        public StageData CurrentStageData { get { return m_currentStageData; } }

        public Google2u.ClientCharacterDataRow CurrentCharacterData { get { return m_currentCharacterData; } }

        public BlockController[] BlockMiddlePreview { get { return m_block_middle_preview; } }

        /// <summary>
        /// Maps a layer to its array through the order in which InitGame adds the arrays to
        /// m_block_all; before InitGame the list is empty and this call throws.
        /// </summary>
        public BlockController[] GetBlockControllerArray(BLOCK_LAYER blockLayer)
        {
            return m_block_all[(int)blockLayer];
        }

        public BossBase bossController { get { return m_bossController; } }

        public bool isBossStage { get { return m_bossController != null; } }

        public CharacterBase characterController { get { return m_characterController; } }

        public Transform tileRoot { get { return m_tileRoot; } }

        public GAME_PHASE gamePhase { get { return m_gamePhase; } }

        public FEVER_PHASE feverPhase { get { return m_feverPhase; } }

        public int feverGauge { get { return m_feverGauge; } }

        public int feverGaugeMax { get { return m_feverGaugeMax; } }

        public int feverModeTurn { get { return m_feverModeTurn; } }

        /// <summary>
        /// Picks the hidden block to reveal. While any entry with a startRespawnNumber is still
        /// short of that number, one of those entries is chosen uniformly and its count raised,
        /// which makes sure they appear first; after that the choice is weighted by prob.
        /// </summary>
        public HiddenBlockInfo GetCurrentHiddenBlock()
        {
            // Reading this property also removes the entries whose count has been reached, so the
            // list shrinks as a side effect.
            if (!IsCompleteRespawnAllHiddenBlock)
            {
                RespawnHiddenBlock respawnBlock = respawnHiddenBlocks[UnityEngine.Random.Range(0, respawnHiddenBlocks.Count)];
                respawnBlock.currentBlockNumber++;
                return respawnBlock.hiddenBlockInfo;
            }

            // Weighted pick by running sum. For example, with prob 30 and 70 and a max of 100, a
            // roll of 0 to 29 returns the first entry and 30 to 99 returns the second.
            int randomProb = UnityEngine.Random.Range(0, CurrentStageData.HiddenBlockMaxProb);
            int probSum = 0;
            foreach (HiddenBlockInfo info in CurrentStageData.HiddenBlockInfoes)
            {
                probSum += info.prob;
                if (probSum > randomProb)
                    return info;
            }

            // Reached only when the roll is at or past the sum of all prob values, for example a
            // max of 100 with probabilities adding to 80 and a roll of 85; the caller then gets no
            // block.
            return null;
        }

        /// <summary>
        /// Drops each tracked entry that has been handed out startRespawnNumber times, then reports
        /// whether none is left. An entry with startRespawnNumber 2 leaves after its second pick.
        /// </summary>
        public bool IsCompleteRespawnAllHiddenBlock
        {
            get
            {
                respawnHiddenBlocks.RemoveAll(x => x.currentBlockNumber >= x.hiddenBlockInfo.startRespawnNumber);
                return respawnHiddenBlocks.Count == 0;
            }
        }

        /// <summary>
        /// On first use, lists every hidden block entry with a startRespawnNumber above 0, each
        /// starting at a count of 0. It reads CurrentStageData, so the first read has to come after
        /// InitGame with a stage.
        /// </summary>
        public List<RespawnHiddenBlock> respawnHiddenBlocks
        {
            get
            {
                if (m_respawnHiddenBlocks == null)
                {
                    m_respawnHiddenBlocks = new List<RespawnHiddenBlock>();
                    for (int i = 0; i < CurrentStageData.HiddenBlockInfoes.Count; ++i)
                    {
                        if (CurrentStageData.HiddenBlockInfoes[i].startRespawnNumber > 0)
                            m_respawnHiddenBlocks.Add(new RespawnHiddenBlock(CurrentStageData.HiddenBlockInfoes[i], 0));
                    }
                }

                return m_respawnHiddenBlocks;
            }
        }

        /// <summary>
        /// Does nothing while fever runs. The gauge is clamped to the range 0 to m_feverGaugeMax,
        /// and reaching the cap starts fever and opens its panel. AddCombo passes the running
        /// combo, so a chain of three matches adds 1 + 2 + 3 = 6; on a 9-row board the cap is 135.
        /// </summary>
        public void AddFeverGauge(ADD_FEVER_GAUGE_TYPE type, int value)
        {
            if (m_feverPhase == FEVER_PHASE.FEVER_PLAYING)
                return;

            m_feverGauge = Mathf.Clamp(m_feverGauge + value, 0, m_feverGaugeMax);
            if (m_feverGauge >= m_feverGaugeMax)
            {
                m_feverPhase = FEVER_PHASE.FEVER_PLAYING;
                OpenHugTimeStartPanel();
            }
        }

        public void AddBlockRespawnReservation(BlockRespawnReservation respawn)
        {
            m_blockRespawnReservation.Add(respawn);
        }

        /// <summary>
        /// Runs at every turn start. Each reservation counts one more turn, and the first time
        /// CurTurn exceeds Turn, a random free normal block is exploded away and the reserved block
        /// is created in its cell. Every reservation past its turn is then dropped, including one
        /// that found no normal block to replace on that turn.
        /// </summary>
        private void OnAddTurnToBlockRespawnReservation()
        {
            for (int i = 0; i < m_blockRespawnReservation.Count; ++i)
            {
                m_blockRespawnReservation[i].AddCurrentTurn();

                if (m_blockRespawnReservation[i].CurTurn > m_blockRespawnReservation[i].Turn)
                {
                    BlockController target = GetRandomNormalBlocks();
                    if (target == null)
                        continue;

                    // The cell is read before removal so the new block takes exactly the freed
                    // position.
                    CellIndex2 cellIndex = target.CellIndex;
                    target.RemoveBlockWithExplosion(false);

                    BlockData blockData = m_blockRespawnReservation[i].BlockData;
                    CreateBlock(blockData, cellIndex,
                        BlockDataInfo.CreateBlockDataInfo(cellIndex.x, cellIndex.y, blockData.BlockDataName, blockData.HP, false, default(CellIndex2), BLOCK_LAYER.MIDDLE));
                }
            }

            m_blockRespawnReservation.RemoveAll(x => x.CurTurn > x.Turn);
        }

        /// <summary>
        /// Starts the pause-button tracking from the panel's current active state; Update flips the
        /// button and this flag when tutorial playback starts or stops.
        /// </summary>
        public override void OnAwake()
        {
            m_isPausePanelActive = m_pausePanel.activeSelf;
        }

        /// <summary>
        /// Spawns a pooled NGUI effect under the game GUI and initialises it with a start position
        /// and an amount; OnDeleteDecision passes the essence value of a match.
        /// </summary>
        public void CreateStarMovingEffect(Vector3 startPosition, int param)
        {
            GameObject effectObject = XCSingleton<XCObjectPool>.instance.CreateNGUIObject("StarMovingEffect", XCSingleton<GameGUIManager>.instance.gameObject, string.Empty);
            GUIGetNormalBlockEffectCtrl effectCtrl = effectObject.GetComponent<GUIGetNormalBlockEffectCtrl>();
            if (effectCtrl != null)
                effectCtrl.Init(startPosition, param);
        }

        /// <summary>
        /// Essence for a match: 1 for up to 4 blocks, 2 for 5, 3 for 6 to 7, 4 for 8 to 9, 5 for 10
        /// to 11 and 0 from 12 up, plus 1 when the combo is 5 or less. For example, combo 2 with 6
        /// blocks gives 3 + 1 = 4, and combo 7 with 12 blocks gives 0.
        /// </summary>
        public int GetEssenceValue(int combo, int match)
        {
            int essence = 0;

            if (match <= 4)
                essence = 1;
            else if (match <= 5)
                essence = 2;
            else if (match <= 7)
                essence = 3;
            else if (match <= 9)
                essence = 4;
            else if (match <= 11)
                essence = 5;

            if (combo <= 5)
                essence++;

            return essence;
        }

        private void Start()
        {
            IsTestMode = false;
        }

        /// <summary>
        /// Turns one random non-blank, non-special middle block into a special block of the given
        /// kind. Its colour is a random stage respawn type, or any type below BLOCK_TYPE_MAX when
        /// that list is empty. Nothing happens if no candidate exists.
        /// </summary>
        public void AddSpecialBlockByBooster(SPECIAL_BLOCK_TYPE specialBlock)
        {
            BLOCK_TYPE blockType = (m_currentStageData.RespawnBlockTypes.Count == 0)
                ? (BLOCK_TYPE)UnityEngine.Random.Range(0, (int)BLOCK_TYPE.BLOCK_TYPE_MAX)
                : m_currentStageData.RespawnBlockTypes[UnityEngine.Random.Range(0, m_currentStageData.RespawnBlockTypes.Count)];

            BlockData specialBlockData = XCSingleton<ResourceManager>.instance.GetSpecialBlockData(blockType, specialBlock);

            List<BlockController> candidates = new List<BlockController>();
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].GetBlockData().IsBlank)
                    continue;

                if (m_block_middle[i].IsSpecial)
                    continue;

                candidates.Add(m_block_middle[i]);
            }

            if (candidates.Count == 0)
                return;

            int randIdx = UnityEngine.Random.Range(0, candidates.Count);
            CellIndex2 cellIndex = candidates[randIdx].CellIndex;
            // The old block is removed before creation because CreateBlock writes the new block
            // into the slot without clearing what was there.
            candidates[randIdx].RemoveBlock(false);
            CreateBlock(specialBlockData, cellIndex, null);
        }

        /// <summary>
        /// Hits up to number distinct middle blocks with the given data name, one damage each. A
        /// block that dies is replaced by a random default block, and one that survives plays its
        /// damage animation. With 3 matching blocks and number 5, only 3 hits happen.
        /// </summary>
        public void RemoveBlockByBooster(string blockDataName, int number)
        {
            List<BlockController> targets = new List<BlockController>();
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].GetBlockData().IsBlank)
                    continue;

                if (m_block_middle[i].GetBlockData().BlockDataName == blockDataName)
                    targets.Add(m_block_middle[i]);
            }

            if (targets.Count == 0)
                return;

            for (int i = 0; i < number; ++i)
            {
                if (targets.Count == 0)
                    break;

                BlockController target = targets[UnityEngine.Random.Range(0, targets.Count)];
                CellIndex2 cellIndex = target.CellIndex;

                target.DamageToBlock(new DamageToBlockInfo(null, target.CellIndex, 1, false, QUAD_8DIRECTION.CENTER, 0, 0), false, true);

                if (target.WillBlockRemove())
                {
                    target.RemoveBlock(false);
                    target.CreateGameConditionGUIEffect(true, true);
                    CreateRandomDefaultBlock(cellIndex);
                }
                else
                {
                    target.BlockAnimation.PlayDamage();
                    target.CreateGameConditionGUIEffect(true, false);
                }

                // Removing the chosen block from the list stops the same block from being hit
                // twice.
                targets.Remove(target);
            }
        }

        /// <summary>
        /// Appends the block's type to RespawnBlockTypes. Draws that pick uniformly from this list,
        /// such as AddSpecialBlockByBooster and CreateRandomSpecialBlock, then favour that type;
        /// for example, 5 distinct types plus one repeat give it 2 chances in 6.
        /// </summary>
        public void AddDefaultBlockProbDouble(string blockDataName)
        {
            BlockData blockData = XCSingleton<ResourceManager>.instance.GetBlockData(blockDataName);
            m_currentStageData.RespawnBlockTypes.Add(blockData.BlockType);
        }

        /// <summary>
        /// Takes a pooled block object, parents it under the tile root, and initialises and
        /// positions it. It does not put the block in any layer array; CreateBlock does that.
        /// </summary>
        public BlockController CreateBlockObject(BlockData blockData, CellIndex2 cellIndex, BlockDataInfo blockDataInfo)
        {
            if (!IsValidTileXY(cellIndex))
                return null;

            string prefabName = "block";
            GameObject blockObject = XCSingleton<XCObjectPool>.instance.CreateObject(prefabName, string.Empty);
            blockObject.transform.parent = m_tileRoot;

            BlockController blockController = blockObject.GetComponent<BlockController>();
            blockController.Init(blockData, cellIndex.x, cellIndex.y, blockDataInfo);
            blockController.RefreshBlockPosition();

            return blockController;
        }

        /// <summary>
        /// Creates a block and registers it in its layer's array, adding the block's CreateScore.
        /// It refuses cells off the board, null data and slots held by a multi-cell block. A
        /// single-cell block already in the slot is overwritten in the array rather than removed,
        /// so callers clear the cell first.
        /// </summary>
        public BlockController CreateBlock(BlockData blockData, CellIndex2 cellIndex, BlockDataInfo blockDataInfo)
        {
            if (!IsValidTileXY(cellIndex))
                return null;

            if (blockData == null)
                return null;

            BlockController existBlock = GetBlockByXY(cellIndex.x, cellIndex.y, blockData.BlockLayer);
            if (existBlock != null && existBlock.GetBlockData().IsMultiBlockOccupy)
            {
                Debug.LogWarning("[Create Block] Not in null : " + cellIndex.x + "," + cellIndex.y);
                return null;
            }

            BlockController blockController = CreateBlockObject(blockData, cellIndex, blockDataInfo);
            int index = GetBlockIndex(cellIndex.x, cellIndex.y);
            GetBlockControllerArray(blockData.BlockLayer)[index] = blockController;

            m_score += blockData.CreateScore;

            return blockController;
        }

        public BlockController CreateRandomDefaultBlock(CellIndex2 cellIndex)
        {
            BlockData blockData = XCSingleton<ResourceManager>.instance.GetRandomDefaultBlockData();
            return CreateBlock(blockData, cellIndex, null);
        }

        /// <summary>
        /// Middle-layer normal blocks that have nothing in the two layers above them at the same
        /// index.
        /// </summary>
        public List<BlockController> FindAllNormalBlocks()
        {
            List<BlockController> normalBlocks = new List<BlockController>();
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].IsNormalBlock && m_block_upper[i] == null && m_block_upper_upper[i] == null)
                    normalBlocks.Add(m_block_middle[i]);
            }

            return normalBlocks;
        }

        /// <summary>
        /// Searches every layer; a block stored in several slots is listed once per slot.
        /// </summary>
        public List<BlockController> FindAllBlocksByBlockDataName(string blockName)
        {
            List<BlockController> blocks = new List<BlockController>();
            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    if (m_block_all[i][j].GetBlockData().BlockDataName == blockName)
                        blocks.Add(m_block_all[i][j]);
                }
            }

            return blocks;
        }

        public List<BlockController> FindAllSwitches()
        {
            List<BlockController> switches = new List<BlockController>();
            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    if (m_block_all[i][j].GetBlockData().IsSwitchBlock)
                        switches.Add(m_block_all[i][j]);
                }
            }

            return switches;
        }

        /// <summary>
        /// Middle layer only; out-of-range indexes give null instead of throwing.
        /// </summary>
        public BlockController GetBlockByIndex(int index)
        {
            if (index >= 0 && index < m_block_middle.Length)
                return m_block_middle[index];

            return null;
        }

        public BlockController GetBlockWithWorldPosition(Vector3 worldPosition)
        {
            return GetBlockWithWorldPosition(worldPosition, CellMargin);
        }

        /// <summary>
        /// Scans cells in index order and returns the middle block of the first cell whose box
        /// contains the point. Box edges are inclusive, so a point on a shared edge goes to the
        /// lower index. The result is null both for an empty cell that contains the point and for a
        /// point outside every box.
        /// </summary>
        public BlockController GetBlockWithWorldPosition(Vector3 worldPosition, Vector2 cellMargin)
        {
            for (int i = 0; i < MaxWidth * MaxHeight; ++i)
            {
                CellIndex2 cellIndex = GetBlockXY(i);
                if (CheckPositionInBlock(cellIndex.x, cellIndex.y, cellMargin, worldPosition))
                    return m_block_middle[i];
            }

            return null;
        }

        /// <summary>
        /// Same scan as GetBlockWithWorldPosition, but it returns the cell; (-1, -1) means the
        /// point is off the board.
        /// </summary>
        public CellIndex2 GetCellIndexWithWorldPosition(Vector3 worldPosition)
        {
            for (int i = 0; i < MaxWidth * MaxHeight; ++i)
            {
                CellIndex2 cellIndex = GetBlockXY(i);
                if (CheckPositionInBlock(cellIndex.x, cellIndex.y, CellMargin, worldPosition))
                    return cellIndex;
            }

            return new CellIndex2(-1, -1);
        }

        /// <summary>
        /// Box test around the middle-layer centre of the cell, reaching half the margin each way;
        /// with a margin of 0.66 the box spans 0.33 on each side. The z value of the point is
        /// ignored.
        /// </summary>
        public bool CheckPositionInBlock(int cellXPos, int cellYPos, Vector2 cellMargin, Vector3 worldPosition)
        {
            Vector3 blockPosition = GetBlockPosition(cellXPos, cellYPos, BLOCK_LAYER.MIDDLE);

            if (blockPosition.x - cellMargin.x / 2f <= worldPosition.x && blockPosition.x + cellMargin.x / 2f >= worldPosition.x
                && blockPosition.y - cellMargin.y / 2f <= worldPosition.y && blockPosition.y + cellMargin.y / 2f >= worldPosition.y)
                return true;

            return false;
        }

        public GUISpecialBlockGuide CurGUISpecialBlockGuide
        {
            get { return m_guiSpecialBlockGuide; }
        }

        public GUISpecialBlockGuidePlus CurGUISpecialBlockGuidePlus
        {
            get { return m_guiSpecialBlockGuidePlus; }
        }

        /// <summary>
        /// The gauge receives the new combo value, so later matches in a chain fill it faster.
        /// </summary>
        private void AddCombo()
        {
            m_combo++;
            AddFeverGauge(ADD_FEVER_GAUGE_TYPE.COMPLETE_COMBO, m_combo);
        }

        public static bool s_stopHint = false;

        /// <summary>
        /// RemoveAllSpecialBlocks detonates at most this many special blocks per call.
        /// </summary>
        private static int s_maxExplodeSpecialBlock = 1;

        private static bool s_stopGameLoop;
        /// <summary>
        /// The character animation is paused or resumed only when the value actually changes;
        /// setting the same value again only repeats the assignment.
        /// </summary>
        public static bool stopGameLoop
        {
            get { return s_stopGameLoop; }
            set 
            {
                if (s_stopGameLoop != value)
                {
                    if (value)
                        XCSingleton<GameGUIManager>.instance.PauseCharacterAnimation();
                    else
                        XCSingleton<GameGUIManager>.instance.ResumeCharacterAnimation();
                }

                s_stopGameLoop = value; 
            }
        }

        /// <summary>
        /// True while ShufflingEffect runs; Update returns early so no phase advances mid-shuffle.
        /// </summary>
        public static bool s_isShuffling = false;

        /// <summary>
        /// The cap is checked before adding, so a turn can pass 20 once: at 19, adding 5 reaches
        /// 24, and later calls that turn are ignored.
        /// </summary>
        public void AddSkillEssence(int essence)
        {
            if (m_skillEssenceInTurn > 20)
                return;

            m_skillEssenceInTurn += essence;

            if (m_characterController != null)
                m_characterController.AddEssence(essence);
        }

        #region -= Special Block Type = - 

        public static int SpecialBlockCondition = 0;                        

        #endregion

        /// <summary>
        /// How many continues the player has taken this stage; the game over popup returns the
        /// updated number, and SendStageLog reports it as retry.
        /// </summary>
        private int m_continueNumber;

        /// <summary>
        /// IDs of the boosters used, reported in the fail and log packets.
        /// </summary>
        public List<int> UsedBooster = new List<int>();

        public void AddNewSpecialBlockInfo(NewSpecialBlockInfo newSpecialBlockInfo) { m_newSpecialBlockInfo.Add(newSpecialBlockInfo); }

        public InputDelegate CurInputDelegate { get { return m_inputDelegate; } }

        public BoosterDelegate InGameBoosterDelegate { get { return m_inGameBoosterDelegate; } }

        public bool IsUsingInGameBooster { get { return (m_inGameBoosterDelegate != null); } }

        /// <summary>
        /// An in-game booster replaces normal input in Update until it is cleared. Only one can be
        /// active, so a later registration overwrites the earlier one; other boosters are kept as
        /// ready boosters.
        /// </summary>
        public void RegisterBoosterDelegate(BoosterDelegate boosterDelegate)
        {
            if (boosterDelegate == null)
                return;

            if (boosterDelegate.IsInGameBooster)
                m_inGameBoosterDelegate = boosterDelegate;
            else
                m_readyBoosterDelegate.Add(boosterDelegate);
        }

        public void ClearBoosterDelegate(BoosterDelegate boosterDelegate)
        {
            if (boosterDelegate == null)
                return;

            if (boosterDelegate.IsInGameBooster)
                m_inGameBoosterDelegate = null;
            else
                m_readyBoosterDelegate.Remove(boosterDelegate);
        }

        public void AddExitedBlock(BlockController blockController) { m_exitedBlock.Add(blockController); }

        public void AddForcedToBreakBlock(BlockController block) { m_forcedToBreakBlock.Add(block); }

        public void AddBlockedToMoveCell(CellIndex2 target) { m_blockedToMoveCell.Add(target); }

        public void RemoveBlockedToMoveCell(CellIndex2 target) { m_blockedToMoveCell.Remove(target); }

        public bool IsBlockedToMoveCell(CellIndex2 target) { return m_blockedToMoveCell.Exists(x => x == target); }

        public void AddBombingBlock(DamageToBlockInfo info) { m_bombingIndexes.Add(info); }

        /// <summary>
        /// Puts a block on exactly one pending list: m_removedBlocks if it will disappear or is
        /// marked to exit, otherwise m_damagedBlocks if it took damage; blocks in neither state are
        /// ignored. Score is added only the first time a block joins a list, as base score times
        /// the combo times the block's damage count, each factor at least 1. Score 10, combo 3 and
        /// 2 damage give 60.
        /// </summary>
        public void AddDamagedBlock(BlockController blockController)
        {
            bool addScore = false;

            if (blockController.WillBlockRemove() || blockController.IsCheckedToExit)
            {
                if (!m_removedBlocks.Exists(x => x == blockController))
                {
                    m_removedBlocks.Add(blockController);
                    addScore = true;
                }
            }
            else if (blockController.IsDamagedBlock())
            {
                if (!m_damagedBlocks.Exists(x => x == blockController))
                {
                    m_damagedBlocks.Add(blockController);
                    addScore = true;
                }
            }

            if (addScore)
            {
                int plusScore = blockController.GetBlockData().Score * Mathf.Max(1, m_combo) * Mathf.Max(1, blockController.DamageCount);
                m_score += plusScore;
                blockController.SetScore(plusScore);
            }
        }

        // 한번 지울 블록들, 지워지지 않은 블록들까지 포함해 모두 초기화(턴이 끝나면 필요함)	
        public void ClearAllCheckedToRemoveFlag()
        {
            // Covers every layer, not only the middle one, because a limit-pickup search in
            // GetMatchedBlock flags blocks found through another layer's array.
            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    m_block_all[i][j].ClearCheckedToRemoveFlag();
                }
            }
        }

        /// <summary>
        /// Clears only the blocks reachable through the preview array; it is used after
        /// preview-based match checks.
        /// </summary>
        public void ClearAllCheckedToRemoveFlagInPreview()
        {
            for (int i = 0; i < m_block_middle_preview.Length; ++i)
            {
                if (m_block_middle_preview[i] == null)
                    continue;

                m_block_middle_preview[i].ClearCheckedToRemoveFlag();
            }
        }

        /// <summary>
        /// Counts matching slots across all layers, so a block occupying several cells counts once
        /// per cell. The CURRENT_BLOCK_NUMBER respawn condition compares this count with IntParam.
        /// </summary>
        public int GetCurrentBlockCount(string blockName)
        {
            int count = 0;

            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    if (m_block_all[i][j].GetBlockData().BlockDataName == blockName)
                        count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Hands out each non-null entry once, in list order, marking it by setting its count to 1.
        /// When every entry has been used it returns null, and OnDropBlock falls back to a random
        /// default block.
        /// </summary>
        public RespawnConditionInfo GetRespawnBlockDataInOrder(List<RespawnConditionInfo> respawnConditionInfo)
        {
            for (int i = 0; i < respawnConditionInfo.Count; ++i)
            {
                if (respawnConditionInfo[i] == null)
                    continue;

                if (respawnConditionInfo[i].CurrentRespawnCount >= 1)
                    continue;

                respawnConditionInfo[i].CurrentRespawnCount = 1;

                return respawnConditionInfo[i];
            }

            return null;
        }

        /// <summary>
        /// Keeps the entries whose count still allows a respawn and whose condition holds now, then
        /// makes a weighted pick. CURRENT_BLOCK_NUMBER needs an exact count, the turn and
        /// block-tally conditions need at least IntParam, and NONE always qualifies.
        /// </summary>
        public RespawnConditionInfo GetRespawnBlockData(List<RespawnConditionInfo> respawnConditionInfo)
        {
            List<RespawnConditionInfo> respawnConditionList = new List<RespawnConditionInfo>();
            int totalProbability = 0;
            for (int i = 0; i < respawnConditionInfo.Count; ++i)
            {
                if (respawnConditionInfo[i] == null)
                    continue;

                if (!respawnConditionInfo[i].IsValidRespawnCount)
                    continue;

                bool isRespawn = false;

                if (respawnConditionInfo[i].Type == RESPAWN_CONDITION.CURRENT_BLOCK_NUMBER)
                {
                    if (GetCurrentBlockCount(respawnConditionInfo[i].BlockDataInfo.BlockDataName) == respawnConditionInfo[i].IntParam)
                        isRespawn = true;
                }
                else if (respawnConditionInfo[i].Type == RESPAWN_CONDITION.CURRENT_TURN_NUMBER)
                {
                    if (m_gameCondition.CurrentTurn >= respawnConditionInfo[i].IntParam)
                        isRespawn = true;
                }
                else if (respawnConditionInfo[i].Type == RESPAWN_CONDITION.DAMAGED_BLOCK_NUMBER)
                {
                    if (m_gameCondition.GetBreakedBlockCount(respawnConditionInfo[i].BlockDataInfo.BlockDataName) >= respawnConditionInfo[i].IntParam)
                        isRespawn = true;
                }
                else if (respawnConditionInfo[i].Type == RESPAWN_CONDITION.DESTROYED_BLOCK_NUMBER)
                {
                    if (m_gameCondition.GetDestroyedBlockCount(respawnConditionInfo[i].BlockDataInfo.BlockDataName) >= respawnConditionInfo[i].IntParam)
                        isRespawn = true;
                }
                else if (respawnConditionInfo[i].Type == RESPAWN_CONDITION.EXITED_BLOCK_NUMBER)
                {
                    if (m_gameCondition.GetExitedBlockCount(respawnConditionInfo[i].BlockDataInfo.BlockDataName) >= respawnConditionInfo[i].IntParam)
                        isRespawn = true;
                }
                else if (respawnConditionInfo[i].Type == RESPAWN_CONDITION.NONE)
                {
                    isRespawn = true;
                }

                if (isRespawn)
                {
                    totalProbability += respawnConditionInfo[i].RespawnProbability;
                    respawnConditionList.Add(respawnConditionInfo[i]);
                }
            }

            // With eligible probabilities 20 and 60 the total is 80, so rolls 0 to 19 pick the
            // first entry and 20 to 79 the second. With nothing eligible the total is 0,
            // Random.Range(0, 0) returns 0, the loop has no entries and the result is null.
            int respawnProb = UnityEngine.Random.Range(0, totalProbability);
            int probSum = 0;

            for (int i = 0; i < respawnConditionList.Count; ++i)
            {
                if (respawnConditionList[i] == null)
                    continue;

                probSum += respawnConditionList[i].RespawnProbability;

                if (probSum > respawnProb)
                {
                    // Only the chosen entry's count rises, and IsValidRespawnCount checks that
                    // count on later draws.
                    respawnConditionList[i].CurrentRespawnCount++;
                    return respawnConditionList[i];
                }
            }

            return null;
        }

        public void ActiveAllBlockLine()
        {

        }

        public void DeactiveAllBlockLine()
        {

        }

        /// <summary>
        /// Rebuilds preview state from the middle layer. The preview array is emptied first, stale
        /// single-cell entries are dropped from the middle array, and each remaining block is told
        /// its preview cell again, optionally also snapping to its cell position.
        /// </summary>
        public void RefreshAllBlockMiddlePreview(bool refeshBlockPosition = true)
        {
            for (int i = 0; i < m_block_middle_preview.Length; ++i)
                m_block_middle_preview[i] = null;

            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].GetBlockData().IsMultiBlockOccupy == false)
                {
                    // A single-cell block whose own index differs from this slot has moved away,
                    // so the slot is cleared. Multi-cell blocks sit in slots other than their own
                    // index by design, so they are kept.
                    if (m_block_middle[i].CellIndex.Index != i)
                    {
                        m_block_middle[i] = null;
                        continue;
                    }
                }

                m_block_middle[i].SetPreviewBlockIndex(m_block_middle[i].PreviewCellIndex);
                if (refeshBlockPosition)
                    m_block_middle[i].RefreshBlockPosition();
            }
        }

        public void RefreshAllBlockAnimations()
        {
            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    m_block_all[i][j].RefreshAnimationStatus();
                }
            }
        }

        /// <summary>
        /// Scans from the highest index down, which starts at the top-right cell because rows grow
        /// upward, and kills the first special block not already damaged, up to
        /// s_maxExplodeSpecialBlock per call. Each kill is queued with AddDamagedBlock and counts
        /// as a combo. The return value says whether an undamaged special block was found, even if
        /// DamageToBlockToDie reported no kill.
        /// </summary>
        private bool RemoveAllSpecialBlocks()
        {
            int count = 0;
            bool isExistSpecialBlock = false;
            for (int i = m_block_middle.Length - 1; i >= 0; --i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].IsSpecial && !m_block_middle[i].IsDamaged)
                {
                    if (m_block_middle[i].DamageToBlockToDie())
                    {
                        AddDamagedBlock(m_block_middle[i]);
                        AddCombo();

                        if (isBossStage == false)
                            XCSingleton<GameGUIManager>.instance.PlayCharacterAnimation(CHARACTER_ANIM_NAME.COMBO, m_combo);
                    }
                    isExistSpecialBlock = true;
                    count++;
                    if (count >= s_maxExplodeSpecialBlock)
                        break;
                }
            }

            return isExistSpecialBlock;
        }

        /// <summary>
        /// During the end-of-stage phase, this keeps the flow in DELETEBLOCKS while any special
        /// block remains, damaged or not.
        /// </summary>
        private bool IsExistAnySpecialBlock()
        {
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].IsSpecial)
                    return true;
            }

            return false;
        }

        public void DisableCreateSpecialBlock()
        {
            m_isAvailableToCreateSpecialBlock = false;
        }

        public static bool cashShopPause = false;
        public static bool packageShopPause = false;

        /// <summary>
        /// Either shop flag blocks Pause; StartGame clears both.
        /// </summary>
        public static bool blockPause { get { return cashShopPause || packageShopPause; } }

        private void LateUpdate()
        {
        }

        /// <summary>
        /// Counts idle input time and, after more than 5 seconds, shows the hint once: target cells
        /// light up and each hinted block rocks 0.1 units toward its paired target in a ping-pong
        /// tween. m_hintFromBlocks[i] is paired with m_hintToCells[i], and IsExistWillMatchedBlock
        /// fills the two lists one-to-one. The special-block hint shows only when no swap hint
        /// exists.
        /// </summary>
        private void StartHintEffect()
        {
            if (m_boredTime != -1)
            {
                m_boredTime += Time.deltaTime;

                if (m_boredTime > 5)
                {
                    // Setting -1 stops further counting, so the hint starts only once until
                    // StopHintEffect resets the timer.
                    m_boredTime = -1;

                    for (int i = 0; i < m_hintToCells.Count; ++i)
                        m_grid[m_hintToCells[i].Index].HintGridOn();

                    for (int i = 0; i < m_hintFromBlocks.Count; ++i)
                    {
                        // The block at position i is nudged toward the target cell at the same
                        // position in m_hintToCells.
                        Vector3 direction = m_grid[m_hintToCells[i].Index].transform.position - m_hintFromBlocks[i].SelfTransform.position;
                        // z is set before normalising, so the nudge has a small z part and its x-y
                        // part is slightly shorter than 0.1.
                        direction.z = -0.1f;
                        direction.Normalize();

                        iTween.MoveTo(m_hintFromBlocks[i].SelfGameObject,
                            iTween.Hash("position", m_hintFromBlocks[i].SelfTransform.position + (direction * 0.1f),
                                        "time", 0.5f,
                                        "easetype", iTween.EaseType.easeOutQuad,
                                        "looptype", iTween.LoopType.pingPong));

                        m_grid[m_hintFromBlocks[i].CellIndex.Index].HintMoveOn();
                    }

                    if (m_hintToCells.Count == 0 && m_hintFromBlocks.Count == 0)
                    {
                        if (m_hintSpecialBlock != null)
                            m_grid[m_hintSpecialBlock.CellIndex.Index].HintMoveOn();
                    }
                }
            }
        }

        /// <summary>
        /// Called on each frame of a drag: the idle time starts again, so the hint cannot start on
        /// a block while the swap this drag begins is still moving it.
        /// </summary>
        private void StopHintEffect()
        {
            // Hint visuals are undone only if the hint was showing. The hint lists are kept, so
            // the same hint can return after another 5 idle seconds.
            bool isHintShown = m_boredTime == -1;
            m_boredTime = 0.0f;

            if (isHintShown)
            {
                for (int i = 0; i < m_hintToCells.Count; ++i)
                    m_grid[m_hintToCells[i].Index].HintGridOff();

                for (int i = 0; i < m_hintFromBlocks.Count; ++i)
                {
                    iTween.Stop(m_hintFromBlocks[i].SelfGameObject);
                    m_hintFromBlocks[i].RefreshBlockPosition();
                    m_grid[m_hintFromBlocks[i].CellIndex.Index].HintMoveOff();
                }
            }
        }

        /// <summary>
        /// Per-frame phase machine. The phase checks are separate if statements in flow order, so a
        /// phase entered by one block is handled by the next block in the same frame; for example,
        /// when input ends the state moves to DELETEDECISION and match finding starts at once.
        /// </summary>
        private void Update()
        {            
            if (gamePhase == GAME_PHASE.NOT_AVAILABLE)
                return;

            // The pause button is hidden while a tutorial plays and shown otherwise.
            // m_isPausePanelActive records what was last applied, so SetActive runs only on a
            // change.
            if (XCSingleton<MagneticPuzzle.GameTutorial.TutorialManager>.instance.IsPlaying)
            {
                if (m_isPausePanelActive)
                {
                    m_pauseButton.SetActive(false);
                    m_isPausePanelActive = false;
                }
            }
            else
            {
                if (false == m_isPausePanelActive)
                {
                    m_pauseButton.SetActive(true);
                    m_isPausePanelActive = true;
                }
            }

            // These early returns also skip UpdateGameCondition and the observer phase update at
            // the end of the frame.
            if (guiBlockGameLoop)
                return;

            if (stopGameLoop)
                return;

			if (s_isShuffling)
				return;

            // Play begins with a match pass once StartGame has run and the observers have finished
            // the ready-booster and wait-for-start work. Because m_isFirstTurn is still true, a
            // board with no matches goes from there straight to TURNEND.
            if (m_gamePhase == GAME_PHASE.WAITFORSTART && m_isGameStarted && (XCSingleton<ObserverManager>.instance.OnUpdateUseReadyBoosterPhase() && XCSingleton<ObserverManager>.instance.OnUpdateWaitForStartPhase()))
            {
                ChangeGamePhase(GAME_PHASE.DELETEDECISION);
            }
            
            // TURNSTART waits for the observers and any character skill before allowing input;
            // TURNEND waits for the observers before the next turn starts.
            if (m_gamePhase == GAME_PHASE.TURNSTART && (XCSingleton<ObserverManager>.instance.OnUpdateTurnStartPhase() && XCSingleton<ObserverManager>.instance.OnUpdateCharacterSkillPhase()))
            {
                ChangeGamePhase(GAME_PHASE.INPUTABLE);
            }

            if (m_gamePhase == GAME_PHASE.TURNEND && XCSingleton<ObserverManager>.instance.OnUpdateTurnEndPhase())
            {
                ChangeGamePhase(GAME_PHASE.TURNSTART);
            }
            
            if (m_gamePhase == GAME_PHASE.INPUTABLE)
            {
                // The idle hint runs only when nothing is being dragged; each drag frame resets
                // the timer.
                if (!s_stopHint)
                {
                    if (m_inputDelegate.draggingBlocks.Count == 0)
                        StartHintEffect();
                    else
                        StopHintEffect();
                }
                
                // The counters for the coming chain restart on every input frame.
                m_combo = 0;
                m_blockNumber = 0;

                m_idleAnimPlayTime += Time.deltaTime;

                if (m_idleAnimPlayTime > 3.0f)
                {
                    m_idleAnimPlayTime = 0.0f;
                    RandomPlayBlockIdleAnim();
                }

                // An active in-game booster takes input over from the normal swipe handler; both
                // share the InputDelegate interface.
                InputDelegate currentInputDelegate = (m_inGameBoosterDelegate == null) ? m_inputDelegate : m_inGameBoosterDelegate;
                currentInputDelegate.UpdateInput();

                // End of input: the state moves to match finding, blocks and grid marks snap back,
                // and the input handler finishes. The hint is then fully cleared so
                // IsExistWillMatchedBlock starts from scratch next turn.
                if (currentInputDelegate.IsEndInput)
                {                    
                    CurGUISpecialBlockGuide.DeactiveGuideBubble();
                    ChangeGamePhase(GAME_PHASE.DELETEDECISION);
                    RefreshBlockPosition();
                    UnselectAllGrids();
                    OffAllExplosionMark();

                    currentInputDelegate.FinishInput();

                    for (int i = 0; i < m_hintToCells.Count; ++i)
                        m_grid[m_hintToCells[i].Index].HintGridOff();

                    for (int i = 0; i < m_hintFromBlocks.Count; ++i)
                    {
                        iTween.Stop(m_hintFromBlocks[i].SelfGameObject);
                        m_grid[m_hintFromBlocks[i].CellIndex.Index].HintMoveOff();
                    }

                    // The special-block hint has its own cell mark, which also has to be turned
                    // off.
                    if (m_hintSpecialBlock != null)
                        m_grid[m_hintSpecialBlock.CellIndex.Index].HintMoveOff();

                    m_hintToCells.Clear();
                    m_hintFromBlocks.Clear();
                    m_hintSpecialBlock = null;

                    // Only non-null values are kept, so an earlier value survives if the handler
                    // reports none.
                    if (currentInputDelegate.DraggingCenterBlock != null)
                        m_draggingCenterBlock = currentInputDelegate.DraggingCenterBlock;

                    if (currentInputDelegate.TargetCenterBlock != null)
                        m_targetCenterBlock = currentInputDelegate.TargetCenterBlock;
                }                
            }

            // Match finding. After the stage ends, special blocks are used up first, then the
            // remaining matches, and only then comes GAMEEND with the clear coroutine. During
            // play, a match leads to DELETEBLOCKS. Otherwise the first turn ends at once, a later
            // turn runs AFTERDROP once, and after that the turn ends unless observers still hold
            // forced breaks.
            if (m_gamePhase == GAME_PHASE.DELETEDECISION)
            {
                // Selections made by skills during one step are forgotten on every decision frame,
                // so GetNormalBlockList can pick those blocks again.
                m_selectedBlock.Clear();
                m_inputDelegate.UpdateBlockFace();

                ActiveAllBlockLine();

                if (m_isGameEnd)
                {
                    // OnDeleteBlock detonates the specials one per interval while the state is
                    // DELETEBLOCKS; the grid marks are cleared so none stay on screen.
                    if (IsExistAnySpecialBlock())
                    {
                        ChangeGamePhase(GAME_PHASE.DELETEBLOCKS);
                        UnselectAllGrids();
                        OffAllExplosionMark();
                        return;
                    }
                    else
                    {
                        if (OnDeleteDecision())     // 매치로 지워질 블록 판단
                        {
                            ChangeGamePhase(GAME_PHASE.DELETEBLOCKS);
                        }
                        else
                        {
                            ChangeGamePhase(GAME_PHASE.GAMEEND);

                            if (XCSingleton<GameGUIManager>.instance.m_backgroundController != null && XCSingleton<GameGUIManager>.instance.m_backgroundController.m_backgroundObject != null)
                            {
                                XCSingleton<GameGUIManager>.instance.m_backgroundController.m_backgroundObject.FinishSkyAnimator();
                            }
                            // The clear panel opens from this coroutine once the observers finish
                            // the clear sequence.
                            StartCoroutine(GameClearFinish());
                            return;
                        }
                    }
                }
                else
                {
                    if (OnDeleteDecision())     // 매치로 지워질 블록 판단
                    {
                        ChangeGamePhase(GAME_PHASE.DELETEBLOCKS);
                    }
                    else
                    {
                        ActiveAllBlockLine();

                        if (m_isFirstTurn)
                        {
                            ChangeGamePhase(GAME_PHASE.TURNEND);
                        }
                        else
                        {
                            if (m_activeAfterDrop)
                            {
                                m_activeAfterDrop = false;
                                ChangeGamePhase(GAME_PHASE.AFTERDROP);
                            }
                            else
                            {
                                // Observers decide whether the after-drop work is over; if it is
                                // not, DELETEBLOCKS runs again for their forced breaks.
                                if (XCSingleton<ObserverManager>.instance.OnFinishAfterDrop())
                                {
                                    ChangeGamePhase(GAME_PHASE.TURNEND);
                                }
                                else
                                {
                                    // 강제로 블록 깨트림 예외
                                    ChangeGamePhase(GAME_PHASE.DELETEBLOCKS);
                                }
                            }
                        }
                    }
                }
            }

            // After-drop motion. Nothing moves until the observers allow it, and every block's
            // AfterDropMoving has to report done before matching runs again.
            if (m_gamePhase == GAME_PHASE.AFTERDROP)
            {
                DeactiveAllBlockLine();

                if (XCSingleton<ObserverManager>.instance.OnUpdateAfterDrop())
                {
                    // Once every block has settled, new matches go back to deletion; otherwise the
                    // turn ends if the observers are finished.
                    if (OnAfterDropMoving())
                    {
                        if (OnDeleteDecision())
                        {
                            ChangeGamePhase(GAME_PHASE.DELETEBLOCKS);
                        }
                        else if (XCSingleton<ObserverManager>.instance.OnFinishAfterDrop())
                        {
                            ChangeGamePhase(GAME_PHASE.TURNEND);
                        }
                        else
                        {
                            // 강제로 블록 깨트림 예외
                            ChangeGamePhase(GAME_PHASE.DELETEBLOCKS);
                        }                        
                    }
                }
            }

            // All four steps run every frame without short-circuiting, so explosions, falling and
            // skills progress together. Matching runs again only when all four report done.
            if (m_gamePhase == GAME_PHASE.DELETEBLOCKS)
            {
                bool isWaitDeletingSync = OnDeleteBlock();

                bool isDropSync = OnDropBlock();

                bool isSkillComplete = XCSingleton<ObserverManager>.instance.OnUpdateCharacterSkillPhase();

                bool isDeleteBlocksSync = XCSingleton<ObserverManager>.instance.OnUpdateDeleteBlocksPhase();

                if (isWaitDeletingSync && isDropSync && isSkillComplete && isDeleteBlocksSync)
                {
                    ChangeGamePhase(GAME_PHASE.DELETEDECISION);
                }
            }

            // Game conditions are updated on every active frame; the update is skipped once the
            // stage has ended.
            UpdateGameCondition();

            XCSingleton<ObserverManager>.instance.OnUpdatePhae(m_gamePhase);
        }

        /// <summary>
        /// One match pass over the middle layer. Each block not yet decided starts a match search,
        /// and a qualifying group damages its cells, may queue a special block, and adds a combo
        /// and an essence effect. Pending exits, forced breaks and bomb hits are applied next. If
        /// anything was deleted, every block on the board goes through AddDamagedBlock for scoring,
        /// followed by star, friend and combo feedback. The return value tells the caller whether
        /// to go to DELETEBLOCKS.
        /// </summary>
        private bool OnDeleteDecision()
        {
            ClearDeletingTag();
            bool isOnDelete = false;
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                // Blocks already decided to be removed, for instance by a group found from an
                // earlier cell, do not start another search.
                if (m_block_middle[i].IsDecidedToRemove)
                    continue;

                List<CellIndex2> matchedList = new List<CellIndex2>();

                // The returned size counts stacked blocks through StackCount, and matchedList
                // receives the group's cells.
                int maxMatch = CheckBlockMatched(m_block_middle[i].XPos, m_block_middle[i].YPos, m_block_middle[i].BlockType, matchedList);

                if (maxMatch >= MatchBlockNumber)
                {
                    // set center block
                    BlockController centerBlock = m_block_middle[i];

                    // By default the special block goes on the first scanned cell, which is the
                    // lowest index in the group. If the group contains the dragged or target
                    // block, the special goes on that block instead; when it contains both,
                    // whichever comes later in matchedList wins, and the group's blocks play the
                    // dragging explosion effect.
                    if (m_draggingCenterBlock != null || m_targetCenterBlock != null)
                    {
                        bool isExistNewCenterBlock = false;
                        for (int n = 0; n < matchedList.Count; ++n)
                        {
                            BlockController curBlock = GetBlockByIndex(matchedList[n].Index);
                            if (curBlock == null)
                                continue;

                            if (curBlock == m_draggingCenterBlock || curBlock == m_targetCenterBlock)
                            {
                                centerBlock = curBlock;
                                isExistNewCenterBlock = true;
                            }
                        }

                        if (isExistNewCenterBlock)
                        {
                            for (int n = 0; n < matchedList.Count; ++n)
                            {
                                BlockController curBlock = GetBlockByIndex(matchedList[n].Index);
                                if (curBlock == null)
                                    continue;

                                curBlock.CheckDraggingExplosionEffect();
                            }
                        }
                    }

                    List<BlockController> damageToBlockList = new List<BlockController>();
                    Vector3 centerPos = Vector3.zero;
                    // Every matched cell is damaged through all of its layers. The list gathers,
                    // in order, the blocks that actually took damage, for the staggered explosions
                    // and the fly-to-centre effect.
                    for (int j = 0; j < matchedList.Count; ++j)
                    {
                        centerPos += GetBlockPosition(matchedList[j].x, matchedList[j].y);

                        DamageToBlock(BLOCK_LAYER.MIDDLE,
                            matchedList[j].Index,
                            new DamageToBlockInfo(
                                (m_block_middle[i]).GetBlockData(), // 어떤 스펙셜 블록에 맞을 지 정할 수 잇음
                                matchedList[j], // 이 블록이 가지고 있는 쿼드 데미지 방향
                                1,
                                false,
                                    QUAD_8DIRECTION.CENTER, 0, 0
                                    ),
                            false,
                            damageToBlockList);
                    }

                    // matchedList holds at least the starting cell whenever the group qualified,
                    // so the count is never zero; three cells at x 0.33, 0.99 and 1.65 average to
                    // 0.99.
                    centerPos /= matchedList.Count;

                    for (int n = 0; n < damageToBlockList.Count; ++n)
                    {
                        if (damageToBlockList[n] == null)
                            continue;

                        // Explosions are staggered by 0.05 seconds per position, so the fifth
                        // damaged block waits 0.2 seconds longer than the first.
                        damageToBlockList[n].AddAfterExplosionDuration(0.05f * n);
                    }

                    // Add Special Block
                    if (IsGameEnd == false && IsCreateSpecialBlock && m_isAvailableToCreateSpecialBlock)
                    {
                        NewSpecialBlockInfo newSpecialBlockInfo = CreateSpecialBlock(
                            maxMatch,
                            centerBlock,
                            matchedList);

                        if (newSpecialBlockInfo != NewSpecialBlockInfo.Null)
                        {
                            m_newSpecialBlockInfo.Add(newSpecialBlockInfo);

                            for (int j = 0; j < damageToBlockList.Count; ++j)
                            {
                                BlockController blockController = damageToBlockList[j];
                                if (blockController == null)
                                    continue;

                                // The normal blocks in the group fly to the special block's cell
                                // over half a second.
                                if (blockController.IsNormalBlock)
                                    blockController.SetIsMakingSpecialBlock(true, centerBlock.SelfTransform.position, 0.5f);
                            }
                        }
                    }

                    if (m_isAvailableToCreateSpecialBlock == false)
                        m_isAvailableToCreateSpecialBlock = true;

                    isOnDelete = true;

                    AddCombo();

                    // Sums matched counts over the chain; the last pass, the one with no match,
                    // shows the total through ShowMatchSpecialEffect.
                    m_blockNumber += maxMatch;

                    // The essence star effect appears only when a card is equipped.
                    if (XCSingleton<UserDataManager>.instance.UserData.EquippedCard > 0)
                        CreateStarMovingEffect(centerPos, GetEssenceValue(m_combo, maxMatch));


                }
            }

            // Cleared so that cascades later in the chain use the default centre.
            m_draggingCenterBlock = null;
            m_targetCenterBlock = null;

            // The checked flags left by the match searches are removed before the next search.
            ClearAllCheckedToRemoveFlag();

            // Blocks that reached an exit are processed now and count as a deletion even if no
            // match happened.
            if (m_exitedBlock.Count > 0)
            {
                for (int i = 0; i < m_exitedBlock.Count; ++i)
                {
                    if (m_exitedBlock[i] == null)
                        continue;

                    m_exitedBlock[i].CheckBlockToExit();
                }
                
                isOnDelete = true;                
                m_exitedBlock.Clear();
            }            

            // DamageToBlock kills each forced block directly when it finds it in a layer, and the
            // whole batch adds one combo.
            if (m_forcedToBreakBlock.Count > 0)
            {
                for (int i = 0; i < m_forcedToBreakBlock.Count; ++i)
                {
                    if (m_forcedToBreakBlock[i] == null)
                        continue;

                    DamageToBlock(BLOCK_LAYER.MIDDLE,
                        m_forcedToBreakBlock[i].CellIndex.Index,
                        new DamageToBlockInfo(null, m_forcedToBreakBlock[i].CellIndex, 1, true, QUAD_8DIRECTION.CENTER, 0, 0), forcedToBreakBlock: m_forcedToBreakBlock[i]);
                }

                AddCombo();

                isOnDelete = true;
                m_forcedToBreakBlock.Clear();
            }

            // Bomb hits that BombingBlock queued during input are applied now. A bombed cell that
            // ends up decided plays its in-game booster effect and then clears it, and the batch
            // adds one combo.
            if (m_bombingIndexes.Count > 0)
            {
                for (int i = 0; i < m_bombingIndexes.Count; ++i)
                {
                    DamageToBlock(BLOCK_LAYER.MIDDLE,
                        m_bombingIndexes[i].TargetIndex.Index,
                        m_bombingIndexes[i]
                        );

                    BlockController currentBlock = GetBlockByIndex(m_bombingIndexes[i].TargetIndex.Index);
                    if (currentBlock != null && currentBlock.IsDecidedToRemove == true)
                    {
                        currentBlock.DoInGameBoosterEffect();
                        currentBlock.ClearInGameBoosterEffect();
                    }
                }

                AddCombo();

                isOnDelete = true;
                m_bombingIndexes.Clear();
            }

            // Every slot on every layer is offered to AddDamagedBlock, which scores only the
            // blocks that will disappear, exit or took damage, each once.
            if (isOnDelete)
            {
                ClearDeletingTag();
                // prevScore lets the star and friend checks see which thresholds this pass
                // crossed.
                int prevScore = m_score;

                for (int i = 0; i < m_block_all.Count; ++i)
                {
                    BlockController[] blockControllers = m_block_all[i];
                    for (int j = 0; j < blockControllers.Length; ++j)
                    {
                        if (blockControllers[j] == null)
                            continue;

                        AddDamagedBlock(blockControllers[j]);
                    }
                }

                // A star threshold crossed by this pass plays the star celebration instead of the
                // combo animation, except on boss stages.
                int star = gameStageData.GetStar(prevScore);
                int newStar = gameStageData.GetStar(m_score);
                if (newStar > star)
                {
                    if (!XCSingleton<GameManager>.instance.isBossStage)
                    {
                        XCSingleton<GameGUIManager>.instance.CreateStarBackground(newStar);
                        XCSingleton<GameGUIManager>.instance.PlayCharacterAnimation(CHARACTER_ANIM_NAME.STAR);
                    }
                }
                else if (m_combo > 0)
                {
                    XCSingleton<GameGUIManager>.instance.PlayCharacterAnimation(CHARACTER_ANIM_NAME.COMBO, m_combo);
                }

                // Shows a friend whose score this pass overtook, at most once per friend.
                FriendInfo passedFriend = GetPassedFriend(prevScore, m_score);
                if (passedFriend != null && !m_passedFriendInfo.Contains(passedFriend))
                {
                    XCSingleton<GameGUIManager>.instance.CreateFriendObject(passedFriend);
                    m_passedFriendInfo.Add(passedFriend);
                }

                if (m_combo > 0)
                {
                    // Combo sounds exist for levels 1 to 12, so combo 15 plays the level-12 clip.
                    int comboMin = Mathf.Clamp(m_combo, 1, 12);
                    XCSingleton<SoundManager>.instance.PlaySoundClip("cascade_" + comboMin);
                }

                return true;
            }
            else
            {
                // No deletion ends the chain. The chain's total block count is shown, unless the
                // stage has ended, and the character returns to the idle animation for the current
                // fever phase.
                if (!m_isGameEnd)
                    XCSingleton<GameGUIManager>.instance.ShowMatchSpecialEffect(m_blockNumber);
                XCSingleton<GameGUIManager>.instance.PlayCharacterAnimation(CHARACTER_ANIM_NAME.IDLE, (int)m_feverPhase);
            }

            return false;
        }

        /// <summary>
        /// Steps every pending removal and damage until each has finished its deleting and
        /// explosion stages. A finished removal leaves the board and a finished damage clears its
        /// turn flags; either one frees its list slot by setting it to null and places any pending
        /// special block for that cell. Only when every entry is done are the lists and all blocks'
        /// turn flags cleared and true returned.
        /// </summary>
        private bool OnDeleteBlock()
        {
            DeactiveAllBlockLine();

            if (m_isGameEnd)
            {
                // After the stage ends, one special block is detonated each time more than 0.2
                // seconds have built up.
                m_removeSpecialBlockTime += Time.deltaTime;
                if (m_removeSpecialBlockTime > m_removeSpecialBlockDuration)
                {
                    m_removeSpecialBlockTime = 0;

                    RemoveAllSpecialBlocks();
                }
            }

            bool isDeleteComplete = true;
            for (int i = 0; i < m_removedBlocks.Count; ++i)
            {
                if (m_removedBlocks[i] == null)
                    continue;

                if (m_removedBlocks[i].DeletingBlock())
                {
                    if (m_removedBlocks[i].ExplosionBlock(true))
                    {
                        CellIndex2 idx = m_removedBlocks[i].CellIndex;
                        m_removedBlocks[i].RemoveBlock(false);
                        // A null entry counts as finished on later frames.
                        m_removedBlocks[i] = null;

                        CreateSpecialBlockObject(idx);
                    }
                    else
                    {
                        isDeleteComplete = false;
                    }
                }
                else
                {
                    isDeleteComplete = false;
                }
            }

            for (int i = 0; i < m_damagedBlocks.Count; ++i)
            {
                if (m_damagedBlocks[i] == null)
                    continue;

                if (m_damagedBlocks[i].DeletingBlock())
                {
                    if (m_damagedBlocks[i].ExplosionBlock(false))
                    {
                        CellIndex2 idx = m_damagedBlocks[i].CellIndex;
                        m_damagedBlocks[i].ClearFlagsWhenTurnEnd();
                        m_damagedBlocks[i] = null;
                        CreateSpecialBlockObject(idx);
                    }
                    else
                    {
                        isDeleteComplete = false;
                    }
                }
                else
                {
                    isDeleteComplete = false;
                }
            }

            if (isDeleteComplete)
            {
                m_damagedBlocks.Clear();
                m_removedBlocks.Clear();
                m_newSpecialBlockInfo.Clear();

                for (int i = 0; i < m_block_all.Count; ++i)
                {
                    for (int j = 0; j < m_block_all[i].Length; ++j)
                    {
                        if (m_block_all[i][j] == null)
                            continue;

                        m_block_all[i][j].ClearFlagsWhenTurnEnd();
                    }
                }
            }
            return isDeleteComplete;
        }

        /// <summary>
        /// True only when every middle block reports its after-drop motion finished; the scan runs
        /// from the top row down.
        /// </summary>
        private bool OnAfterDropMoving()
        {
            bool isComplete = true;
            for (int i = m_block_middle.Length - 1; i >= 0; --i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (!m_block_middle[i].AfterDropMoving())
                {
                    isComplete = false;
                }
            }
            return isComplete;
        }

        /// <summary>
        /// Places the first queued special block whose cell matches. A block still in that cell is
        /// first taken off the pending removal and damage lists, so OnDeleteBlock does not keep
        /// waiting on it, and then removed. On a boss stage the new special block is passed to the
        /// boss's DoStun.
        /// </summary>
        private void CreateSpecialBlockObject(CellIndex2 targetCell)
        {
            for (int i = 0; i < m_newSpecialBlockInfo.Count; ++i)
            {
                if (targetCell == m_newSpecialBlockInfo[i].cellIndex)
                {
                    if (m_block_middle[targetCell.Index] != null)
                    {
                        // 이 블록이 deleting중인 지 확인 하여 필요한 경우 타일 작동을 멈춤
                        // 특정 조건에서 블록이 깨질 때, 생성되는 스페셜 블록이 깨진 블록 타일의 작동 중 생성되는 일 발생
                        // 블록 고갈 상황에서 이런 일이 벌어지면 게임을 진행할 수 없는 상태가 될 수 있음
                        // 이를 통해 위의 상황 해결
                        int index = m_removedBlocks.FindIndex(x => x == m_block_middle[targetCell.Index]);
                        if (index >= 0 && index < m_removedBlocks.Count)
                            m_removedBlocks[index] = null;

                        index = m_damagedBlocks.FindIndex(x => x == m_block_middle[targetCell.Index]);
                        if (index >= 0 && index < m_damagedBlocks.Count)
                            m_damagedBlocks[index] = null;

                        m_block_middle[targetCell.Index].RemoveBlock(false);
                    }

                    BlockController specialBlockController = CreateBlock(
                        XCSingleton<ResourceManager>.instance.GetSpecialBlockData(
                            m_newSpecialBlockInfo[i].blockType, m_newSpecialBlockInfo[i].specialBlockType),
                        m_newSpecialBlockInfo[i].cellIndex,
                        null
                        );

                    if (m_bossController != null)
                        m_bossController.DoStun(specialBlockController);

                    // The removal inside the loop is followed by break, so indexes never shift
                    // under the loop.
                    m_newSpecialBlockInfo.RemoveAt(i);

                    break;
                }
            }
        }

        /// <summary>
        /// Refill and fall step, run on every DELETEBLOCKS frame. Empty respawn cells get a new
        /// block: a random default one when the cell has no conditions or the stage has ended,
        /// otherwise one picked by the cell's respawn conditions in order or by weight, with a
        /// default block as fallback. Blocks whose data spawns neighbours fill empty adjacent
        /// cells. The method returns true when every middle block reports its drop done, after
        /// which OnFinishDrop runs on each.
        /// </summary>
        private bool OnDropBlock()
        {
            ActiveAllBlockLine();

            // Every layer's drop animation is stepped first, before new blocks are added.
            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    m_block_all[i][j].PlayingDropBlock();
                }
            }

            bool isComplete = true;

            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                BlockController newBlock = null;
                CellIndex2 blockXY = GetBlockXY(i);
                if (m_block_middle[i] == null)
                {
                    CellInfo curCellInfo = GetStageDataCellInfo(blockXY.x, blockXY.y);
                    // Only cells flagged as respawn points refill; other empty cells stay empty
                    // until blocks fall into them.
                    if (curCellInfo.isRespawnPoint)
                    {
                        if (curCellInfo.respawnConditionInfo.Count == 0 || IsGameEnd)
                        {
                            newBlock = CreateRandomDefaultBlock(
                                blockXY
                                );
                        }
                        else
                        {
                            //Respawn Target Selection
                            RespawnConditionInfo respawnInfo = null;
                            // In-order cells hand out each entry once before falling back to
                            // default blocks; other cells draw by weight on every refill.
                            if (curCellInfo.isRespawnInOrder)
                            {
                                respawnInfo = GetRespawnBlockDataInOrder(curCellInfo.respawnConditionInfo);
                            }
                            else
                            {
                                respawnInfo = GetRespawnBlockData(curCellInfo.respawnConditionInfo);
                            }

                            if (respawnInfo != null)
                            {
                                newBlock = CreateBlock(
                                    XCSingleton<ResourceManager>.instance.GetBlockData(respawnInfo.BlockDataInfo.BlockDataName),
                                    blockXY,
                                    respawnInfo.BlockDataInfo);
                            }
                            else
                            {
                                newBlock = CreateRandomDefaultBlock(
                                blockXY
                                );
                            }
                        }
                    }
                }
                else
                {
                    // A block whose data spawns neighbours fills each empty neighbour cell from
                    // that neighbour's own respawn conditions.
                    if (m_block_middle[i].GetBlockData().IsRespawnNewBlock)
                    {
                        for (int j = 0; j < m_block_middle[i].GetBlockData().RespawnNewBlockInfos.Count; j++)
                        {
                            if (m_block_middle[i].GetBlockData().RespawnNewBlockInfos[j] == null)
                            {
                                continue;
                            }

                            // The j-th respawn entry uses the j-th Quad8Direction offset, so entry
                            // 0 fills the cell above and entry 2 the cell to the left.
                            CellIndex2 nearCellIdx = blockXY + Quad8Direction[j];

                            if (!IsValidTileXY(nearCellIdx))
                                continue;

                            if (GetBlockByXY(nearCellIdx.x, nearCellIdx.y, BLOCK_LAYER.MIDDLE) == null)
                            {
                                RespawnConditionInfo respawnInfo = GetRespawnBlockData(
                                    m_block_middle[i].GetBlockData().RespawnNewBlockInfos[j].RespawnConditionInfos);

                                if (respawnInfo != null)
                                {
                                    newBlock = CreateBlock(
                                        XCSingleton<ResourceManager>.instance.GetBlockData(respawnInfo.BlockDataInfo.BlockDataName),
                                        nearCellIdx,
                                        respawnInfo.BlockDataInfo);
                                }                                
                            }
                        }
                    }
                }

                // New blocks start at the position of the cell above the spawning cell, taken from
                // the stage's UP neighbour, so they fall in rather than appear in place.
                if (newBlock != null)
                {
                    CellInfo curCellInfo = GetStageDataCellInfo(blockXY.x, blockXY.y);
                    CellIndex2 upCellIdx = new CellIndex2(curCellInfo.X, curCellInfo.Y) + curCellInfo.nearCells[GetQuad8DirectionToCellInfoIndex(QUAD_8DIRECTION.UP)];
                    Vector3 createPosition = GetBlockPosition(upCellIdx.x, upCellIdx.y, newBlock.GetBlockData().BlockLayer);
                    newBlock.transform.position = createPosition;
                }

                // DropBlock advances the block each frame and returns false while it still has
                // ground to cover.
                if (m_block_middle[i] != null && !m_block_middle[i].DropBlock())
                    isComplete = false;
            }

            if (isComplete)
            {
                for (int i = 0; i < m_block_middle.Length; ++i)
                {
                    if (m_block_middle[i] == null)
                        continue;

                    m_block_middle[i].OnFinishDrop();
                }
            }

            return isComplete;
        }

        public GameCondition gameCondition { get { return m_gameCondition; } }
        private GameCondition m_gameCondition;

        public void UpdateGameCondition()
        {
            if (m_isGameEnd)
                return;

            m_gameCondition.UpdateGameCondition();
        } 

        public GAME_PHASE PrevGamePhase { get { return m_prevGamePhase; } }
        private GAME_PHASE m_prevGamePhase = GAME_PHASE.NOT_AVAILABLE;

        /// <summary>
        /// Resets the per-turn essence cap and lets every block on every layer react to the new
        /// turn. It then warns about running out of turns, counts down fever and advances respawn
        /// reservations before notifying the observers.
        /// </summary>
        public void OnTurnStart()
        {
            if (m_isGameEnd)
                return;
            
            m_skillEssenceInTurn = 0;

            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    m_block_all[i][j].OnTurnStart();
                }
            }

            // Only the first condition within 5 of its limit is considered. Exactly 5 left, such
            // as 15 of 20 used, shows the warning, and its music plays only outside boss stages; 4
            // or fewer left end the loop without a warning.
            for (int i = 0; i < m_gameCondition.gameOverConditions.Count; ++i)
            {
                if (m_gameCondition.gameOverConditions[i] == null)
                    continue;

                int restVal = m_gameCondition.gameOverConditions[i].GetMaxCount() - m_gameCondition.gameOverConditions[i].GetCurCount();
                if (restVal <= 5)
                {
                    if (restVal == 5)
                    {
                        if (isBossStage == false)
                            StartCoroutine(PlayBgmIngameWarning());

                        XCSingleton<GameGUIManager>.instance.ShowTurnWarning();
                    }
                    break;
                }
            }

            // Fever ends on the turn start that raises m_feverModeTurn past s_feverModeTurn, and
            // the gauge and counter restart at 0.
            if (m_feverPhase == FEVER_PHASE.FEVER_PLAYING)
            {
                m_feverModeTurn++;
                if (m_feverModeTurn > s_feverModeTurn)
                {
                    m_feverModeTurn = 0;
                    m_feverGauge = 0;
                    m_feverPhase = FEVER_PHASE.FEVER_WAIT;
                }
            }

            OnAddTurnToBlockRespawnReservation();

            XCSingleton<ObserverManager>.instance.OnTurnStart();
        }

        /// <summary>
        /// Stops all stage music, waits while the warning clip's controller stays active, then
        /// starts the warning music as background music.
        /// </summary>
        private IEnumerator PlayBgmIngameWarning()
        {
            StopAllBGM();
            SoundClipController soundController = XCSingleton<SoundManager>.instance.PlaySoundClip("warning");
            while (soundController != null && soundController.isActiveAndEnabled)
                yield return null;

            XCSingleton<SoundManager>.instance.PlaySoundClip("bgm_ingame_warning", isBGM: true);
        }

        /// <summary>
        /// Re-arms the single after-drop step for the next turn.
        /// </summary>
        public void OnTurnEnd()
        {
            if (m_isGameEnd)
                return;

            m_activeAfterDrop = true;
            XCSingleton<ObserverManager>.instance.OnTurnEnd();
        }

        public string PreservedUseBoosterName = string.Empty;

        // 드래그 입력 가능 phase, OnTrunStart 직후 불림
        public void OnInputable()
        {
            if (m_isGameEnd)
                return;
            
            // A booster kept from before play opens its use panel, on the first input phase only.
            if (m_isFirstTurn && !string.IsNullOrEmpty(PreservedUseBoosterName))
                XCSingleton<GameGUIManager>.instance.m_guiBoosterCtrl.OpenUseBooster(PreservedUseBoosterName);

            // From here on, a DELETEDECISION with no match goes through AFTERDROP instead of
            // ending the turn at once.
            m_isFirstTurn = false;

            m_boredTime = 0.0f;

            RefreshAllBlockAnimations();
            RefreshAllBlockMiddlePreview(true);

            // With no possible move the board is reshuffled. The rearrangement is done without
            // snapping positions, and ShufflingEffect animates blocks to their new cells while
            // Update is paused.
            if (!IsExistWillMatchedBlock())
            {
                Debug.Log("No Match BLock");

                RearrangeAllNormalBlocks(0, true, false);
                StartCoroutine(ShufflingEffect());
            }

            m_inputDelegate.StartInputPhase();

            XCSingleton<GameGUIManager>.instance.UpdateGameOverNumberText();
        }

        /// <summary>
        /// Does nothing when the phase is unchanged. Otherwise the old phase is remembered, the
        /// observers end it, the new phase starts for the observers, and only then do the
        /// turn-start, input and turn-end hooks run, so observers see a phase begin before this
        /// class acts on it.
        /// </summary>
        public void ChangeGamePhase(GAME_PHASE gamePhase)
        {
            if (m_gamePhase == gamePhase)
                return;

            m_prevGamePhase = m_gamePhase;
            XCSingleton<ObserverManager>.instance.OnEndPhase(m_gamePhase);

            m_gamePhase = gamePhase;

            // GamePhase 변경마다 작동하는 함수
            XCSingleton<ObserverManager>.instance.OnStartPhase(m_gamePhase);

            if (m_gamePhase == GAME_PHASE.TURNSTART)
            {
                OnTurnStart();
            }

            if (m_gamePhase == GAME_PHASE.INPUTABLE)
            {
                OnInputable();
            }

            if (m_gamePhase == GAME_PHASE.TURNEND)
            {
                OnTurnEnd();
            }
        }

        /// <summary>
        /// A single-cell block that sits at its own index is cleared there. Otherwise, which
        /// includes multi-cell blocks, every slot holding this block in its layer is cleared.
        /// </summary>
        public void RemoveFromCell(BlockController blockController)
        {
            if (blockController == null)
                return;

            BlockController[] target = GetBlockControllerArray(blockController.GetBlockData().BlockLayer);
            bool isMultiOcuupy = blockController.GetBlockData().IsMultiBlockOccupy;
            if (isMultiOcuupy == false && IsValidTileXY(blockController.CellIndex))
            {
                if (target[blockController.CellIndex.Index] == blockController)
                {
                    target[blockController.CellIndex.Index] = null;
                    return;
                }
            }

            // all search delete
            for (int i = 0; i < target.Length; ++i)
            {
                if (target[i] == null)
                    continue;

                if (target[i] == blockController)
                    target[i] = null;
            }
        }

        /// <summary>
        /// Same rule for the preview array, which holds only middle-layer blocks; blocks of other
        /// layers are ignored.
        /// </summary>
        public void RemoveFromPreviewCell(BlockController blockController)
        {
            if (blockController == null)
                return;

            if (blockController.GetBlockData().BlockLayer != BLOCK_LAYER.MIDDLE)
                return;

            bool isMultiOcuupy = blockController.GetBlockData().IsMultiBlockOccupy;

            if (isMultiOcuupy == false && IsValidTileXY(blockController.PreviewCellIndex))
            {
                if (m_block_middle_preview[blockController.PreviewCellIndex.Index] == blockController)
                {
                    m_block_middle_preview[blockController.PreviewCellIndex.Index] = null;
                    return;
                }
            }

            // all search delete
            for (int i = 0; i < m_block_middle_preview.Length; ++i)
            {
                if (m_block_middle_preview[i] == null)
                    continue;

                if (m_block_middle_preview[i] == blockController)
                    m_block_middle_preview[i] = null;
            }
        }

        public void EndInputablePhase()
        {
            ChangeGamePhase(GAME_PHASE.DELETEDECISION);
            UnselectAllGrids();
            OffAllExplosionMark();   // 내부 GridRow행을 통해 모든 그리드 버튼 ExplosionMask끄기 반환
        }

        /// <summary>
        /// Steps each middle block's preview motion, except the blocks in excepts, which are
        /// compared by reference. Returns true only when all of them have finished.
        /// </summary>
        public bool PreviewMoveBlocks(List<BlockController> excepts)
        {
            bool isCompletePreview = true;
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                bool isExcept = false;

                if (excepts != null)
                {
                    for (int j = 0; j < excepts.Count; ++j)
                    {
                        if (excepts[j] == null)
                            continue;

                        if (m_block_middle[i] == excepts[j])
                        {
                            isExcept = true;
                            break;
                        }
                    }
                }

                if (isExcept)
                    continue;

                if (!m_block_middle[i].PreviewMoveBlock())
                {
                    isCompletePreview = false;
                }
            }
            return isCompletePreview;
        }

        public void PreviewMatchedBlocks(List<BlockController> matchedBlocks)
        {
            for (int i = 0; i < matchedBlocks.Count; ++i)
            {
                if (matchedBlocks[i] == null)
                    continue;

                matchedBlocks[i].PreviewMoveMatchedBlock();
            }
        }

        /// <summary>
        /// Clears all selections, then selects the grid tile under each given block's current cell.
        /// </summary>
        public void SelectDraggingGrids(List<BlockController> blocks)
        {
            UnselectAllGrids();

            for (int i = 0; i < blocks.Count; ++i)
            {
                if (blocks[i] == null)
                    continue;

                CellIndex2 blockIdx = blocks[i].CellIndex;
                if(IsValidTileXY(blockIdx))
                    m_grid[blockIdx.Index].SelectGrid();
            }
        }

        public void UnselectAllGrids()
        {
            for (int i = 0; i < m_grid.Length; ++i)
            {
                if (m_grid[i] == null)
                    continue;

                m_grid[i].UnselectGrid();
            }
        }

        public void OnExplosionMark(int index)
        {
            if (index >= 0 && index < m_grid.Length)
            {
                if (m_grid[index] == null)
                    return;

                m_grid[index].MarkExplosion();
            }
        }

        /// <summary>
        /// True when the tile exists and its explosion mark is off; false for missing tiles and
        /// out-of-range indexes.
        /// </summary>
        public bool IsExplosionMarkOnable(int index)
        {
            if (index >= 0 && index < m_grid.Length)
            {
                if (m_grid[index] == null)
                    return false;

                return !m_grid[index].IsMakrExplosionOn();
            }
            return false;
        }        

        public void OffExplosionMark(int index)
        {
            if (index >= 0 && index < m_grid.Length)
            {
                if (m_grid[index] == null)
                    return;

                m_grid[index].UnmarkExplosion();
            }
        }

        public void OffAllExplosionMark() // 내부 GridRow행을 통해 모든 그리드 버튼 ExplosionMask끄기
        {
            for (int i = 0; i < m_grid.Length; ++i)
            {
                if (m_grid[i] == null)
                    continue;

                m_grid[i].UnmarkExplosion();
            }
        }

        /// <summary>
        /// Highlights a drag: blocks of the given type grow to 1.18 times the default scale and
        /// play the drag effect, and other coloured blocks get a grey tint. No-colour blocks are
        /// left alone, and ClearAllCheckBlockType undoes the highlight.
        /// </summary>
        public void CheckBlockTypeWithColor(BLOCK_TYPE blockType)
        {
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].BlockType == BLOCK_TYPE.BLOCK_NO_COLOR)
                    continue;

                //선택된 블록과 다르면 다른 색으로 칠하기
                if (m_block_middle[i].BlockType != blockType)
                {
                    m_block_middle[i].ChangeBlockColor(new Color(0.69803923f, 0.69803923f, 0.69803923f));
                    m_block_middle[i].SetIsDraggingBlock(false);
                }
                else
                {
                    m_block_middle[i].ChangeImageScale(BlockAnimationBase.BlockAnimationDefaultScale * 1.18f);
                    m_block_middle[i].PlayDraggingBlockEffect();
                    m_block_middle[i].SetIsDraggingBlock(true);
                }
            }
        }

        public void ClearAllCheckBlockType()
        {
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                m_block_middle[i].ChangeBlockColor(Color.white);
                m_block_middle[i].ChangeImageScale(BlockAnimationBase.BlockAnimationDefaultScale);
                m_block_middle[i].SetIsDraggingBlock(false);
            }
        }

        /// <summary>
        /// Scans a column from the top row down, stops at the first blank block, and returns the
        /// lowest row passed before it. On a 9-row board with a blank at row 5, rows 8, 7 and 6 are
        /// passed and 6 is returned. With no blank the result is 0, and with a blank in the top row
        /// it is MaxHeight.
        /// </summary>
        public int GetMaxYByX(int x)
        {
            int maxY = MaxHeight;
            for (int i = MaxHeight - 1; i >= 0; --i)
            {
                int index = GetBlockIndex(x, i);
                if (m_block_middle[index] != null && m_block_middle[index].GetBlockData().IsBlank)
                    break;

                maxY = Mathf.Min(maxY, i);
            }

            return maxY;
        }

        /// <summary>
        /// Chooses the special block for a match group, checking in this order: a straight line of
        /// 5 or more gives a rainbow block, a plus shape a cross bomb, crossing horizontal and
        /// vertical lines of 3 a bomb, a horizontal line of 4 a column bomb, and a vertical line of
        /// 4 a row bomb. The result keeps the centre block's colour and cell.
        /// </summary>
        public NewSpecialBlockInfo CreateSpecialBlock(int matchBlockCount, BlockController blockController, List<CellIndex2> matchedCell)
        {
            int maxRow = CheckMaxRow(matchedCell);
            int maxColumn = CheckMaxColumn(matchedCell);

            if (maxRow >= 5 || maxColumn >= 5)
            {
                return new NewSpecialBlockInfo(
                   blockController.BlockType, SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW, blockController.CellIndex);
            }
            else if (CheckCrossBlock(matchedCell))
            {
                return new NewSpecialBlockInfo(
                   blockController.BlockType, SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB, blockController.CellIndex);
            }
            else if (maxRow >= 3 && maxColumn >= 3)
            {
                return new NewSpecialBlockInfo(
                   blockController.BlockType, SPECIAL_BLOCK_TYPE.BLOCK_BOMB, blockController.CellIndex);
            }
            else
            {
                if (maxRow >= 4)
                {
                    return new NewSpecialBlockInfo(
                       blockController.BlockType, SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB, blockController.CellIndex);
                }
                else if (maxColumn >= 4) 
                {
                    return new NewSpecialBlockInfo(
                       blockController.BlockType, SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB, blockController.CellIndex);
                }
            }
            // Groups with neither a line of 4 nor a plus or crossing lines of 3, such as a plain
            // line of 3, create nothing.
            return NewSpecialBlockInfo.Null;
        }

        /// <summary>
        /// True when, starting from some cell in the list, following the direction path one
        /// neighbour step at a time stays on the board and inside the list. The list must hold at
        /// least one cell more than the path has steps.
        /// </summary>
        private bool CheckSameShape(List<CellIndex2> cellList, HEXA_DIRECTION[] checkRectArray)
        {
            if (checkRectArray.Length + 1 > cellList.Count)
                return false;

            for (int i = 0; i < cellList.Count; ++i)
            {
                CellIndex2 startCell = cellList[i];

                bool isSameShape = true;
                CellIndex2 focusCell = startCell;
                for (int j = 0; j < checkRectArray.Length; ++j)
                {
                    CellIndex2[] targetNearCells = GetNearCellArray(focusCell);
                    focusCell = focusCell + targetNearCells[(int)checkRectArray[j]];
                    if (IsValidTileXY(focusCell) == false)
                    {
                        isSameShape = false;
                        break;
                    }

                    bool isExist = false;
                    for (int n = 0; n < cellList.Count; ++n)
                    {
                        if (focusCell == cellList[n])
                        {
                            isExist = true;
                            break;
                        }
                    }
                    if (isExist == false)
                    {
                        isSameShape = false;
                        break;
                    }
                }

                if (isSameShape)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Plays the idle animation on one random coloured middle block.
        /// </summary>
        public void RandomPlayBlockIdleAnim()
        {
            List<BlockController> blockControllerList = new List<BlockController>();
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].BlockType == BLOCK_TYPE.BLOCK_NO_COLOR || m_block_middle[i].BlockType == BLOCK_TYPE.BLOCK_TYPE_MAX)
                    continue;

                blockControllerList.Add(m_block_middle[i]);
            }

            if (blockControllerList.Count == 0)
                return;

            int randIdx = UnityEngine.Random.Range(0, blockControllerList.Count);
            blockControllerList[randIdx].PlayIdleAnim();
        }

        /// <summary>
        /// True when some cell has all four orthogonal neighbours in the list, which means a plus
        /// of five cells; a T or L shape fails because every cell in it lacks at least one arm.
        /// </summary>
        private bool CheckCrossBlock(List<CellIndex2> cellList)
        {
            for (int i = 0; i < cellList.Count; ++i)
            {
                bool isCross = true;
                for (int j = 0; j < m_checkCrossArray.Length; ++j)
                {
                    CellIndex2 cellIndex = cellList[i] + m_checkCrossArray[j];
                    if (cellList.Contains(cellIndex) == false)
                    {
                        isCross = false;
                    }
                }

                if (isCross)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when some cell forms a 2 by 2 square with other cells of the list. On square grids
        /// one pass checks the cells above, to the right and diagonal. On hexagon grids the loop
        /// runs twice, with offsets chosen by column parity for the left and right halves, and
        /// isRect is not reset between passes, so both passes must succeed.
        /// </summary>
        private bool CheckRectBlock(List<CellIndex2> cellList)
        {
            for (int i = 0; i < cellList.Count; ++i)
            {
                CellIndex2 startCell = cellList[i];

                bool isRect = true;
                CellIndex2[] checkArray = m_checkRectArray;
                for (int j = 1, length = 0; length < j; ++length)
                {
                    if (IsHexagon)
                    {
                        j = 2;
                        if (length % 2 == 0)
                        {
                            if (startCell.x % 2 == 0)
                                checkArray = m_checkRectArrayEvenLeft;
                            else
                                checkArray = m_checkRectArrayOddLeft;
                        }
                        else
                        {
                            if (startCell.x % 2 == 0)
                                checkArray = m_checkRectArrayEvenRight;
                            else
                                checkArray = m_checkRectArrayOddRight;
                        }
                    }

                    for (int n = 0; n < checkArray.Length; ++n)
                    {
                        CellIndex2 targetCell = startCell + checkArray[n];
                        if (IsValidTileXY(targetCell) == false)
                        {
                            isRect = false;
                            break;
                        }

                        bool isExist = false;
                        for (int m = 0; m < cellList.Count; ++m)
                        {
                            if (targetCell == cellList[m])
                            {
                                isExist = true;
                                break;
                            }
                        }
                        if (isExist == false)
                        {
                            isRect = false;
                            break;
                        }
                    }
                }
                if (isRect)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Longest run of list cells found by starting from any cell and stepping repeatedly by
        /// entry 4 of that cell's neighbour table, for at most MaxWidth steps; in the hexagon
        /// tables entry 4 leads one column left.
        /// </summary>
        private int CheckMaxDiagonalLeft(List<CellIndex2> cellList)
        {
            int maxCount = 0;
            for (int i = 0; i < cellList.Count; ++i)
            {
                int count = 0;
                CellIndex2 startCell = cellList[i];
                CellIndex2 focusCell = startCell;
                for (int j = 0; j < MaxWidth; ++j)
                {
                    if (IsValidTileXY(focusCell))
                    {
                        bool isExist = false;
                        for (int n = 0; n < cellList.Count; ++n)
                        {

                            if (focusCell == cellList[n])
                            {
                                isExist = true;
                                break;
                            }
                        }

                        if (isExist)
                            count++;
                        else
                            break;
                    }
                    else
                        break;

                    CellIndex2[] nearCellArray = GetNearCellArray(focusCell);
                    focusCell = focusCell + nearCellArray[4];
                }

                if (count > maxCount)
                    maxCount = count;
            }
            return maxCount;
        }

        /// <summary>
        /// Same walk using neighbour entry 2, which in the hexagon tables leads one column right.
        /// </summary>
        private int CheckMaxDiagonalRight(List<CellIndex2> cellList)
        {
            int maxCount = 0;
            for (int i = 0; i < cellList.Count; ++i)
            {
                int count = 0;
                CellIndex2 startCell = cellList[i];
                CellIndex2 focusCell = startCell;
                for (int j = 0; j < MaxWidth; ++j)
                {
                    if (IsValidTileXY(focusCell))
                    {
                        bool isExist = false;
                        for (int n = 0; n < cellList.Count; ++n)
                        {

                            if (focusCell == cellList[n])
                            {
                                isExist = true;
                                break;
                            }
                        }

                        if (isExist)
                            count++;
                        else
                            break;
                    }
                    else
                        break;

                    CellIndex2[] nearCellArray = GetNearCellArray(focusCell);
                    focusCell = focusCell + nearCellArray[2];
                }

                if (count > maxCount)
                    maxCount = count;
            }
            return maxCount;
        }

        /// <summary>
        /// Longest vertical run in the list, walking up from each cell until a cell is missing or
        /// the board ends. Starting from every cell means the bottom of each run is counted in
        /// full; cells (2,1), (2,2), (2,3) give 3.
        /// </summary>
        private int CheckMaxColumn(List<CellIndex2> cellList)
        {
            int maxCount = 0;
            for (int i = 0; i < cellList.Count; ++i)
            {
                int count = 0;
                CellIndex2 startCell = cellList[i];
                for (int y = startCell.y; y < MaxHeight; ++y)
                {
                    CellIndex2 targetCell = new CellIndex2(startCell.x, y);
                    if (IsValidTileXY(targetCell))
                    {
                        bool isExist = false;
                        for (int n = 0; n < cellList.Count; ++n)
                        {

                            if (targetCell == cellList[n])
                            {
                                isExist = true;
                                break;
                            }
                        }

                        if (isExist)
                            count++;
                        else
                            break;
                    }
                    else
                        break;
                }

                if (count > maxCount)
                    maxCount = count;
            }
            return maxCount;
        }

        /// <summary>
        /// Same for horizontal runs, walking right; cells (1,4), (2,4), (3,4), (4,4) give 4, which
        /// CreateSpecialBlock turns into a column bomb.
        /// </summary>
        private int CheckMaxRow(List<CellIndex2> cellList)
        {
            int maxCount = 0;
            for (int i = 0; i < cellList.Count; ++i)
            {
                int count = 0;
                CellIndex2 startCell = cellList[i];
                for (int x = startCell.x; x < MaxWidth; ++x)
                {
                    CellIndex2 targetCell = new CellIndex2(x, startCell.y);
                    if (IsValidTileXY(targetCell))
                    {
                        bool isExist = false;
                        for (int n = 0; n < cellList.Count; ++n)
                        {

                            if (targetCell == cellList[n])
                            {
                                isExist = true;
                                break;
                            }
                        }

                        if (isExist)
                            count++;
                        else
                            break;
                    }
                    else
                        break;
                }

                if (count > maxCount)
                    maxCount = count;
            }
            return maxCount;
        }

        /// <summary>
        /// Finds the blocks a pick on this block would join. If any layer at its cell, searched
        /// from the top, holds a block with IsLimitPickup, matching runs in that layer and also
        /// accepts blocks with that block's data name; otherwise it matches by colour in the middle
        /// layer. The result lists the middle blocks at the matched cells, and the checked flags
        /// are cleared afterwards.
        /// </summary>
        public int GetMatchedBlock(BlockController blockController, List<BlockController> matchedBlock, bool isCheckConnected = false)
        {
            // When isCheckConnected is set, a block that cannot connect matches nothing.
            if (isCheckConnected && blockController.IsConnectable == false)
                return 0;

            BLOCK_LAYER findBlockLayer = BLOCK_LAYER.MIDDLE;
            string findBlockName = string.Empty;
            for (int i = (int)BLOCK_LAYER.MAX - 1; i >= 0; --i)
            {
                BlockController[] controllerArray = GetBlockControllerArray((BLOCK_LAYER)i);
                if (controllerArray[blockController.CellIndex.Index] == null)
                    continue;

                if (controllerArray[blockController.CellIndex.Index].GetBlockData().IsLimitPickup == true)
                {
                    findBlockLayer = (BLOCK_LAYER)i;
                    findBlockName = controllerArray[blockController.CellIndex.Index].GetBlockData().BlockDataName;
                    break;
                }
            }

            List<CellIndex2> matchedCells = new List<CellIndex2>(); 
            int maxMatch = CheckBlockMatched(
                blockController.XPos, blockController.YPos, blockController.BlockType, QUAD_DIRECTION.CENTER, isCheckConnected, matchedCells, GetBlockControllerArray(findBlockLayer), findBlockName);

            for (int i = 0; i < matchedCells.Count; ++i)
            {
                BlockController target = GetBlockByXY(matchedCells[i].x, matchedCells[i].y, BLOCK_LAYER.MIDDLE);

                if (target != null)
                {
                    matchedBlock.Add(target);
                }
            }

            // 삭제 매치 확인때 여기에서 flag체크한 것들 모두 flag를 초기화합니다(다이렉트 매치 체크에서 이미 맞춘 블록들은 초기화 하지 않음)
            ClearAllCheckedToRemoveFlag();

            return maxMatch;
        }

        /// <summary>
        /// Matches against the preview layout but returns the middle blocks currently registered at
        /// the matched cells.
        /// </summary>
        public int GetMatchedBlockInPreview(int xPos, int yPos, BLOCK_TYPE blockType, List<BlockController> matchedBlock)
        {
            List<CellIndex2> matchedCells = new List<CellIndex2>();
            int maxMatch = CheckBlockMatched(xPos, yPos, blockType, matchedCells, m_block_middle_preview);

            for (int i = 0; i < matchedCells.Count; ++i)
            {
                BlockController target = GetBlockByXY(matchedCells[i].x, matchedCells[i].y, BLOCK_LAYER.MIDDLE);

                if (target != null)
                {
                    matchedBlock.Add(target);
                }
            }

            ClearAllCheckedToRemoveFlagInPreview();

            return maxMatch;
        }

        /// <summary>
        /// Coroutine that animates a reshuffle. Every normal middle block starts its shuffle move
        /// and Update is paused through s_isShuffling. The moves step each frame until all report
        /// done, then the shuffle banner's animation is allowed to finish before the banner hides
        /// and play resumes.
        /// </summary>
        System.Collections.IEnumerator ShufflingEffect()
        {
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].IsNormalBlock == false)
                    continue;

                m_block_middle[i].InitShufflingMoveBlock();
            }

            XCSingleton<SoundManager>.instance.PlaySoundClip("shuffle_block");

            s_isShuffling = true;

            XCSingleton<GameGUIManager>.instance.ShowShufflingObject();

            while (true)
            {                
                bool isComplete = true;

                for (int i = 0; i < m_block_middle.Length; ++i)
                {
                    if (m_block_middle[i] == null)
                        continue;

                    if (m_block_middle[i].IsNormalBlock == false)
                        continue;

                    if (m_block_middle[i].SufflingMoveBlock() == false)
                        isComplete = false;
                }

                if (isComplete)
                    break;

                yield return null;
            }

            XCAutoAnimatorEnabler enabler = XCSingleton<GameGUIManager>.instance.m_shufflingObject.GetComponent<XCAutoAnimatorEnabler>();
            // Waits until the first animator layer has played through once, reaching
            // normalizedTime 1; without an animator it moves on at once.
            while (enabler != null && enabler.animator != null && enabler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                yield return null;


            XCSingleton<GameGUIManager>.instance.HideShufflingObject();

            s_isShuffling = false;
        }

		/// <summary>
		/// Shuffles the normal middle blocks until no match is standing and, when
		/// checkWillMatchedBlock asks for it, a move exists. Each retry recurses with count + 1,
		/// and the chain stops after 26 attempts (count above 25), keeping the last arrangement.
		/// isRefreshBlockPosition decides whether blocks snap to their new cells at the end.
		/// </summary>
		public void RearrangeAllNormalBlocks(int count = 0, bool checkWillMatchedBlock = false, bool isRefreshBlockPosition = true)
		{
			if(count > 25)
            {
                Debug.Log("RearrangeAllNormalBlocks : " + count);
                if (isRefreshBlockPosition)
                    RefreshBlockPosition();
				return;
            }

            // On the first attempt only, if no colour has at least MatchBlockNumber normal blocks,
            // blocks of other colours are repainted to the first colour the dictionary enumerates
            // until it has enough. With counts 1, 2 and 2 for three colours and the count-1 colour
            // enumerated first, two blocks are repainted to it.
            if (count == 0)
            {
                Debug.Log("RearrangeAllNormalBlocks Start");

                Dictionary<BLOCK_TYPE, int> normalBlockNumber = new Dictionary<BLOCK_TYPE, int>();

                bool isExistsMatchedBlock = false;

                for (int i = 0; i < m_block_middle.Length; ++i)
                {
                    if (m_block_middle[i] == null)
                        continue;

                    if (m_block_middle[i].IsNormalBlock == false)
                        continue;

                    if (m_block_middle[i].GetBlockData().IsBlank)
                        continue;

                    if (normalBlockNumber.ContainsKey(m_block_middle[i].BlockType) == false)
                        normalBlockNumber.Add(m_block_middle[i].BlockType, 0);

                    normalBlockNumber[m_block_middle[i].BlockType]++;

                    // Counting stops at the first colour that reaches the threshold, because one
                    // such colour already allows a match.
                    if (normalBlockNumber[m_block_middle[i].BlockType] >= MatchBlockNumber)
                    {
                        isExistsMatchedBlock = true;
                        break;
                    }
                }

                if (isExistsMatchedBlock == false)
                {
                    foreach (KeyValuePair<BLOCK_TYPE, int> pair in normalBlockNumber)
                    {
                        // 같은 블럭이 있다가 줄어들면.. 줄어든 만큼만 바꾸자..
                        for (int j = pair.Value; j < MatchBlockNumber; ++j)
                        {
                            for (int i = 0; i < m_block_middle.Length; ++i)
                            {
                                if (m_block_middle[i] == null)
                                    continue;

                                if (m_block_middle[i].IsNormalBlock == false)
                                    continue;

                                if (m_block_middle[i].GetBlockData().IsBlank)
                                    continue;

                                if (pair.Key != m_block_middle[i].BlockType)
                                {
                                    m_block_middle[i].ChangeBlockData(XCSingleton<ResourceManager>.instance.GetDefaultBlockData(pair.Key));
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }

            List<BlockController> normalBlocks = new List<BlockController>();
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].IsNormalBlock == false)
                    continue;

                normalBlocks.Add(m_block_middle[i]);
            }

            if (normalBlocks.Count == 0)
                return;

            int matchPreventCount = 0;
            // Each block swaps cells with a random normal block, which may be itself.
            for (int i = 0; i < normalBlocks.Count; ++i)
            {
                SwapBlock(normalBlocks[i].CellIndex, normalBlocks[UnityEngine.Random.Range(0, normalBlocks.Count)].CellIndex);

                // From the seventeenth attempt on (count 16 and up), a swap that leaves a standing
                // match is redone with a new random partner, up to 25 times. The 26th such failure
                // resets the counter and lets that swap stand.
                if (count > 15)
                {
                    if (IsExistsMatchedBlock())
					{
						matchPreventCount++;
						if (matchPreventCount > 25)
						{
							matchPreventCount = 0;
						}
						else
						{
							i--;
						}
						
					}
                }
            }

            // A standing match always forces another attempt; a missing move forces one only when
            // checkWillMatchedBlock is set.
            if (IsExistsMatchedBlock())
            {
                RearrangeAllNormalBlocks(count + 1, checkWillMatchedBlock, isRefreshBlockPosition);
            }
            else
            {
                if (checkWillMatchedBlock)
                {
                    if (!IsExistWillMatchedBlock())
                    {
                        RearrangeAllNormalBlocks(count + 1, checkWillMatchedBlock, isRefreshBlockPosition);
                    }
                    else
                    {
                        if (isRefreshBlockPosition)
                            RefreshBlockPosition();
                    }
                    return;
                }

                if (isRefreshBlockPosition)
                    RefreshBlockPosition();
            }
		}

        /// <summary>
        /// True when any block not yet decided heads a match of MatchBlockNumber or more in the
        /// given layout, which is the middle layer by default. Flags on all layers are cleared
        /// after each probe, so probing leaves no block marked.
        /// </summary>
        public bool IsExistsMatchedBlock(BlockController[] blockList = null)
        {
            if (blockList == null)
                blockList = m_block_middle;

            for (int i = 0; i < blockList.Length; ++i)
            {
                if (blockList[i] == null)
                    continue;

                if (blockList[i].IsDecidedToRemove)
                    continue;

                List<CellIndex2> matchedCells = new List<CellIndex2>();
                CellIndex2 centerCell = new CellIndex2(i, MaxWidth, MaxHeight);
                int maxMatch = CheckBlockMatched(
                    centerCell.x, centerCell.y, blockList[i].BlockType, matchedCells, blockList);

                ClearAllCheckedToRemoveFlag();

                if (maxMatch >= MatchBlockNumber)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests for a match at one cell for a given type in a given layout, clearing flags
        /// afterwards; IsExistWillMatchedBlock uses it on a swapped copy of the middle layer.
        /// </summary>
        private bool IsThisBlockMatched(CellIndex2 target, BLOCK_TYPE type, BlockController[] blockList = null)
        {
            if (blockList == null)
                blockList = m_block_middle;

            int maxMatch = CheckBlockMatched(
                    target.x, target.y, type, null, blockList);

            ClearAllCheckedToRemoveFlag();

            if (maxMatch >= MatchBlockNumber)
            {
                return true;
            }

            return false;
        }

		private List<BlockController> m_hintFromBlocks = new List<BlockController>();
        private List<CellIndex2> m_hintToCells = new List<CellIndex2>();

		/// <summary>
		/// Finds one possible move and stores it as the hint, after clearing the old hint visuals
		/// and lists. A movable special block with nothing above it counts as a move at once.
		/// Otherwise each pickable block is swapped with each pickable orthogonal neighbour in a
		/// copy of the middle layer, and the swap counts when the moved block forms a match in its
		/// new cell. Only the moved block's cell is tested, but the reverse swap is tried when the
		/// neighbour's own turn comes, so both directions are covered.
		/// </summary>
		public bool IsExistWillMatchedBlock()
		{
            for (int i = 0; i < m_hintToCells.Count; ++i)
                m_grid[m_hintToCells[i].Index].HintGridOff();

            for (int i = 0; i < m_hintFromBlocks.Count; ++i)
            {
                iTween.Stop(m_hintFromBlocks[i].SelfGameObject);
                m_grid[m_hintFromBlocks[i].CellIndex.Index].HintMoveOff();
            }

            if (m_hintSpecialBlock != null)
                m_grid[m_hintSpecialBlock.CellIndex.Index].HintMoveOff();

            m_hintToCells.Clear();
            m_hintFromBlocks.Clear();
            m_hintSpecialBlock = null;

            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].IsSpecial && m_block_middle[i].IsMovable && m_block_middle[i].IsNoUpperBlock())
                {
                    m_hintSpecialBlock = m_block_middle[i];
                    return true;
                }

                if (m_block_middle[i].IsPickable == false)
                    continue;

                // A single dragged block is tested against each neighbour, which matches a
                // one-cell swipe.
                List<BlockController> draggingBlocks = new List<BlockController>();
                draggingBlocks.Add(m_block_middle[i]);
                for (int j = 0; j < m_nearByCell.Length; ++j)
                {
                    CellIndex2 nearCell = m_block_middle[i].CellIndex + m_nearByCell[j];
                    // GetBlockByXY gives null for cells off the board, so edge cells need no extra
                    // check.
                    BlockController overlapBlock = GetBlockByXY(nearCell.x, nearCell.y);
                    if (overlapBlock == null || overlapBlock.IsPickable == false)
                        continue;

                    List<BlockController> overlappedBlocks = new List<BlockController>();
                    overlappedBlocks.Add(overlapBlock);

                    // The copy holds the same block objects but has its own slots, so the test
                    // swap leaves the real board untouched.
                    List<BlockController> blockList = new List<BlockController>(m_block_middle);
                    SwapBlocks(draggingBlocks, overlappedBlocks, blockList);

                    if (IsThisBlockMatched(overlapBlock.CellIndex, draggingBlocks[0].BlockType, blockList.ToArray()))
                    {
                        this.m_hintFromBlocks.AddRange(draggingBlocks);
                        for (int k = 0; k < overlappedBlocks.Count; ++k)
                        {
							this.m_hintToCells.Add(overlappedBlocks[k].CellIndex);
                        }
                        return true;
                    }                        
                }
            }
			return false;
		}

		/// <summary>
		/// Writes a swap into blockList only. Each dragged block takes its overlapped block's slot,
		/// and each overlapped block moves by the drag offset plus one step for every further
		/// overlapped cell lying in the drag direction. For one pair, dragged (2,3) and overlapped
		/// (3,3), the offset is (-1,0): the dragged block goes to (3,3) and the overlapped one to
		/// (2,3). Mismatched or empty lists do nothing.
		/// </summary>
		private void SwapBlocks(List<BlockController> draggingBlocks, List<BlockController> overlappedBlocks, List<BlockController> blockList)
		{
			if (draggingBlocks.Count == 0 || overlappedBlocks.Count == 0)
				return;

			if (draggingBlocks.Count != overlappedBlocks.Count)
				return;

			for (int i = 0; i < draggingBlocks.Count; ++i)
			{
				if (draggingBlocks[i] == null)
					continue;

				blockList[overlappedBlocks[i].CellIndex.Index] = draggingBlocks[i];
			}

			CellIndex2 diff = draggingBlocks[0].CellIndex - overlappedBlocks[0].CellIndex;
			CellIndex2 direction = new CellIndex2(Mathf.Clamp(diff.x, -1, 1), Mathf.Clamp(diff.y, -1, 1));

			for (int i = 0; i < overlappedBlocks.Count; ++i)
			{
				if (overlappedBlocks[i] == null)
					continue;

				int count = 0;
				for (int j = 1; j < Mathf.Max(MaxWidth, MaxHeight); ++j)
				{
					CellIndex2 next = j * direction;

					CellIndex2 targetCell = overlappedBlocks[i].CellIndex + next;
					if (!IsValidTileXY(targetCell)) break;
					if (!draggingBlocks.Exists(x => x.CellIndex == targetCell) && !overlappedBlocks.Exists(x => x.CellIndex == targetCell)) break;
					if (overlappedBlocks.Exists(x => x.CellIndex == targetCell)) count++;
				}

				CellIndex2 realNext = overlappedBlocks[i].CellIndex + (count * direction) + diff;
				blockList[realNext.Index] = overlappedBlocks[i];
			}
		}

		/// <summary>
		/// Snaps every middle block to the position of its cell.
		/// </summary>
		public void RefreshBlockPosition()
        {
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                m_block_middle[i].RefreshBlockPosition();
            }
        }

        private CellIndex2[] m_checkDropIdxHexOdd;
        private CellIndex2[] m_checkDropIdxHexEven;
        // down, down left, down right
        private CellIndex2[] m_checkDropIdxQuad = { Quad8Direction[(int)QUAD_8DIRECTION.DOWN], Quad8Direction[(int)QUAD_8DIRECTION.DOWN_LEFT], Quad8Direction[(int)QUAD_8DIRECTION.DOWN_RIGHT] };

        /// <summary>
        /// Cells below to try when dropping, in the order down, down-left, down-right. The hexagon
        /// tables depend on column parity and are built on first use from neighbour entries 1, 5
        /// and 3; square grids use the Quad8Direction entries picked by QUAD_8DIRECTION value.
        /// </summary>
        public CellIndex2[] GetCheckDropIdx(int x, int y)
        {
            if (IsHexagon)
            {
                if (x % 2 == 0)
                {
                    if (m_checkDropIdxHexEven == null)
                    {
                        // down, down left, down right
                        m_checkDropIdxHexEven = new CellIndex2[] { m_nearByCellEven[1], m_nearByCellEven[5], m_nearByCellEven[3] };
                    }
                    return m_checkDropIdxHexEven;
                }
                else
                {
                    if (m_checkDropIdxHexOdd == null)
                    {
                        // down, down left, down right
                        m_checkDropIdxHexOdd = new CellIndex2[] { m_nearByCellOdd[1], m_nearByCellOdd[5], m_nearByCellOdd[3] };
                    }
                    return m_checkDropIdxHexOdd;
                }
            }
            else
            {
                return m_checkDropIdxQuad;
            }
        }

        /// <summary>
        /// Finds where a block at (x, y) may drop on a grid without per-cell directions. Straight
        /// down is taken if that cell is on the board and empty. A diagonal cell is taken only if
        /// the first block found above it in its own column is immovable, so a cell that will be
        /// filled from above is left to that column; an open column with no block above rejects the
        /// diagonal. bottomIndex returns the chosen cell, and on false it holds the last cell
        /// tried.
        /// </summary>
        public bool CheckBlockDroppableNormal(int x, int y, ref CellIndex2 bottomIndex)
        {
            CellIndex2[] checkDropIdx = GetCheckDropIdx(x, y);
            for (int j = 0; j < checkDropIdx.Length; ++j)
            {
                bottomIndex = new CellIndex2(x, y) + checkDropIdx[j];

                if (IsValidTileXY(bottomIndex) == false)
                    continue;

                // 드랍할 아래 칸에 블록이 있다면 드랍 할 수 없음.
                BlockController target = GetBlockByXY(bottomIndex.x, bottomIndex.y);
                if (target != null)
                    continue;

                if (x != bottomIndex.x)
                {
                    bool isCheckedPath = false;

                    // k runs until bottomIndex.y + k reaches MaxHeight - 1, covering the whole
                    // column above the target.
                    for (int k = 1; k < MaxHeight - bottomIndex.y; k++)
                    {
                        CellIndex2 nextTarget = bottomIndex + new CellIndex2(0, k);
                        if (!IsValidTileXY(nextTarget))
                            break;

                        BlockController nextBlock = GetBlockByXY(nextTarget.x, nextTarget.y);
                        if (nextBlock != null)
                        {
                            if (nextBlock.IsMovable == false)
                            {
                                isCheckedPath = true;
                                break;
                            }
                            else
                            {
                                isCheckedPath = false;
                                break;
                            }
                        }
                    }

                    if (!isCheckedPath)
                        continue;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Null when no stage is loaded or when x or y is past the board; otherwise the stage's
        /// record for the cell.
        /// </summary>
        public CellInfo GetStageDataCellInfo(int x, int y)
        {
            if(m_currentStageData == null)
            {
                return null;
            }

            if (x >= MaxWidth || y >= MaxHeight)
            {
                return null;
            }

            return m_currentStageData.GetCellInfo(x, y);
        }

        /// <summary>
        /// CellInfo.nearCells is a 3 by 3 neighbourhood read row by row from the top, without the
        /// centre: upper-left 0, up 1, upper-right 2, left 3, right 4, down-left 5, down 6,
        /// down-right 7. Any other value gives -1.
        /// </summary>
        public int GetQuad8DirectionToCellInfoIndex(QUAD_8DIRECTION quad)
        {
            switch (quad)
            {
                case QUAD_8DIRECTION.UPPER_LEFT: return 0;
                case QUAD_8DIRECTION.UP:         return 1;
                case QUAD_8DIRECTION.UPPER_RIGHT: return 2;
                case QUAD_8DIRECTION.LEFT:       return 3;
                case QUAD_8DIRECTION.RIGHT:      return 4;
                case QUAD_8DIRECTION.DOWN_LEFT:  return 5;
                case QUAD_8DIRECTION.DOWN:       return 6;
                case QUAD_8DIRECTION.DOWN_RIGHT: return 7;
            }
            return -1;
        }

		/// <summary>
		/// The order matters: index 0, straight down, is taken without the side path check that the
		/// diagonals need.
		/// </summary>
		private QUAD_8DIRECTION[] m_droppableDirection = { QUAD_8DIRECTION.DOWN, QUAD_8DIRECTION.DOWN_LEFT, QUAD_8DIRECTION.DOWN_RIGHT };

		/// <summary>
		/// Finds a drop target using the stage's per-cell neighbours, which let a stage redirect
		/// falling. Without stage data, direction data or a cell record it falls back to
		/// CheckBlockDroppableNormal. The diagonal path check follows each cell's own UP neighbour
		/// upward until it leaves the board or meets a block, and accepts only an immovable first
		/// block, the same rule as the normal grid.
		/// </summary>
		public bool CheckBlockDroppable(int x, int y, ref CellIndex2 bottomIndex)
		{
            if (m_currentStageData == null)
            {
                return CheckBlockDroppableNormal(x, y, ref bottomIndex);
            }

            if(m_currentStageData.CellDirectionInfos.Count == 0)
            {
                return CheckBlockDroppableNormal(x, y, ref bottomIndex);
            }

            CellInfo curCellInfo = GetStageDataCellInfo(x, y);
            if (curCellInfo == null)
            {
                return CheckBlockDroppableNormal(x, y, ref bottomIndex);
            }

            for (int i = 0; i < m_droppableDirection.Length; ++i)
            {
                bottomIndex = new CellIndex2(x, y) + curCellInfo.nearCells[GetQuad8DirectionToCellInfoIndex(m_droppableDirection[i])];

                if (IsValidTileXY(bottomIndex) == false)
                    continue;

                // 드랍할 아래 칸에 블록이 있다면 드랍 할 수 없음.
                BlockController target = GetBlockByXY(bottomIndex.x, bottomIndex.y);
                if (target != null)
                    continue;

                if (i != 0)
                {
                    // 아래 드랍이 아닌 경우 방향칸 끼리 옆으로 체크
                    bool isCheckedPath = false;
                    CellInfo checkInfo = GetStageDataCellInfo(bottomIndex.x, bottomIndex.y);
                    int count = 0;
                    while (true)
                    {           
                        // Each step follows the UP neighbour recorded for the current cell, so
                        // bent columns are followed as the stage defines them.
                        CellIndex2 nextTargetIndex = new CellIndex2(checkInfo.X, checkInfo.Y) + checkInfo.nearCells[GetQuad8DirectionToCellInfoIndex(QUAD_8DIRECTION.UP)];

                        if (!IsValidTileXY(nextTargetIndex))
                            break;

                        checkInfo = GetStageDataCellInfo(nextTargetIndex.x, nextTargetIndex.y);
                        BlockController nextBlock = GetBlockByXY(nextTargetIndex.x, nextTargetIndex.y);
                        if (nextBlock != null)
                        {
                            if (nextBlock.IsMovable == false)
                            {
                                isCheckedPath = true;
                                break;
                            }
                            else
                            {
                                isCheckedPath = false;
                                break;
                            }
                        }

                        count++;
                    }

                    if (!isCheckedPath)
                        continue;
                }

                return true;
            }
            return false;
		}

        public bool IsValidTileXY(CellIndex2 cellIndex)
        {
            if (cellIndex.x < 0 || MaxWidth <= cellIndex.x || cellIndex.y < 0 || MaxHeight <= cellIndex.y)
                return false;

            return true;
        }

        /// <summary>
        /// True only for a middle block marked blank; an empty cell or a cell off the board is not
        /// blank.
        /// </summary>
        public bool IsBlankTileXY(CellIndex2 cellIndex)
        {
            if (!IsValidTileXY(cellIndex))
                return false;

            BlockController middleBlock = m_block_middle[cellIndex.Index];
            if (middleBlock == null)
                return false;

            if (middleBlock.GetBlockData().IsBlank)
                return true;

            return false;
        }

        public static int MaxBlockNumber { get { return MaxWidth * MaxHeight; } }

        /// <summary>
        /// The four cell-flag checks below look at every layer at the index, top layer first, and
        /// are true if any block there carries the flag.
        /// </summary>
        public bool IsFormingCell(int index)
        {
            for (int i = (int)BLOCK_LAYER.MAX - 1; i >= 0; --i)
            {
                BlockController[] blockList = GetBlockControllerArray((BLOCK_LAYER)i);
                if (blockList[index] == null)
                    continue;

                if (blockList[index].GetBlockData().IsMakingFormBlock)
                    return true;
            }

            return false;
        }

        public bool IsDisableBlockConnection(int index)
        {
            for (int i = (int)BLOCK_LAYER.MAX - 1; i >= 0; --i)
            {
                BlockController[] blockList = GetBlockControllerArray((BLOCK_LAYER)i);
                if (blockList[index] == null)
                    continue;

                if (blockList[index].GetBlockData().IsDisableBlockConnection)
                    return true;
            }

            return false;
        }

        public bool IsGrabBlockCell(int index)
        {
            for (int i = (int)BLOCK_LAYER.MAX - 1; i >= 0; --i)
            {
                BlockController[] blockList = GetBlockControllerArray((BLOCK_LAYER)i);
                if (blockList[index] == null)
                    continue;

                if (blockList[index].GetBlockData().IsGrabBlock)
                    return true;
            }

            return false;
        }

        public bool IsBlockBombCell(int index)
        {
            for (int i = (int)BLOCK_LAYER.MAX - 1; i >= 0; --i)
            {
                BlockController[] blockList = GetBlockControllerArray((BLOCK_LAYER)i);
                if (blockList[index] == null)
                    continue;

                if (blockList[index].GetBlockData().IsBlockBomb)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Damages the stack at one cell from the top layer down. isContinue means a higher layer
        /// here was already hit or decided, and isBreak means the layer just above actually broke.
        /// A block under a hit block is hit only if the one above broke and its own
        /// BreakingCondition is UPPER, unless that upper block is a no-colour non-special block.
        /// Decided and non-connectable blocks stop the walk, while unbreakable and respawning
        /// blocks are passed through. Outside a near pass, damage that reaches a middle block
        /// spreads to the cell's neighbours as near passes.
        /// </summary>
        public void DamageToBlock(BLOCK_LAYER blockLayer, int index, DamageToBlockInfo damageToBlockInfo
            , bool checkNearCondition = false, List<BlockController> damagedBlock = null, BlockController forcedToBreakBlock = null)
        {
            bool isContinue = false;
            bool isBreak = false;

            for (int i = (int)BLOCK_LAYER.MAX - 1; i >= 0; --i)
            {
                BlockController[] blockControllerList = GetBlockControllerArray((BLOCK_LAYER)i);
                if (blockControllerList[index] == null)
                {
                    isBreak = false;
                    continue;
                }

                // In a near pass from a non-bomb hit, the block receives a rolling vector pointing
                // from the source cell toward this cell.
                if (checkNearCondition && !damageToBlockInfo.IsBomb)
                {
                    CellIndex2 damageDirection = m_nearByCell[(int)damageToBlockInfo.NearDamageDirection];
                    blockControllerList[index].AddRollingVector(damageDirection);
                }

                // The forced target dies outright and counts as broken, so the block beneath it
                // can still break if its condition is UPPER.
                if (forcedToBreakBlock != null && blockControllerList[index] == forcedToBreakBlock)
                {
                    isContinue = true;
                    isBreak = true;
                    forcedToBreakBlock.DamageToBlockToDie();
                    continue;
                }
                
                // A decided block shields the rest of the stack from this hit.
                if (blockControllerList[index].IsDecidedToRemove)
                {
                    isContinue = true;
                    break;
                }

                if (blockControllerList[index].IsUnbreakable)
                {
                    isBreak = false;
                    continue;
                }

                // A block that cannot connect absorbs the hit and protects everything below it.
                if (blockControllerList[index].IsConnectable == false)
                {
                    isBreak = false;
                    break;
                }

                // 시간이 되면 저절로 깨짐 현상을 통해 생성되는 블록에 폭발 간섭 되는 것 방지
                if (blockControllerList[index].IsRespawnTime)
                {
                    isBreak = false;
                    continue;
                }

                // Under a block that was hit, damage continues only if that block broke and this
                // block breaks by UPPER.
                if (isContinue)
                {
                    if (!isBreak || blockControllerList[index].GetBlockData().BreakingCondition != BREAKING_CONDITION.UPPER)
                    {
                        isBreak = false;
                        continue;
                    }
                }

                if (isBreak)
                {
                    if (blockControllerList[index].GetBlockData().BreakingCondition == BREAKING_CONDITION.UPPER)
                    {
                        // The layer above is the next list index. This point is reached only with
                        // isBreak set, which needs a higher layer already visited.
                        BlockController[] upperBlock = GetBlockControllerArray((BLOCK_LAYER)(i + 1));
                        if (upperBlock != null)
                        {
                            BlockController upperController = upperBlock[index];
                            if (upperController != null)
                            {
                                if (upperController.BlockType == BLOCK_TYPE.BLOCK_NO_COLOR && upperController.IsSpecial == false)
                                {
                                    isBreak = false;
                                    continue;
                                }
                            }
                        }
                    }
                }

                // Near damage, coming from a neighbouring match or blast, only affects blocks with
                // a near breaking condition: NEAR_ONLY_DEFAULT for non-bomb hits,
                // NEAR_BOMB_AVAILABLE for any hit, NEAR_ONLY_COLOR when the source colour is
                // listed, and NEAR_ONLY_SAME_COLOR for the same colour. Any other block ends the
                // near walk here and protects what lies under it.
                if (checkNearCondition)
                {
                    bool isNearBreakable = false;

                    if (blockControllerList[index].GetBlockData().BreakingCondition == BREAKING_CONDITION.NEAR_ONLY_DEFAULT && !damageToBlockInfo.IsBomb)
                        isNearBreakable = true;

                    if (blockControllerList[index].GetBlockData().BreakingCondition == BREAKING_CONDITION.NEAR_BOMB_AVAILABLE)
                        isNearBreakable = true;

                    if (blockControllerList[index].GetBlockData().BreakingCondition == BREAKING_CONDITION.NEAR_ONLY_COLOR)
                    {
                        if (damageToBlockInfo.BlockData != null && blockControllerList[index].GetBlockData().NearOnlyColor.Contains(damageToBlockInfo.BlockData.BlockType))
                            isNearBreakable = true;
                    }

                    if (blockControllerList[index].GetBlockData().BreakingCondition == BREAKING_CONDITION.NEAR_ONLY_SAME_COLOR)
                    {
                        if (damageToBlockInfo.BlockData != null && blockControllerList[index].BlockType == damageToBlockInfo.BlockData.BlockType)
                            isNearBreakable = true;
                    }

                    if (!isNearBreakable)
                    {
                        isBreak = false;
                        break;
                    }
                }

                // Bomb-only blocks ignore non-bomb hits, and direction-bound ones also need the
                // bomb's direction to equal their own; in both cases the block is skipped and the
                // walk continues downward.
                if (blockControllerList[index].GetBlockData().BreakingConditionSpecial == BREAKING_CONDITION_SPECIAL.BOMB_ONLY && !damageToBlockInfo.IsBomb)
                {
                    isBreak = false;
                    continue;
                }

                if (blockControllerList[index].GetBlockData().BreakingConditionSpecial == BREAKING_CONDITION_SPECIAL.BOMB_DIRECTION_ONLY && !damageToBlockInfo.IsBomb)
                {
                    isBreak = false;
                    continue;
                }

                if (blockControllerList[index].GetBlockData().BreakingConditionSpecial == BREAKING_CONDITION_SPECIAL.BOMB_DIRECTION_ONLY 
                    && damageToBlockInfo.IsBomb 
                    && blockControllerList[index].GetBlockData().BreakingConditionSpeicialDirection != damageToBlockInfo.BombDirection)
                {
                    isBreak = false;
                    continue;
                }

                // After the stage ends only normal blocks take damage, so leftover obstacles stay
                // on the board.
                if (IsGameEnd && !blockControllerList[index].IsNormalBlock)
                {
                    isBreak = false;
                    continue;
                }

                // damagedBlock collects the blocks whose DamageToBlock reported a hit; callers use
                // it for timing and special block creation.
                if (blockControllerList[index].DamageToBlock(damageToBlockInfo) && damagedBlock != null)
                {
                    damagedBlock.Add(blockControllerList[index]);
                }

                isContinue = true;
                isBreak = true;
            }


            // A near pass never spreads further, so near damage travels one cell at most.
            if (checkNearCondition)
                return;

            // The list can carry blocks from earlier calls by the same caller, as in a match where
            // it spans every cell of the group; any middle-layer block in it triggers the spread.
            bool isExistDamageToMiddle = false;

            if (damagedBlock != null)
            {
                for (int i = 0; i < damagedBlock.Count; ++i)
                {
                    if (damagedBlock[i] == null)
                        continue;

                    if (damagedBlock[i].GetBlockData().BlockLayer == BLOCK_LAYER.MIDDLE)
                        isExistDamageToMiddle = true;
                }
            }

            // Each neighbour on the board gets a near pass, with NearDamageDirection set to that
            // neighbour's table index.
            if (isExistDamageToMiddle)
            {
                // Quad Direction
                CellIndex2 curCellIndex = new CellIndex2(index, MaxWidth, MaxHeight);
                CellIndex2[] nearCell = GetNearCellArray(curCellIndex);
                for (int i = 0; i < nearCell.Length; ++i)
                {
                    CellIndex2 checkCell = nearCell[i] + curCellIndex;
                    if (IsValidTileXY(checkCell) == false)
                        continue;

                    damageToBlockInfo.NearDamageDirection = (QUAD_DIRECTION)i;

                    DamageToBlock(blockLayer, checkCell.Index, damageToBlockInfo, true, damagedBlock);
                }
            }
        }

		/// <summary>
		/// A blast on one cell from a special block. Empty cells, cells already decided and cells
		/// with a block-bomb flag are left alone. Effect timings come from the effect row named by
		/// specialBlockEffectID, otherwise from the row for the source's special type, and from the
		/// normal row when neither is found. Each damaged special block adds a combo. During input
		/// the blast is queued for OnDeleteDecision; in other phases the damaged blocks go straight
		/// to the pending lists.
		/// </summary>
		public void BombingBlock(BlockData blockData, int damage, int index, QUAD_8DIRECTION direction, int deletingTag, int deletingOrder, string specialBlockEffectID = "")
		{
			BlockController curBlock = GetBlockByIndex(index);
			if (curBlock == null)
				return;
			
			if (curBlock != null && curBlock.IsDecidedToRemove == true)
				return;

			if (IsBlockBombCell(index))
				return;

			Google2u.SpecialBlockEffectDataRow specialBlockEffectData = null;
			if (string.IsNullOrEmpty(specialBlockEffectID))
			{
				if (blockData != null)
				{
					// back block
					specialBlockEffectData = Google2u.SpecialBlockEffectData.Instance.GetRow(blockData.SpecialBlockType.ToString());
				}
			}
			else
			{
				specialBlockEffectData = Google2u.SpecialBlockEffectData.Instance.GetRow(specialBlockEffectID);
			}

			if( specialBlockEffectData == null ) // row가없을수도있어서 기본 row 아이디로 얻어오도록 함. 
				specialBlockEffectData = Google2u.SpecialBlockEffectData.Instance.GetRow(Google2u.SpecialBlockEffectData.rowIds.BLOCK_NORMAL);

			DamageToBlockInfo bombInfo = new DamageToBlockInfo(blockData, new CellIndex2(index, MaxWidth, MaxHeight),
				damage, true, direction, specialBlockEffectData._WaitDeletingDuration_To,
                specialBlockEffectData._AfterDeletingDuration_To, specialBlockEffectData._AfterExplosionDuration_To);

			List<BlockController> damagedList = new List<BlockController>();
            DamageToBlock(BLOCK_LAYER.MIDDLE, index, bombInfo, damagedBlock: damagedList);
			
			for (int i = 0; i < damagedList.Count; ++i)
			{
				if (damagedList[i] == null)
					continue;

				if (damagedList[i].IsSpecial)
				{
					AddCombo();
				}
				if (m_gamePhase == GAME_PHASE.INPUTABLE)
					AddBombingBlock(bombInfo);
				else
					AddDamagedBlock(damagedList[i]);
			}
		}
		
		#region Grid configuration
		/// <summary>
		/// Cached length of one CellMargin step, where 0.66 by 0.66 gives about 0.933; 0 means not
		/// yet computed. It is computed on first read, so later CellMargin changes are not seen.
		/// </summary>
		private float m_cellDistance;

		public float CellDistance
		{
			get
			{
				if (m_cellDistance == 0)
				{
					m_cellDistance = CellMargin.magnitude;
				}

				return m_cellDistance;
			}
		}
		#endregion

		/// <summary>
		/// Destroys every block under the tile root and the grid root. The child loop pairs i--
		/// with ++i, so it always removes child 0 until none remain, since each DestroyImmediate
		/// shifts the remaining children down.
		/// </summary>
		public void ClearGame()
		{
			m_tileRoot = GameObject.FindGameObjectWithTag("TileRoot").transform;
			for (int i = 0; i < m_tileRoot.childCount; i++)
			{
				GameObject.DestroyImmediate(m_tileRoot.GetChild(i--).gameObject);
			}

			// Without a remembered grid root, the grid root object is found by name.
			if (null == m_gridRoot)
				GameObject.DestroyImmediate(GameObject.Find("GridRoot"));
			else
				GameObject.DestroyImmediate(m_gridRoot.gameObject);
		}

        /// <summary>
        /// Set by GameClear and GameOver and cleared by Continue and InitGame. The turn hooks,
        /// condition updates and Pause return early while it is set.
        /// </summary>
        private bool m_isGameEnd;              
        public bool IsGameEnd { get { return m_isGameEnd; } }                

        private bool m_isFirstTurn = true;
        public bool IsFirstTurn { get { return m_isFirstTurn; } }

        /// <summary>
        /// Turns left at clear time, which GameClearLastMatching spends one by one.
        /// </summary>
        private int m_remainTurn;

        private void StopAllBGM()
        {
            XCSingleton<SoundManager>.instance.StopSoundClip("bgm_ingame_normal");
            XCSingleton<SoundManager>.instance.StopSoundClip("bgm_ingame_warning");
            XCSingleton<SoundManager>.instance.StopSoundClip("bgm_ingame_boss");
        }

        /// <summary>
        /// Marks the stage as won, only once. WAITFOREND has no Update branch, so the board holds
        /// still while GameClearLastMatching turns the remaining turns into bonus effects and then
        /// returns to DELETEDECISION.
        /// </summary>
        public void GameClear()
        {
            if (m_isGameEnd)
                return;

            m_isGameEnd = true;

            XCSingleton<GameGUIManager>.instance.UpdateGameOverNumberText();

            m_remainTurn = m_gameCondition.GetGameClearRemainTurn();

            ChangeGamePhase(GAME_PHASE.WAITFOREND);

            if (XCSingleton<GameGUIManager>.instance.m_backgroundController != null && XCSingleton<GameGUIManager>.instance.m_backgroundController.m_backgroundObject != null)
            {
                XCSingleton<GameGUIManager>.instance.m_backgroundController.m_backgroundObject.StartSkyAnimator();
            }

            StopAllBGM();

            XCSingleton<SoundManager>.instance.PlaySoundClip("stage_complete");

            StartCoroutine(GameClearLastMatching());
        }
        public Animator m_gameClearLastMatchingAnimator;
        public ParticleSystem m_addTrunParticle;

        /// <summary>
        /// Clear-sequence coroutine. Two one-second beats show the clear effect, then each
        /// remaining turn gives one bonus every 0.2 seconds: a turn-moving effect toward a random
        /// normal block, each block used once, or 225 points when no block is left. Four turns and
        /// two normal blocks give two effects and 450 points. After all effects complete, special
        /// detonation is primed and match finding runs its end-of-stage branch.
        /// </summary>
        private IEnumerator GameClearLastMatching()
        {
            yield return new WaitForSeconds(1.0f);
            XCSingleton<SoundManager>.instance.PlaySoundClip("game_clear");
            XCSingleton<GameGUIManager>.instance.OpenGameClearEffectPanel();

            yield return new WaitForSeconds(1.0f);

            XCSingleton<GameGUIManager>.instance.HideGUIGameClearEffect();

            List<BlockController> normalBlocks = new List<BlockController>();

            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                if (m_block_middle[i].IsNormalBlock)
                    normalBlocks.Add(m_block_middle[i]);
            }

            List<GUITurnMovingEffect> guiTurnMovingEffects = new List<GUITurnMovingEffect>();
            for (int i = 0; i < m_remainTurn; ++i)
            {
                if (normalBlocks.Count == 0)
                {
                    AddScore(225);
                }
                else
                {
                    BlockController destroyBlock = normalBlocks[UnityEngine.Random.Range(0, normalBlocks.Count)];
                    normalBlocks.Remove(destroyBlock);

                    GUITurnMovingEffect guiEffect = NGUITools.AddChild(XCSingleton<GameGUIManager>.instance.gameObject, XCSingleton<XCObjectPool>.instance.GetPrefab(string.Empty, "TurnMovingEffect")).GetComponent<GUITurnMovingEffect>();
                    guiEffect.Init(null, destroyBlock, true);
                    guiTurnMovingEffects.Add(guiEffect);
                }

                m_gameCondition.RemoveTurn(1);
                
                // The counter animator and the particle start with the first bonus and stay on for
                // the rest.
                if (m_gameClearLastMatchingAnimator.isActiveAndEnabled == false)
                {
                    m_gameClearLastMatchingAnimator.enabled = true;

                    if (!m_addTrunParticle.isPlaying)
                        m_addTrunParticle.Play();
                }
                

                PunchingTurnText();

                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < guiTurnMovingEffects.Count; ++i)
            {
                if (guiTurnMovingEffects == null)
                    continue;

                while (!guiTurnMovingEffects[i].IsComplete)
                {
                    yield return null;
                }
            }

            m_removeSpecialBlockTime = m_removeSpecialBlockDuration;

            ChangeGamePhase(GAME_PHASE.DELETEDECISION);
        }

		/// <summary>
		/// Shows the first non-in-game booster that clearing this stage unlocks, waits for the
		/// observers to finish the clear, then opens the clear panel.
		/// </summary>
		private IEnumerator GameClearFinish()
        {
            foreach (var booster in DataManager.instance.Booster.GetBoosterList())
            {
                bool isBreakForeach = false;

                if (booster.Type == BoosterData.TYPE.BT_INGAME) continue;

                for (int j = 0; j < booster.OpenConditions.Count; j++)
                {
                    if (booster.OpenConditions[j].Type == BoosterData.OpenCondition.Type_e.BOC_STAGE_CLEAR && booster.OpenConditions[j].Param == gameStageData.InternalName)
                    {
                        XCSingleton<GameGUIManager>.instance.ShowGetBoosterInfo(booster);
                        isBreakForeach = true;
                        break;
                    }
                }

                if (isBreakForeach)
                    break;
            }

            while (!XCSingleton<ObserverManager>.instance.OnUpdateGameClear()) {
                yield return null;
            }

            OpenGameClearPanel();
        }

        public void PunchingTurnText(bool isAddTurnEffect = false)
        {
            m_gameClearLastMatchingAnimator.Play(0);

            if (isAddTurnEffect)
            {
                m_addTrunParticle.Clear();
                m_addTrunParticle.Play();
            }
        }

        /// <summary>
        /// Creates a random special block at a cell, weighted over 100 entries: cross bomb 15,
        /// column bomb 30, row bomb 30 and bomb 25, so a row bomb appears 30% of the time. The
        /// colour comes from the stage respawn types, or from any type when that list is empty.
        /// </summary>
        public void CreateRandomSpecialBlock(CellIndex2 cellIdx)
        {
            List<SPECIAL_BLOCK_TYPE> specialBlockProb = new List<SPECIAL_BLOCK_TYPE>();

            // probability = 15
            for (int i = 0; i < 15; ++i)
            {
                specialBlockProb.Add(SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB);
            }

            // probability = 30
            for (int i = 0; i < 30; ++i)
            {
                specialBlockProb.Add(SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB);
            }

            // probability = 30
            for (int i = 0; i < 30; ++i)
            {
                specialBlockProb.Add(SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB);
            }

            // probability = 25
            for (int i = 0; i < 25; ++i)
            {
                specialBlockProb.Add(SPECIAL_BLOCK_TYPE.BLOCK_BOMB);
            }

            BLOCK_TYPE blockType = BLOCK_TYPE.BLOCK_1;

            if (m_currentStageData.RespawnBlockTypes.Count != 0)
                blockType = m_currentStageData.RespawnBlockTypes[UnityEngine.Random.Range(0, m_currentStageData.RespawnBlockTypes.Count)];
            else
                blockType = (BLOCK_TYPE)UnityEngine.Random.Range(0, (int)BLOCK_TYPE.BLOCK_TYPE_MAX);

            CreateBlock(
                XCSingleton<ResourceManager>.instance.GetSpecialBlockData(blockType, specialBlockProb[UnityEngine.Random.Range(0, specialBlockProb.Count)]),
                cellIdx,
                null
                );
        }

        /// <summary>
        /// Marks the stage as lost, only once, and switches to GAMEEND, where Update changes no
        /// phase. The game over popup opens after one second.
        /// </summary>
        public void GameOver()
        {
            if (m_isGameEnd)
                return;

            m_isGameEnd = true;		
			XCSingleton<GameGUIManager>.instance.UpdateGameOverNumberText();

            ChangeGamePhase(GAME_PHASE.GAMEEND);

            XCSingleton<GameGUIManager>.instance.HideGUIGameClearEffect();

            StartCoroutine(OnGameOver());
        }

        private IEnumerator OnGameOver()
        {
            XCSingleton<GameGUIManager>.instance.PlayCharacterAnimation(CHARACTER_ANIM_NAME.GAME_OVER);
            if (m_bossController != null)
                m_bossController.PlayStageFaield();

            yield return new WaitForSeconds(1.0f);

            OpenGameOverPanel();
            XCSingleton<SoundManager>.instance.PlaySoundClip("stage_Fail");
        }

		public void InitGame()
		{
            InitGame(stageName);
		}        

        /// <summary>
        /// An empty name loads no stage data, which builds a random board at the current size.
        /// </summary>
        private void InitGame(string stageName)
        {
            StageData stageData = null;
            if (string.IsNullOrEmpty(stageName) == false)
                stageData = XCSingleton<ResourceManager>.instance.GetStageData(stageName);

            InitGame(stageData);
        }

        public List<FriendInfo> FriendList { get; protected set; }
        private List<FriendInfo> m_passedFriendInfo = new List<FriendInfo>();

        /// <summary>
        /// Returns the friend with the highest stage score between the old and the new score,
        /// inclusive, or null. With scores moving from 1000 to 1500 and friends at 1100, 1400 and
        /// 1600, the result is the 1400 friend; equal scores go to the later friend in the list.
        /// </summary>
        private FriendInfo GetPassedFriend(int prevScore, int newScore)
        {
            FriendInfo passedFriend = null;
            int score = prevScore;
            if (FriendList == null)
                return null;
            foreach (FriendInfo info in FriendList) {
                var stageInfo = info.GetStageInfo(gameStageData.ID);
                if (stageInfo == null) {
                    continue;
                }

                if (stageInfo.Score >= score && stageInfo.Score <= newScore) {
                    score = stageInfo.Score;
                    passedFriend = info;
                }
            }
            return passedFriend;
        }

        /// <summary>
        /// Builds a stage from scratch. Runtime lists and phases are reset first, the stage's cell
        /// records are initialised and its respawn types default to every type, then resources,
        /// input and a fresh GameCondition are prepared. Old blocks and grid tiles are destroyed,
        /// and the layer arrays are rebuilt at the stage's size and filled from its data. Empty
        /// middle cells get random blocks and each cell gets a grid tile. A board that starts with
        /// a match or no move is reshuffled, then boss, character, GUI and counters are set up.
        /// </summary>
        public void InitGame(StageData stageData)
        {
            if (m_respawnHiddenBlocks != null)
            {
                m_respawnHiddenBlocks.Clear();
                m_respawnHiddenBlocks = null;
            }

            m_gamePhase = GAME_PHASE.NOT_AVAILABLE;
            m_prevGamePhase = GAME_PHASE.NOT_AVAILABLE;
            XCSingleton<SoundManager>.instance.PlaySoundClip("stage_load");
            XCSingleton<ObserverManager>.instance.ClearGame();
            XCSingleton<GameTutorial.TutorialManager>.instance.Init();            

            m_currentStageData = stageData;
            if (m_currentStageData != null)
            {                
                for (int i = 0; i < MaxBlockNumber; ++i)
                {
                    CellIndex2 index2 = new CellIndex2(i, MaxWidth, MaxHeight);
                    CellInfo cellInfo = m_currentStageData.GetCellInfo(index2.x, index2.y);
                    if (cellInfo != null)
                    {
                        cellInfo.Init();
                    }
                }

                // An empty respawn list means every colour below BLOCK_TYPE_MAX can appear.
                if (m_currentStageData.RespawnBlockTypes.Count == 0)
                {
                    for (int i = 0; i < (int)BLOCK_TYPE.BLOCK_TYPE_MAX; ++i)
                    {
                        m_currentStageData.RespawnBlockTypes.Add((BLOCK_TYPE)i);
                    }
                }
            }

            XCSingleton<ResourceManager>.instance.Init(stageData);

            // Only the first call creates the input handler; later stages reuse it.
            if (m_inputDelegate == null)
            {
                m_inputDelegate = new ThreeMatchInput();
                m_inputDelegate.Init(this);
            }

            m_gameCondition = new GameCondition();
            m_gameCondition.Init(stageData);
            m_gameCondition.AddToObserverManager();

            m_tileRoot = GameObject.FindGameObjectWithTag("TileRoot").transform;
            if (!m_gridRoot)
            {
                m_gridRoot = new GameObject("GridRoot").transform;
                m_gridRoot.transform.parent = m_tileRoot;
                m_gridRoot.transform.position = m_tileRoot.transform.position;
                m_gridRoot.transform.rotation = m_tileRoot.transform.rotation;
                m_gridRoot.transform.localScale = m_tileRoot.transform.localScale;
            }

            // etc blocks
            if (m_block_deep_bottom != null)
            {
                for (int i = 0; i < m_block_deep_bottom.Length; ++i)
                {
                    if (m_block_deep_bottom[i] == null)
                        continue;

                    // Only blocks whose object is still active are destroyed, but every slot is
                    // cleared either way.
                    if (m_block_deep_bottom[i].SelfGameObject.activeSelf)
                        m_block_deep_bottom[i].Destroy();

                    m_block_deep_bottom[i] = null;
                }
            }

            if (m_block_bottom != null)
            {
                for (int i = 0; i < m_block_bottom.Length; ++i)
                {
                    if (m_block_bottom[i] == null)
                        continue;

                    if (m_block_bottom[i].SelfGameObject.activeSelf)
                        m_block_bottom[i].Destroy();

                    m_block_bottom[i] = null;
                }
            }

            if (m_block_middle != null)
            {
                for (int i = 0; i < m_block_middle.Length; ++i)
                {
                    if (m_block_middle[i] == null)
                        continue;

                    if (m_block_middle[i].SelfGameObject.activeSelf)
                        m_block_middle[i].Destroy();

                    m_block_middle[i] = null;
                }
            }

            if (m_block_upper != null)
            {
                for (int i = 0; i < m_block_upper.Length; ++i)
                {
                    if (m_block_upper[i] == null)
                        continue;

                    if (m_block_upper[i].SelfGameObject.activeSelf)
                        m_block_upper[i].Destroy();

                    m_block_upper[i] = null;
                }
            }

            if (m_block_upper_upper != null)
            {
                for (int i = 0; i < m_block_upper_upper.Length; ++i)
                {
                    if (m_block_upper_upper[i] == null)
                        continue;

                    if (m_block_upper_upper[i].SelfGameObject.activeSelf)
                        m_block_upper_upper[i].Destroy();

                    m_block_upper_upper[i] = null;
                }
            }

            if (m_grid != null)
            {
                for (int i = 0; i < m_grid.Length; ++i)
                {
                    if (m_grid[i] == null)
                        continue;

                    XCSingleton<XCObjectPool>.instance.Destroy(m_grid[i].gameObject);
                    m_grid[i] = null;
                }
            }

            // The order of these Add calls maps each BLOCK_LAYER value to its array by position,
            // so both branches below add deep bottom, bottom, middle, upper and upper upper in
            // that order.
            m_block_all.Clear();

            if (stageData == null)
            {
                m_block_all.Add(m_block_deep_bottom);
                m_block_all.Add(m_block_bottom);
                m_block_all.Add(m_block_middle);
                m_block_all.Add(m_block_upper);
                m_block_all.Add(m_block_upper_upper);

                for (int i = 0; i < MaxWidth * MaxHeight; ++i)
                {
                    CellIndex2 index2 = GetBlockXY(i);
                    CreateRandomDefaultBlock(
                        index2            
                        );
                }
            }
            else
            {
                // The board size changes before the arrays are rebuilt, so every index from this
                // point on uses the stage's width and height.
                MaxWidth = stageData.MaxWidthIdx;
                MaxHeight = stageData.MaxHeightIdx;

                m_block_deep_bottom = new BlockController[MaxWidth * MaxHeight];
                m_block_bottom = new BlockController[MaxWidth * MaxHeight];
                m_block_middle = new BlockController[MaxWidth * MaxHeight];
                m_block_upper = new BlockController[MaxWidth * MaxHeight];
                m_block_upper_upper = new BlockController[MaxWidth * MaxHeight];
                m_grid = new GridController[MaxWidth * MaxHeight];
                m_block_middle_preview = new BlockController[MaxWidth * MaxHeight];

                m_block_all.Add(m_block_deep_bottom);
                m_block_all.Add(m_block_bottom);
                m_block_all.Add(m_block_middle);
                m_block_all.Add(m_block_upper);
                m_block_all.Add(m_block_upper_upper);


                // Blocks are created layer by layer from stage data; an entry naming unknown block
                // data is logged and skipped.
                for (int i = 0; i < (int)BLOCK_LAYER.MAX; ++i)
                {
                    List<BlockDataInfo> info = stageData.GetBlockDataInfosByLayer((BLOCK_LAYER)i);

                    for (int j = 0; j < info.Count; ++j)
                    {
                        BlockData data = XCSingleton<ResourceManager>.instance.GetBlockData(info[j].BlockDataName);
                        if (data == null)
                        {
                            Debug.LogError("BlockData is missing : " + info[j].BlockDataName);
                            continue;
                        }
                        CreateBlock(
                            data, new CellIndex2(info[j].X, info[j].Y), info[j]);
                    }
                }
            }

            // Any middle cell the stage left empty gets a random default block.
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                {
                    CreateRandomDefaultBlock(
                        new CellIndex2(i, MaxWidth, MaxHeight)
                        );
                }
            }

            for (int i = 0; i < MaxWidth * MaxHeight; ++i)
            {
                CellIndex2 blockIndex = GetBlockXY(i);
                GameObject gridRow = XCSingleton<ResourceManager>.instance.GetHexGrid();
                gridRow.transform.parent = m_gridRoot;
                // Grid tiles sit one unit further along z than the deep-bottom block layer.
                gridRow.transform.position = GetBlockPosition(blockIndex.x, blockIndex.y, BLOCK_LAYER.DEEP_BOTTOM) + new Vector3(0, 0, 1);
                m_grid[i] = gridRow.GetComponent<GridController>();
                m_grid[i].Init(i, GetStageDataCellInfo(blockIndex.x, blockIndex.y));
            }

            RefreshAllBlockMiddlePreview();
            // 15 gauge points per row, so a 9-row board needs 135.
            m_feverGaugeMax = 15 * MaxHeight;

            // 처음 실행 시퀀스 강제 셔플
			if (IsExistsMatchedBlock() || !IsExistWillMatchedBlock())
			{
				Debug.Log("Init Game : RearrangeAllNormalBlocks");
				// A starting board with a standing match or no possible move is reshuffled until
				// neither holds, within the retry limit.
				RearrangeAllNormalBlocks(0, true);
			}

            // Friend scores for this stage feed GetPassedFriend; without friend data the list
            // keeps its earlier value.
            if (XCSingleton<UserDataManager>.instance.Friend != null) {
                FriendList = XCSingleton<UserDataManager>.instance.Friend.GetFriendsStageData(gameStageData);
            }

            // A boss from a previous stage is returned to the pool and its health bar hidden
            // before any new boss is created.
            if (m_bossController != null)
            {
                XCSingleton<XCObjectPool>.instance.Destroy(m_bossController.gameObject);
                XCSingleton<GameGUIManager>.instance.guiBossHpBar.HideHpBar();
                m_bossController = null;
            }

            // The boss comes from the client stage row for this stage; stages without a boss ID
            // have no boss.
            Google2u.ClientStageDataRow clientStageData = Google2u.ClientStageData.Instance.GetRow(gameStageData.InternalName);
            if (clientStageData != null && string.IsNullOrEmpty(clientStageData._BossID) == false)
            {
                Google2u.ClientBossDataRow bossData = Google2u.ClientBossData.Instance.GetRow(clientStageData._BossID);
                GameObject bossObject = XCSingleton<XCObjectPool>.instance.CreateObject(bossData._BossPrefabName, "BossPrefab/");
                m_bossController = bossObject.GetComponent<BossBase>();
                m_bossController.Init(clientStageData._BossID);
                m_bossController.SelfTransform.parent = XCSingleton<GameGUIManager>.instance.backgroundController.bossPivot;
                m_bossController.SelfTransform.localPosition = Vector3.zero;

                XCSingleton<GameGUIManager>.instance.PlayCharacterAnimation(CHARACTER_ANIM_NAME.BOSS_STAGE_IDLE);
            }

            if (m_characterController != null)
            {
                XCSingleton<XCObjectPool>.instance.Destroy(m_characterController.gameObject);
                m_characterController = null;
            }

            // The character shown is the one for the equipped card; when no character data
            // matches, no character is created.
            CharacterData currentCharacterData = DataManager.instance.Character.GetCharacterData(XCSingleton<UserDataManager>.instance.UserData.EquippedCard);
            if (currentCharacterData != null)
            {
                Google2u.ClientCharacterDataRow characterData = Google2u.ClientCharacterData.Instance.GetRow(currentCharacterData.InternalName);
                GameObject characterObject = XCSingleton<XCObjectPool>.instance.CreateNGUIObject(characterData._CharacterPrefabName, XCSingleton<GameGUIManager>.instance.m_cardRespawnRoot.gameObject, "Card_Game/");
                m_characterController = characterObject.GetComponent<CharacterBase>();
                m_characterController.Init(currentCharacterData.InternalName);
            }

            XCSingleton<GameGUIManager>.instance.Init();

            m_score = 0;
            // The end-of-stage bonus fills the gauge; the next stage starts out of fever.
            m_feverGauge = 0;
            m_feverPhase = FEVER_PHASE.FEVER_WAIT;
            m_feverModeTurn = 0;
            // Chain counters, continues and the first-turn state restart with each stage.
            m_combo = 0;
            m_blockNumber = 0;
            m_continueNumber = 0;
            m_isFirstTurn = true;

			m_isGameEnd = false;
            m_isGameStarted = false;
            // A shuffle cut short by leaving the stage must not hold the next board still.
            s_isShuffling = false;
            m_isPausePanelActive = false;

            XCSingleton<GameGUIManager>.instance.UpdateGameOverNumberText();

            // The game over popup's ad-use flag is reset for each stage.
            GUIGameOver.instance.IsAdAlreadyUsed = false;
        }

        public int GetBlockIndex(CellIndex2 idx)
        {
            return GetBlockIndex(idx.x, idx.y);
        }

        /// <summary>
        /// Cell to slot index, row-major starting from the bottom row: on a 9-wide board, (4, 2) is
        /// 2 * 9 + 4 = 22.
        /// </summary>
        public int GetBlockIndex(int x, int y)
        {
            return y * MaxWidth + x;
        }

        /// <summary>
        /// Inverse of GetBlockIndex: on a 9-wide board, 22 gives y = 22 / 9 = 2 and x = 22 % 9 = 4.
        /// </summary>
        public CellIndex2 GetBlockXY(int idx)
        {
            CellIndex2 index2 = new CellIndex2();
            index2.y = idx / MaxWidth;
            index2.x = idx % MaxWidth;

            return index2;
        }

        /// <summary>
        /// Depth per layer: the middle layer sits at BlockLayerOrder, and each layer step moves
        /// layerMargin along z, with layers that have a lower BLOCK_LAYER value than MIDDLE going
        /// to positive z. With the defaults, one step below gives 1 and one above gives -1.
        /// </summary>
        public float GetBlockZOrder(BLOCK_LAYER blockLayer)
        {
            return BlockLayerOrder + (((int)BLOCK_LAYER.MIDDLE - (int)blockLayer) * layerMargin);
        }       

        public Vector3 GetBlockPosition(int x, int y, BLOCK_LAYER blockLayer = BLOCK_LAYER.MIDDLE)
        {
            return GetBlockPosition(x, y, CellMargin, blockLayer);
        }

        /// <summary>
        /// Centres the board on the tile root. With 9 columns and a margin of 0.66, column 0 sits
        /// at -2.97 + 0.33 = -2.64 and column 4 at 0. On hexagon grids even columns sit half a cell
        /// lower, since their y offset is 0 instead of 0.33. z comes from the layer.
        /// </summary>
        public Vector3 GetBlockPosition(int x, int y, Vector2 cellMargin, BLOCK_LAYER blockLayer = BLOCK_LAYER.MIDDLE)
        {
			Vector3 posFromLeftBottom = new Vector3();

			posFromLeftBottom.x = -(MaxWidth / 2f * cellMargin.x) + cellMargin.x * x + cellMargin.x / 2f;

			float yMarginOffset = cellMargin.y / 2.0f;

			if (IsHexagon)
			{
				if (x % 2 == 0)
                    yMarginOffset = 0;
			}

			posFromLeftBottom.y = -(MaxHeight / 2f * cellMargin.y) + cellMargin.y * y + yMarginOffset;
			posFromLeftBottom.z = GetBlockZOrder(blockLayer);

			posFromLeftBottom += m_tileRoot.position;

            return posFromLeftBottom;
        }

        /// <summary>
        /// Hexagon neighbours for even columns: up, down, then the two cells to the right, then the
        /// two to the left. Because even columns sit half a cell lower, their side neighbours are
        /// in the same row and the row below.
        /// </summary>
        private CellIndex2[] m_nearByCellEven = 
        {
            new CellIndex2(0, 1), new CellIndex2(0, -1),  new CellIndex2(1, 0),   new CellIndex2(1, -1), new CellIndex2(-1, 0), new CellIndex2(-1, -1)
        };

        /// <summary>
        /// Same order for odd columns, which sit half a cell higher, so their side neighbours are
        /// in the row above and the same row.
        /// </summary>
        private CellIndex2[] m_nearByCellOdd = 
        {
            new CellIndex2(0, 1), new CellIndex2(0, -1),  new CellIndex2(1, 1),   new CellIndex2(1, 0), new CellIndex2(-1, 1), new CellIndex2(-1, 0)
        };

        /// <summary>
        /// Square neighbours up, down, left and right. CheckBlockMatched and DamageToBlock index
        /// this by (int)QUAD_DIRECTION, so that enum's order must match.
        /// </summary>
        private CellIndex2[] m_nearByCell = 
        {
            new CellIndex2(0, 1), new CellIndex2(0, -1),  new CellIndex2(-1, 0), new CellIndex2(1, 0)
        };

        public CellIndex2[] GetNearCellArray(CellIndex2 centerIndex)
        {
            if (IsHexagon)
            {
                if (centerIndex.x % 2 == 0)
                {
                    return m_nearByCellEven;
                }
                else
                {
                    return m_nearByCellOdd;
                }
            }
            else
            {
                return m_nearByCell;
            }
        }

        /// <summary>
        /// Column 0 is even, so hexagon grids get the even-column table.
        /// </summary>
        public CellIndex2[] GetNearCellArray()
        {
            return GetNearCellArray(new CellIndex2(0,0));
        }

        public int currentMatchedBlockInPreview;

		/// <summary>
		/// Rebuilds the preview layer and sums the group sizes found from every preview cell whose
		/// search reaches MatchBlockNumber, leaving the sum in currentMatchedBlockInPreview. Flags
		/// are cleared afterwards, and the result is true when the sum reaches MatchBlockNumber.
		/// </summary>
		public bool IsExistMatchedInPreviewCell(bool isRefreshPosition = true)
		{
			RefreshAllBlockMiddlePreview(isRefreshPosition);

			currentMatchedBlockInPreview = 0;
			for (int i = 0; i < m_block_middle_preview.Length; ++i)
			{
				if (m_block_middle_preview[i] == null)
					continue;

				int count = CheckBlockMatched(
					m_block_middle_preview[i].XPos, m_block_middle_preview[i].YPos, m_block_middle_preview[i].BlockType
					, null, m_block_middle_preview);

				if (count >= MatchBlockNumber)
				{
					currentMatchedBlockInPreview += count;
				}
			}

			for (int i = 0; i < m_block_middle_preview.Length; ++i)
			{
				if (m_block_middle_preview[i] == null)
					continue;

				m_block_middle_preview[i].ClearCheckedToRemoveFlag();
			}

			if (currentMatchedBlockInPreview >= MatchBlockNumber)
				return true;

			return false;
		}

		/// <summary>
		/// Tests each dragged block at its preview cell in the preview layer and stops at the first
		/// match. Checked flags on middle blocks are cleared after every probe, and an empty drag
		/// never matches.
		/// </summary>
		public bool IsCurrentDraggingMatched(List<BlockController> draggingBlock)
        {
            if (draggingBlock.Count == 0)
                return false;
            
            bool isMatched = false;
            for (int i = 0; i < draggingBlock.Count; ++i)
            {
                int count = CheckBlockMatched(
                    draggingBlock[i].XPreview, draggingBlock[i].YPreview, draggingBlock[i].BlockType
                    ,null, m_block_middle_preview);

                if (count >= MatchBlockNumber)
                {
                    isMatched = true;
                }

                for (int j = 0; j < m_block_middle.Length; ++j)
                {
                    if (m_block_middle[j] == null)
                        continue;

                    m_block_middle[j].ClearCheckedToRemoveFlag();
                }

                if (isMatched)
                    break;
            }

            return isMatched;
        }


        /// <summary>
        /// Moves every middle block's preview cell back to its real cell, except for the blocks in
        /// except, which are compared by reference.
        /// </summary>
        public void ResetAllBlockPreviewIndex(List<BlockController> except)
        {
            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;

                bool isExcept = false;

                for (int j = 0; j < except.Count; ++j)
                {
                    if (except[j] == null)
                        continue;

                    if (m_block_middle[i] == except[j])
                    {
                        isExcept = true;
                    }
                }

                if (isExcept)
                    continue;

                m_block_middle[i].SetPreviewBlockIndex(m_block_middle[i].XPos, m_block_middle[i].YPos);
            }
        }

        /// <summary>
        /// Offsets that complete a 2 by 2 square from its lower-left cell; the hexagon variants
        /// shift the right column by parity.
        /// </summary>
        private CellIndex2[] m_checkRectArray = { new CellIndex2(0, 1), new CellIndex2(1, 0), new CellIndex2(1, 1) };
        private CellIndex2[] m_checkRectArrayEvenLeft = { new CellIndex2(0, 1), new CellIndex2(1, 0), new CellIndex2(1, 1) };
        private CellIndex2[] m_checkRectArrayOddLeft = { new CellIndex2(0, 1), new CellIndex2(1, 1), new CellIndex2(1, 2) };
        private CellIndex2[] m_checkRectArrayEvenRight = { new CellIndex2(0, 1), new CellIndex2(1, -1), new CellIndex2(1, 0) };
        private CellIndex2[] m_checkRectArrayOddRight = { new CellIndex2(0, 1), new CellIndex2(1, 0), new CellIndex2(1, 1) };

        /// <summary>
        /// The four orthogonal offsets that must be filled for a cell to be the centre of a plus.
        /// </summary>
        private CellIndex2[] m_checkCrossArray = { new CellIndex2(0, 1), new CellIndex2(0, -1), new CellIndex2(1, 0), new CellIndex2(-1, 0) };

        private int CheckBlockMatched(int x, int y, BLOCK_TYPE type, List<CellIndex2> matchedList = null, BlockController[] blockControllers = null, string findBlockName = "")
        {
            return CheckBlockMatched(x, y, type, QUAD_DIRECTION.CENTER, false, matchedList, blockControllers, findBlockName);
        }

        /// <summary>
        /// Recursive match counter. A CENTER call walks right and left, then up and down, and an
        /// axis counts only if its two walks together find at least MatchBlockNumber - 1 blocks;
        /// otherwise their flags are cleared so those blocks stay free for other groups. A walking
        /// call adds its block and continues the same way, then runs a CENTER search from its own
        /// cell to pick up crossing lines without adding their count. The checked flag stops walks
        /// from revisiting cells. A row of three searched from its middle gives 1 + (1 + 1) = 3.
        /// </summary>
        private int CheckBlockMatched(int x, int y, BLOCK_TYPE type, QUAD_DIRECTION direction, bool isCheckConnected = false, List<CellIndex2> matchedList = null, BlockController[] blockControllers = null, string findBlockName = "")
        {
            // No-colour and out-of-range types never match by colour; when a findBlockName is
            // given they can still match by name.
            if ((int)type >= MaxBlockType || type == BLOCK_TYPE.BLOCK_NO_COLOR)
            {
                if (string.IsNullOrEmpty(findBlockName))
                {
                    return 0;
                }
            }

            BlockController blockController = null;
            if (blockControllers == null)
            {
                blockController = GetBlockByXY(x, y, BLOCK_LAYER.MIDDLE);
            }
            else
            {
                CellIndex2 index = new CellIndex2(x, y);
                if (IsValidTileXY(index))
                    blockController = blockControllers[index.Index];
            }

            if (blockController == null)
                return 0;            

            if (blockController.IsNormalBlock == false)
                return 0;

            // Only walks skip a flagged block, so a CENTER search can restart on a cell that is
            // already part of a group.
            if (blockController.IsCheckedBlock() && direction != QUAD_DIRECTION.CENTER)
                return 0;

            if (blockController.IsRotten)
				return 0;

			if (IsBlankTileXY(new CellIndex2(x, y)))
				return 0;

            bool isCanConnect = true;
            if (isCheckConnected)
            {
                isCanConnect = blockController.IsConnectable;
            }

            // A block matches by colour, or by data name when a name is given; when connections
            // are checked, a block that cannot connect is not counted.
            if (blockController.BlockType == type || (!string.IsNullOrEmpty(findBlockName) && blockController.GetBlockData().BlockDataName.Equals(findBlockName)))
            {
                if (isCanConnect)
                {
                    if (matchedList != null)
                    {
                        matchedList.Add(new CellIndex2(x, y));
                    }

                    blockController.CheckBlockToRemove();
                    // A stacked block counts as StackCount blocks.
                    int totalMatchCount = blockController.StackCount;
                    CellIndex2[] nearCell = m_nearByCell;

                    if (direction == QUAD_DIRECTION.CENTER)
                    {
                        List<CellIndex2> newMatchedList = new List<CellIndex2>();

                        QUAD_DIRECTION firstDirection = QUAD_DIRECTION.CENTER;

                        for (int i = 0; i < 2; ++i)
                        {
                            newMatchedList.Clear();

                            int axisMatchCount = 0;
                            if (i == 0)
                            {
                                firstDirection = QUAD_DIRECTION.RIGHT;
                                axisMatchCount += CheckBlockMatched(x + nearCell[(int)firstDirection].x, y + nearCell[(int)firstDirection].y,
                                    type, firstDirection, isCheckConnected, newMatchedList, blockControllers, findBlockName);

                                firstDirection = QUAD_DIRECTION.LEFT;
                                axisMatchCount += CheckBlockMatched(x + nearCell[(int)firstDirection].x, y + nearCell[(int)firstDirection].y,
                                    type, firstDirection, isCheckConnected, newMatchedList, blockControllers, findBlockName);
                            }
                            else
                            {
                                firstDirection = QUAD_DIRECTION.UP;
                                axisMatchCount += CheckBlockMatched(x + nearCell[(int)firstDirection].x, y + nearCell[(int)firstDirection].y,
                                    type, firstDirection, isCheckConnected, newMatchedList, blockControllers, findBlockName);

                                firstDirection = QUAD_DIRECTION.DOWN;
                                axisMatchCount += CheckBlockMatched(x + nearCell[(int)firstDirection].x, y + nearCell[(int)firstDirection].y,
                                    type, firstDirection, isCheckConnected, newMatchedList, blockControllers, findBlockName);
                            }

                            // MatchBlockNumber - 1 is 2, which with the centre makes a line of 3.
                            if (axisMatchCount >= (MatchBlockNumber - 1))
                            {
                                totalMatchCount += axisMatchCount;

                                if (matchedList != null)
                                    matchedList.AddRange(newMatchedList);
                            }
                            else
                            {
                                for (int j = 0; j < newMatchedList.Count; ++j)
                                {
                                    BlockController newBlockController = null;
                                    if (blockControllers == null)
                                    {
                                        newBlockController = GetBlockByXY(newMatchedList[j].x, newMatchedList[j].y, BLOCK_LAYER.MIDDLE);
                                    }
                                    else
                                    {
                                        CellIndex2 newIndex = new CellIndex2(newMatchedList[j].x, newMatchedList[j].y);
                                        if (IsValidTileXY(newIndex))
                                            newBlockController = blockControllers[newIndex.Index];
                                    }

                                    if (newBlockController != null)
                                        newBlockController.ClearCheckedToRemoveFlag();
                                }
                            }
                        }

                        // A centre whose group falls short is unflagged too, leaving no trace of
                        // the failed search; the short count is still returned.
                        if (totalMatchCount < MatchBlockNumber)
                        {
                            blockController.ClearCheckedToRemoveFlag();
                        }
                    }
                    else
                    {
                        //재귀함수를 통해 같은 색의 블록들을 체크
                        totalMatchCount += CheckBlockMatched(x + nearCell[(int)direction].x, y + nearCell[(int)direction].y,
                            type, direction, isCheckConnected, matchedList, blockControllers, findBlockName);
                        // The CENTER search from this cell finds lines crossing the walk, which
                        // form L and T shapes; its return value is dropped, so only matchedList
                        // grows.
                        CheckBlockMatched(x, y, type, QUAD_DIRECTION.CENTER, isCheckConnected, matchedList, blockControllers, findBlockName);
                    }
                    return totalMatchCount;
                }
            }

            return 0;
        }

        /// <summary>
        /// Flags the centre so the searches from its four neighbours cannot walk back into it, sums
        /// those searches and clears all middle flags; the result is true at 4 or more.
        /// </summary>
        public bool IsBlockTypeMatched(int x, int y, BLOCK_TYPE type)
        {
            BlockController curBlock = GetBlockByXY(x, y, BLOCK_LAYER.MIDDLE);
            curBlock.CheckBlockToRemove();

            int totalMatchCount = 0;
            for (int i = 0; i < m_nearByCell.Length; ++i )
            {
                totalMatchCount += CheckBlockMatched(x + m_nearByCell[i].x, y + m_nearByCell[i].y, type);
            }

            for (int i = 0; i < m_block_middle.Length; ++i)
            {
                if (m_block_middle[i] == null)
                    continue;           

                m_block_middle[i].ClearCheckedToRemoveFlag();            
            }

            if (totalMatchCount >= 4)
                return true;

            return false;
        }

        public BlockController GetBlockInPreviewByXY(int x, int y)
        {
            return GetBlockByXY(x, y, m_block_middle_preview);
        }

        /// <summary>
        /// Returns null for cells off the board or past the end of the given array.
        /// </summary>
        public BlockController GetBlockByXY(int x, int y, BlockController[] blockControllers)
        {
            if (x < 0 || x >= MaxWidth)
                return null;

            if (y < 0 || y >= MaxHeight)
                return null;

            int index = GetIndexByPos(x, y);
            if (blockControllers.Length > index)
            {
                return blockControllers[index];
            }
            return null;
        }

        public BlockController GetBlockByXY(int x, int y, BLOCK_LAYER blockLayer = BLOCK_LAYER.MIDDLE)
        {
            BlockController[] pBlockController = GetBlockControllerArray(blockLayer);
            return GetBlockByXY(x, y, pBlockController);
        }

        /// <summary>
        /// Blocks picked by skills during the current step; GetNormalBlockList skips them, and
        /// DELETEDECISION clears the list on every frame.
        /// </summary>
        private List<BlockController> m_selectedBlock = new List<BlockController>();
        public void AddSelectedBlock(BlockController blockController) { m_selectedBlock.Add(blockController); }
        public bool IsSelectedBlock(BlockController blockController) { return m_selectedBlock.Contains(blockController); }

        /// <summary>
        /// Returns null, not an exception, when no eligible block exists.
        /// </summary>
        public BlockController GetRandomNormalBlocks()
        {
            List<BlockController> normalBlocks = GetNormalBlockList();
            if (normalBlocks == null)
                return null;

            return normalBlocks[UnityEngine.Random.Range(0, normalBlocks.Count)];
        }

        /// <summary>
        /// Picks num distinct blocks by removing each pick from the candidates.
        /// </summary>
        public List<BlockController> GetRandomNormalBlocks(int num)
        {
            List<BlockController> normalBlocks = GetNormalBlockList();
            if (normalBlocks == null)
                return null;

            List<BlockController> randomBlocks = new List<BlockController>();
            for (int i = 0; i < num; ++i)
            {
                BlockController randBlock = normalBlocks[UnityEngine.Random.Range(0, normalBlocks.Count)];
                randomBlocks.Add(randBlock);
                normalBlocks.Remove(randBlock);
            }
            return randomBlocks;
        }

        /// <summary>
        /// Eligible blocks are normal, pickable, movable, not covered and not already selected; an
        /// empty result comes back as null.
        /// </summary>
        public List<BlockController> GetNormalBlockList()
        {
            List<BlockController> normalBlocks = new List<BlockController>();
            for (int i = 0; i < MaxBlockNumber; ++i)
            {
                BlockController blockController = GetBlockByIndex(i);
                if (blockController == null)
                    continue;

                if (blockController.IsNormalBlock == false)
                    continue;

                if (blockController.IsPickable == false) 
                    continue;

                if (blockController.IsMovable == false) 
                    continue;

                if (blockController.IsNoUpperBlock() == false) 
                    continue;

                if (m_selectedBlock.Contains(blockController))
                    continue;

                normalBlocks.Add(blockController);
            }

            if (normalBlocks.Count == 0)
                return null;

            return normalBlocks;
        }

        /// <summary>
        /// Picks a random block that a booster can break: from any layer, not yet damaged,
        /// breakable by boosters and connectable. A block that breaks by UPPER qualifies only when
        /// a middle block shares its cell.
        /// </summary>
        public BlockController GetRandomDisturbBlock()
        {
            List<BlockController> disturbBlocks = new List<BlockController>();
            for (int i = 0; i < m_block_all.Count; ++i)
            {
                for (int j = 0; j < m_block_all[i].Length; ++j)
                {
                    if (m_block_all[i][j] == null)
                        continue;

                    if (m_block_all[i][j].IsDamagedBlock())
                        continue;
                    
                    if (m_block_all[i][j].GetBlockData().IsBreakableByBooster && m_block_all[i][j].IsConnectable)
                    {
                        if (m_block_all[i][j].GetBlockData().BreakingCondition == BREAKING_CONDITION.UPPER)
                        {
                            if (m_block_middle[j] == null)  // 자신의 타입이 BreakingCondition.UPPER일 경우, 특정한 디스터브 블록에 포함되지 않음
                                continue;
                        }

                        disturbBlocks.Add(m_block_all[i][j]);
                    }
                }
            }

            if (disturbBlocks.Count == 0)
                return null;

            return disturbBlocks[UnityEngine.Random.Range(0, disturbBlocks.Count)];
        }

        /// <summary>
        /// Returns the neighbouring special block with the highest GetSpecialBlockOrder rank. On a
        /// tie the later neighbour wins because the comparison is &gt;=, and a special type with no
        /// rank is still chosen over having none.
        /// </summary>
        public BlockController GetNearMixedBlock(BlockController touchableBlock)
        {
            List<BlockController> availableBlocks = new List<BlockController>();
            CellIndex2[] nearCell = XCSingleton<GameManager>.instance.GetNearCellArray(touchableBlock.CellIndex);
            for (int i = 0; i < nearCell.Length; ++i)
            {
                CellIndex2 checkCell = touchableBlock.CellIndex + nearCell[i];

                BlockController blockController = XCSingleton<GameManager>.instance.GetBlockByXY(checkCell.x, checkCell.y);
                if (blockController == null)
                    continue;

                if (blockController.IsSpecial == false)
                    continue;

                availableBlocks.Add(blockController);
            }

            if (availableBlocks.Count == 0)
                return null;

            BlockController selectedBlock = null;
            int selectedOrder = 0;
            for (int i = 0; i < availableBlocks.Count; ++i)
            {
                int order = GetSpecialBlockOrder(availableBlocks[i].GetBlockData().SpecialBlockType);
                if (order >= selectedOrder)
                {
                    selectedBlock = availableBlocks[i];
                    selectedOrder = order;
                }
            }

            return selectedBlock;
        }

        /// <summary>
        /// Rank used when combining specials: rainbow 6 is highest, then coloring 5, bomb 4, cross
        /// bomb 3, row and column bombs 2 and guided missile 1; anything else is 0.
        /// </summary>
        private int GetSpecialBlockOrder(SPECIAL_BLOCK_TYPE type)
        {
            switch (type)
            {
                case SPECIAL_BLOCK_TYPE.BLOCK_GUIDED_MISSILE: return 1;
                case SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB: return 2;
                case SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB: return 2;
                case SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB: return 3;
                case SPECIAL_BLOCK_TYPE.BLOCK_BOMB: return 4;
                case SPECIAL_BLOCK_TYPE.BLOCK_COLORING: return 5;
                case SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW: return 6;
            }
            return 0;
        }

        /// <summary>
        /// Both blocks are looked up before either one moves, so the second lookup is not affected
        /// by the first change; this method writes no array itself.
        /// </summary>
        public void SwapBlock(CellIndex2 fromIdx, CellIndex2 toIdx)
        {
            BlockController fromBlock = GetBlockByXY(fromIdx.x, fromIdx.y);
            BlockController toBlock = GetBlockByXY(toIdx.x, toIdx.y);

            if (fromBlock != null)
            {
                fromBlock.SetBlockIndex(toIdx.x, toIdx.y);
            }

            if (toBlock != null)
            {
                toBlock.SetBlockIndex(fromIdx.x, fromIdx.y);
            }
        }

        /// <summary>
        /// Same formula as GetBlockIndex.
        /// </summary>
        public int GetIndexByPos(int x, int y)
        {
            return y * MaxWidth + x;
        }

        // ready boosters
        public static BoosterData[] readyBoosters = new BoosterData[0];

        private bool m_isGameStarted;

        /// <summary>
        /// Begins play after InitGame: music by stage kind, ready-booster delegates and the
        /// observers, then WAITFORSTART and the started flag that Update needs before the first
        /// match pass. Shop pause flags left from before are cleared.
        /// </summary>
        public void StartGame()
        {
            if (isBossStage)
                XCSingleton<SoundManager>.instance.PlaySoundClip("bgm_ingame_boss", isBGM: true);
            else
                XCSingleton<SoundManager>.instance.PlaySoundClip("bgm_ingame_normal", isBGM: true);

            for (int i = 0; i < readyBoosters.Length; ++i) {
                BoosterData data = readyBoosters[i];
                BoosterDelegate.CreateBoosterDelegate(data, null, 0);   // 장착한 부스터 게임시작에 이어주기. 
            }

            XCSingleton<ObserverManager>.instance.InitGame();
            ChangeGamePhase(GAME_PHASE.WAITFORSTART);
            m_isGameStarted = true;
            GUIReadyBoosterInfo.instance.Init();

            cashShopPause = false;
            packageShopPause = false;
		}

        public GameObject m_hugTimeStartPanel;
        public void OpenHugTimeStartPanel()
        {
            if (m_hugTimeStartPanel.activeSelf == false)
                m_hugTimeStartPanel.SetActive(true);
        }

        public GameObject m_gameOverPanel;
        /// <summary>
        /// The popup returns the continue count after the player's choice, and it is kept for the
        /// stage log.
        /// </summary>
        public void OpenGameOverPanel()
        {
            m_continueNumber = GUIGameOver.instance.ShowGameOverPopup(m_continueNumber);
        }

        public GameObject m_gameClearPanel;
        public void OpenGameClearPanel()
        {
          	m_gameClearPanel.SetActive(true);
        }

        public GameObject m_pauseButton;
        public GameObject m_pausePanel;
        private bool m_isPausePanelActive = true;

        /// <summary>
        /// Unity calls this with false when the app is resumed, so a resumed game opens the pause
        /// panel; nothing happens before the stage is set up.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (gamePhase == GAME_PHASE.NOT_AVAILABLE)
                return;

            if (!pauseStatus)
                Pause();
        }
        /// <summary>
        /// Refused during a tutorial, while a shop panel is open or a shop pause flag is set, and
        /// after the stage has ended.
        /// </summary>
        public void Pause()
        {
            if (XCSingleton<MagneticPuzzle.GameTutorial.TutorialManager>.instance.IsPlaying)
                return;

            if (GUICashShopPanel.instance != null && GUICashShopPanel.instance.isActiveAndEnabled)
                return;

            if (GUIGoldShopPanel.instance != null && GUIGoldShopPanel.instance.isActiveAndEnabled)
                return;

            if (m_isGameEnd)
                return;

            if (blockPause)
                return;

            m_pausePanel.SetActive(true);
        }

        public void Unpause()
        {
            m_pausePanel.SetActive(false);
        }        
        
        /// <summary>
        /// Static stage selection shared across scene loads: the stage being played, the stage to
        /// load next and a port to show in the lobby.
        /// </summary>
        public static GameStageData gameStageData = null;
        public static GameStageData nextGameStageData = null;
        public static PortData nextPortData = null;

        /// <summary>
        /// If the next stage is not open, nextGameStageData becomes null, the port that unlocks it
        /// is recorded and the game goes back to the lobby, whose map then shows that port.
        /// </summary>
        public void NextStage()
        {
            if (gameStageData == null)
                return;

            // Reset first, so returning to the lobby is the default when the next stage is not
            // open.
            nextGameStageData = null;
            if (XCSingleton<UserDataManager>.instance.IsStageOpen(gameStageData.NextStage))
            {
                nextGameStageData = gameStageData.NextStage;
            }
            else if (gameStageData.NextStage != null)              
            {
                // The first port-open condition of the next stage names the port to show.
                GameStageData.OpenCondition[] openConditions = gameStageData.NextStage.OpenConditions;

				foreach (GameStageData.OpenCondition condition in openConditions)
				{
					if (condition == null)
						continue;

					if (condition.Type == GameStageData.OpenCondition.TYPE.SOC_PORT_OPEN)
					{
						nextPortData = DataManager.instance.Port.GetPortData(condition.Param);

						break;
					}
				}
            }

            GameStageData prevStageData = gameStageData;
            if (nextGameStageData == null)
            {
                // The finished stage, not the next one, decides whether an ad plays before
                // loading.
                ShowFullScreenAd(prevStageData, OnLoadLobby, true);
                return;
            }

            gameStageData = nextGameStageData;
            stageName = gameStageData.StageDataName;
            ShowFullScreenAd(prevStageData, OnLoadGame, true);
        }

        /// <summary>
        /// Reloads the current stage after an analytics retention event; because this is not a
        /// next-stage call, the ad plays half the time.
        /// </summary>
        public void Retry()
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Stage Retry " + gameStageData.ID);

            GameStageData prevStageData = gameStageData;
            nextGameStageData = gameStageData;
            stageName = gameStageData.StageDataName;
            ShowFullScreenAd(prevStageData, OnLoadGame, false);
        }
        
        private void OnLoadGame(AdsManager.PlayAdsResult result)
        {
            XCSingleton<GUILoadingGame>.instance.LoadGame();
        }

        /// <summary>
        /// Ad policy before a scene change. After a stage clear there is no ad below ID 5, the
        /// review dialog at ID 5, no ad after odd IDs 7 to 19, and an ad otherwise, so clearing
        /// stage 7 loads at once and clearing stage 8 shows one. Retries and exits play an ad on a
        /// 1-in-2 roll. A skipped ad calls complete at once with a null result, and a missing stage
        /// also skips.
        /// </summary>
        public void ShowFullScreenAd(GameStageData stageData, AdsManager.OnCompletePlayAds complete, bool isNextStage)
        {
            if (stageData == null)
            {
                if (complete != null)
                    complete(null);

                return;
            }

            if (isNextStage)
            {
                if (stageData.ID < 5)
                {
                    if (complete != null)
                        complete(null);

                    return;
                }
                else if(stageData.ID == 5)
                {
                    // The review dialog receives complete and carries the load on from there.
                    GUIAppReview.Instance.onComplete = complete;
                    GUIAppReview.Instance.Open();
                    return;
                }
                else if (stageData.ID > 5 && stageData.ID <= 20)
                {
                    if (stageData.ID % 2 == 1)  // 홀수 스테이지 후 광고 없음
                    {
                        if (complete != null)
                            complete(null);

                        return;
                    }
				}
            }
            else
            {
                int percent = UnityEngine.Random.Range(0, 2);
                if (percent == 0)
                {
                    if (complete != null)
                        complete(null);

                    return;
                }
            }

			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Stage Clear Ads");

            XCSingleton<AdsManager>.instance.onCompletePlayAds = complete;
            XCSingleton<AdsManager>.instance.PlayAdFullScreen();
        }

        /// <summary>
        /// Resumes after a game over with extra turns. The end flag is lifted and input returns at
        /// once, which runs OnInputable because the phase was GAMEEND; the clear-effect GUI comes
        /// back two seconds later.
        /// </summary>
        public void Continue(int addTurn, int boosterID)
        {
            m_gameCondition.AddBoosterTurn(addTurn);

            XCSingleton<GameGUIManager>.instance.PlayCharacterAnimation(CHARACTER_ANIM_NAME.START);

            m_isGameEnd = false;

            XCSingleton<ObserverManager>.instance.OnContinueGame(addTurn);

            ChangeGamePhase(GAME_PHASE.INPUTABLE);

            StartCoroutine(OnContinue());
        }

        private IEnumerator OnContinue()
        {
			yield return new WaitForSeconds(2.0f);

            XCSingleton<GameGUIManager>.instance.ShowGUIGameClearEffect();
        }

        /// <summary>
        /// Returns to the lobby, using the same 1-in-2 ad roll as retries.
        /// </summary>
        public void ExitGame()
        {
            GameStageData prevStageData = gameStageData;
            ShowFullScreenAd(prevStageData, OnLoadLobby, false);
        }

        private void OnLoadLobby(AdsManager.PlayAdsResult result)
        {
            XCSingleton<GUILoadingGame>.instance.LoadLobby();
        }

		#region StageFail / StageLog Packet
		/// <summary>
		/// Reports a failed stage once the session has been checked. The fail record is stored
		/// locally either way; the packet is sent when the session is good and handed to the sync
		/// manager otherwise. A stage log with no clear and 0 stars follows, requested right away
		/// rather than after the fail packet.
		/// </summary>
		public void SendStageFailPacket(int reason)
		{
            XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(success =>
                {
                    c2s.StageFail packet = new c2s.StageFail();
                    packet.session_key = XCSingleton<SessionManager>.instance.SessionKey;

                    c2s.StageFail.StageFailInfo info = new c2s.StageFail.StageFailInfo();
                    info.fail_time = XCSingleton<TimeManager>.instance.CurUnixTime;
                    info.reason = reason;
                    info.stage_id = gameStageData.ID;
                    info.turn = gameCondition.CurrentTurn;
                    for (int i = 0; i < UsedBooster.Count; ++i) info.used_booster.Add(UsedBooster[i]);
                
                    packet.infos.Add(info);

                    XCSingleton<UserDataManager>.instance.OnStageFail(info);

                    if (success) {
                        XCSingleton<NetworkManager>.instance.SendPacket(packet);
                    } else {
                        XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(packet);
                    }
                }
            );

            SendStageLog(false, 0);
		}

        /// <summary>
        /// Sends a play summary after the session check. Booster names each get a trailing
        /// semicolon, so two boosters read as first;second;. The callback sends the packet whatever
        /// the session result.
        /// </summary>
        public void SendStageLog(bool cleared, int starNumber)
        {
            XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(success =>
            {
                c2s.StageLog packet = new c2s.StageLog();
                packet.session_key = XCSingleton<SessionManager>.instance.SessionKey;
                
                packet.in_game_booster = string.Empty;
                for (int i = 0; i < UsedBooster.Count; ++i)
                {
                    BoosterData boosterData = DataManager.instance.Booster.GetBoosterData(UsedBooster[i]);
                    if (boosterData == null)
                        continue;

                    packet.in_game_booster += boosterData.InternalName + ";";
                }

                packet.ready_booster = string.Empty;
                // Null ready-booster slots are skipped.
                for (int i = 0; i < readyBoosters.Length; ++i)
                {
                    if (readyBoosters[i] == null)
                        continue;

                    packet.ready_booster += readyBoosters[i].InternalName + ";";

                }

                packet.is_cleared = cleared;
                packet.retry = m_continueNumber;
                packet.score = m_score;
                packet.stage_internal_name = gameStageData.InternalName;
                packet.star_number = starNumber;
                packet.used_card = XCSingleton<UserDataManager>.instance.UserData.EquippedCard;
                packet.used_turn = gameCondition.CurrentTurn;

                XCSingleton<NetworkManager>.instance.SendPacket(packet);
            });
        }

        #endregion
    }
}
