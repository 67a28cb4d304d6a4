/*
 * Defines a puzzle block type as a Unity asset: serialized fields set its behaviour flags, turn
 * counts, visuals, effects and sounds, and its methods turn those settings into runtime data. HP
 * picks the sprite, 2D model and damage effect; block-type lists convert to and from bitmasks;
 * MakeBlockFunctionList turns each enabled feature into an initialized per-block function object;
 * and a cache of sprite animations, keyed by HP state and Animator state hash, is built once on
 * first use from Google2u animation rows. Small serializable helpers hold respawn and range
 * settings and a placement record that round-trips through a Hashtable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MagneticPuzzle;

namespace MagneticPuzzle
{
    public class BlockData : ScriptableObject
    {
        public string BlockDataName = "NewBlockData";

        public BLOCK_LAYER BlockLayer = BLOCK_LAYER.MIDDLE;

        public BLOCK_TYPE BlockType = BLOCK_TYPE.BLOCK_NO_COLOR;
        public bool  IsRandomBlockType = false;
        /// <summary>
        /// Sized by BLOCK_TYPE_MAX's number, giving one colour slot per block type indexed by its
        /// numeric value; the size is fixed when the object is created.
        /// </summary>
        public Color[] RandomBlockTypeColor = new Color[(int)BLOCK_TYPE.BLOCK_TYPE_MAX];
        public bool IsNormalBlock = false;
        public int RestoreHPTurn = 0;
        public int RestoreHP = 0;
        public bool IsMultiBlockOccupy = false;
        public bool IsUnpickableWithSameBlock = false;

        public BLOCK_TYPE BlockSubType = BLOCK_TYPE.BLOCK_NO_COLOR;
        public SPECIAL_BLOCK_TYPE SpecialBlockType = SPECIAL_BLOCK_TYPE.BLOCK_NORMAL;

        public bool IsRespawnNewBlock = false;
        public bool IsMakingFormBlock = false;
        public List<RespawnNewBlockInfo> RespawnNewBlockInfos = new List<RespawnNewBlockInfo>();

        public bool IsBlank = false;

        public bool IsTouchActive = false;

        public int HP = 1;

        public bool IsMixableWithNormalBlock = false;

        public bool IsMovable = true;
        public bool IsRandomMove = false;
        public int RandomMoveTurn = 0;
        public bool IsRollingMove = false;
        public bool IsBalloonMove = false;
        public bool IsPickable = true;
        public bool IsUnbreakable = false;
        public bool IsBreakableByBooster = false;

        public int MultiBlockWidth = 1;
        public int MultiBlockHeight = 1;
        /// <summary>
        /// CellIndex2 is a value type (it serves as a parameter default further down), so each
        /// BlockData holds its own copy.
        /// </summary>
        public CellIndex2 MultiBlockBottomIndex = new CellIndex2(0, 0);

        public bool IsSwitchBlock = false;

        public bool IsInfectBlock = false;
        public int InfectBlockNumberAtOnce = 1;
        public int InfectBlockNumberToRestore = 0;
        public int InfectBlockRestoreValue = 1;

        public bool IsGrabBlock = false;

        public bool IsDisableBlockConnection = false;

        public bool IsWarpBlock = false;
        public bool IsSwitchBomb = false;
        public bool IsCompanionBlock = false;

        public bool IsGameOverBomb = false;
        public int GameOverTurnMin = 10;
        public int GameOverTurnMax = 15;

        public bool IsChangeToOtherBlock = false;
        public int ChangeStartTurn = 0;
        public string OtherBlockDataName = string.Empty;

        public bool MakeMiddleBlockToOtherBlock = false;
        public int ChangeWaitTurn = 1;
        public string From_MiddleBlockDataName = string.Empty;
        public string To_OtherBlockDataName = string.Empty;

        public bool IsChangeNormalBlockInCell = false;
        public List<BLOCK_TYPE> ChangeNormalBlockPool = new List<BLOCK_TYPE>();

        public bool IsBlockBomb = false;

        public bool IsLimitPickup = false;

        public bool IsEndDropphaseBomb = false;

        public bool IsMakingBlockRotten = false;
        public bool IsMakingBlockUnrotten = false;

        public bool IsBlockDevourer = false;
        public string ChangedBlockName = string.Empty;

        public bool IsExitBlock = false;
        public bool IsExitWhenNoUpperBlock = false;
        public bool IgnoreExitCheck = false;
        public bool IgnoreGetBlockWhenExit = false;
        public bool CanDestroyUpperBlockWhenDestroyed = false;
        public List<string> ExitBlockName = new List<string>();

        public bool IsRespawnable = false;
        public int RespawnTurn = 0;
        public bool IsRespawnMove = false;
        public bool IsRespawnReserveNewBlock = false;
        public int RespawnReserveTurn = 0;

        public bool IsBossAttackable = false;
        public int AttackingBossPower = 1;

        public bool HaveHiddenBlock = false;
        public bool IsDedicatedHiddenBlock = false;
        public List<DedicatedHiddenBlockInfo> DedicatedHiddenBlock = new List<DedicatedHiddenBlockInfo>();
        public bool IsHiddenBlockDisplayed = true;

        public bool IsAutoDestroy = false;
        public int AutoDestroyTurn = 0;

        public bool IsRailRoad = false;
        public QUAD_8DIRECTION RailRoadDirection = QUAD_8DIRECTION.CENTER;

        public string GameConditionTagWhenDestroyed = string.Empty;
        public int GameConditionValueWhenDestroyed = 1;

        public List<BLOCK_TYPE> NearOnlyColor = new List<BLOCK_TYPE>();

        public BREAKING_CONDITION BreakingCondition = BREAKING_CONDITION.NORMAL;
        public BREAKING_CONDITION_SPECIAL BreakingConditionSpecial = BREAKING_CONDITION_SPECIAL.NORMAL;
        public QUAD_8DIRECTION BreakingConditionSpeicialDirection = QUAD_8DIRECTION.DOWN;

        public GameObject GetBlockEffectPrefab = null;
        public GameObject CreateBlockEffectPrefab = null;
        public GameObject SpecialBlockExplosionEffectPrefab = null;
        public GameObject SubSpecialBlockExplosionEffectPrefab = null;
        public List<GameObject> DamageEffectPrefab = new List<GameObject>();

        public int Score = 10;
        public int CreateScore = 0;
        public Color ScoreColor = Color.white;
        public int FeverGaugeWhenDamaged = 0;

        public List<Sprite> BlockSprites = new List<Sprite>();
        public List<Sprite> RottenSprites = new List<Sprite>();
        public Sprite BlockRespawnWaitSprite = null;

        public int RangeEffectStartingDelay = 0;
        public float RangeEffectStartingTimeDelay = 0f;
        public RANGE_EFFECT_TYPE RangeEffectType = RANGE_EFFECT_TYPE.NO_RANGE_EFFECT;
        public string RangeEffectStringParam = string.Empty;
        public RANGE_EFFECT_START_CONDITION RangeEffectStartCondition = RANGE_EFFECT_START_CONDITION.DAMAGED;
        public List<RespawnConditionInfo> RangeEffectRespawnCondition = new List<RespawnConditionInfo>();
        public int RangeEffectIntParam = 0;
        public RANGE_EFFECT_RANGE_TYPE RangeEffectRangeType = RANGE_EFFECT_RANGE_TYPE.LINEAR_DIRECTION;
        public int RangeEffectRandomSelectNumber = 0;

        public Color ConnectLineColor = Color.white;

        public GameObject BlockModel3D = null;
        public bool IsBlockModel2D;
        /// <summary>
        /// Unlike the other lists this one has no initializer, so GetBlockModel2D relies on it
        /// being assigned, for example by serialization, before it is called.
        /// </summary>
        public List<GameObject> BlockModel2D;
        public bool IsUseSubSpriteByHP;

        public string BlockCreatingSoundName = string.Empty;
        public string BlockHitSoundName = string.Empty;
        public string BlockExplosionSoundName = string.Empty;
        public string BlockGetSoundName = string.Empty;
        public string BlockMovingSoundName = string.Empty;

        /// <summary>
        /// Runtime cache filled by InitInstance: the index is the HP state from 0 to HP, and each
        /// dictionary maps an Animator state-name hash to that state's frames. NonSerialized keeps
        /// it out of the saved asset.
        /// </summary>
        [System.NonSerialized]
        private List<Dictionary<int, SpriteAnimationInfo>> m_spriteAnimationByHP = new List<Dictionary<int, SpriteAnimationInfo>>();
        /// <summary>
        /// Also not saved, so a freshly loaded object starts uninitialized and builds its cache on
        /// first use.
        /// </summary>
        [System.NonSerialized]
        private bool b_isInitialized = false;

        /// <summary>
        /// Does nothing; the field initializers supply every default.
        /// </summary>
        public BlockData()
        {

        }

        // ui sprite
        public Sprite GetSprite(int hp)
        {
            // HP is 1-based here: hp 1 reads BlockSprites[0] and hp 3 reads [2]. Any hp outside
            // the list, including 0 or below, falls back to the first sprite, e.g. hp 4 with three
            // sprites gives [0]; an empty list gives null.
            int index = hp - 1;
            if (index >= 0 && index < BlockSprites.Count)
                return BlockSprites[index];

            // return standard sprite
            if (BlockSprites.Count > 0)
                return BlockSprites[0];
            else
                return null;
        }

        // effect
        public GameObject GetDamageEffectPref(int hp)
        {
            // Unlike GetSprite, the index is hp itself with no shift and no fallback: hp 0 reads
            // DamageEffectPrefab[0], and hp 3 with three entries returns null.
            int index = hp;
            if (index >= 0 && index < DamageEffectPrefab.Count)
                return DamageEffectPrefab[index];

            return null;
        }

        public GameObject GetBlockModel2D(int hp, bool isRotten)
        {
            List<GameObject> blockModels = BlockModel2D;
            GameObject returnObject = null;
            // get hp modleobject
            int index = hp - 1;
            // hp is 1-based, so hp 2 reads blockModels[1]; hp 0 or an hp beyond the list leaves
            // returnObject null for the fallback below.
            if (index >= 0 && index < blockModels.Count)
            {
                returnObject = blockModels[index];
            }

            // get standard model object
            if (blockModels.Count > 0 && returnObject == null)
            {
                // Falls back to the first model both when hp is out of range and when the chosen
                // slot holds null, e.g. hp 2 with [A, null] returns A.
                returnObject = blockModels[0];
            }
            
            // Still null only when the list is empty or its first slot is null; the entries are
            // logged for diagnosis and null is returned.
            if(returnObject == null)
            {
                for(int i = 0; i < blockModels.Count; i++)
                {
                    Debug.Log("i : " + i + " object : " + blockModels[i]);
                }
            }
            

            return returnObject;
        }

        public static int GetBlockTypesMaskField(List<BLOCK_TYPE> blockTypes)
        {
            // Sets bit n for a type whose number is n, e.g. types 0 and 2 give 1 + 4 = 5. Because
            // it adds rather than ORs, a type listed twice carries into the next bit: two entries
            // of type 1 give 4, which reads back as type 2.
            int typeField = 0;
            foreach (BLOCK_TYPE type in blockTypes)
                typeField += (1 << (int)type);

            return typeField;
        }

        /// <summary>
        /// Replaces the list's contents with each type whose bit is set, in ascending numeric
        /// order; mask 5 yields types 0 and 2. Bits at or above BLOCK_TYPE_MAX are ignored, so a
        /// round trip through GetBlockTypesMaskField sorts a list of distinct types.
        /// </summary>
        public static void SetBlockTypesMaskField(List<BLOCK_TYPE> blockTypes, int mask)
        {
            blockTypes.Clear();
            for (int i = 0; i < (int)BLOCK_TYPE.BLOCK_TYPE_MAX; ++i)
            {
                if ((mask & (1 << i)) != 0)
                    blockTypes.Add((BLOCK_TYPE)i);
            }
        }

        /// <summary>
        /// Rebuilds the caller's list from scratch: each enabled feature adds one function object,
        /// initialized with the block's controller before it is added, and the branch order here
        /// sets the order of the list. Flags are independent, so a block can get several functions;
        /// flags with no branch here, such as IsGrabBlock, add nothing.
        /// </summary>
        public void MakeBlockFunctionList(BlockController blockController, List<BlockFunctionDelegate> blockFunction)
        {
            blockFunction.Clear();

            if (IsInfectBlock)
            {
                BlockFunctionDelegate blockInfect = new InfectFunction();
                blockInfect.Init(blockController);

                blockFunction.Add(blockInfect);
            }

            // Keyed on the range type rather than a flag: any value other than NO_RANGE_EFFECT
            // adds the function.
            if (RangeEffectType != RANGE_EFFECT_TYPE.NO_RANGE_EFFECT)
            {
                BlockFunctionDelegate blockRangeEffect = new RangeEffectFunction();
                blockRangeEffect.Init(blockController);

                blockFunction.Add(blockRangeEffect);
            }

            // Enabled by a positive amount, not a flag; a RestoreHP of 0 or less adds nothing.
            if (RestoreHP > 0)
            {
                BlockFunctionDelegate blockRestoreHP = new RestoreHPFunction();
                blockRestoreHP.Init(blockController);

                blockFunction.Add(blockRestoreHP);
            }

            if (IsSwitchBomb)
            {
                BlockFunctionDelegate blockSwitchBomb = new SwitchBombFunction();
                blockSwitchBomb.Init(blockController);

                blockFunction.Add(blockSwitchBomb);
            }

            if (IsRespawnable)
            {
                BlockFunctionDelegate blockRespawn = new RespawnFunction();
                blockRespawn.Init(blockController);

                blockFunction.Add(blockRespawn);
            }

            if (IsExitBlock)
            {
                BlockFunctionDelegate blockExit = new ExitFunction();
                blockExit.Init(blockController);

                blockFunction.Add(blockExit);
            }

            // Separate from IsExitBlock: a block with both flags gets both ExitFunction and this
            // one.
            if (IsExitWhenNoUpperBlock)
            {
                BlockFunctionDelegate exitWhenNoUpper = new ExitWhenNoUpperFunction();
                exitWhenNoUpper.Init(blockController);

                blockFunction.Add(exitWhenNoUpper);
            }

            if (IsWarpBlock)
            {
                BlockFunctionDelegate blockWarp = new WarpFunction();
                blockWarp.Init(blockController);

                blockFunction.Add(blockWarp);
            }

            if (IsMakingBlockRotten)
            {
                BlockFunctionDelegate blockRotten = new MakingBlockRottenFunction();
                blockRotten.Init(blockController);

                blockFunction.Add(blockRotten);
            }

            if (IsMakingBlockUnrotten)
            {
                BlockFunctionDelegate blockUnrotten = new MakingBlockUnrottenFunction();
                blockUnrotten.Init(blockController);

                blockFunction.Add(blockUnrotten);
            }

            if (IsEndDropphaseBomb)
            {
                BlockFunctionDelegate blockEndDropphaseBomb = new BlockEndDropBomb();
                blockEndDropphaseBomb.Init(blockController);

                blockFunction.Add(blockEndDropphaseBomb);
            }

            if (IsBlockDevourer)
            {
                BlockFunctionDelegate blockDevourer = new BlockDevourerFunction();
                blockDevourer.Init(blockController);

                blockFunction.Add(blockDevourer);
            }

            if (IsMakingFormBlock)
            {
                BlockFunctionDelegate formFunction = new FormFunction();
                formFunction.Init(blockController);

                blockFunction.Add(formFunction);
            }

            if (IsChangeToOtherBlock)
            {
                BlockFunctionDelegate changeFunction = new ChangeToOtherBlockDataFunction();
                changeFunction.Init(blockController);

                blockFunction.Add(changeFunction);
            }

            if (IsChangeNormalBlockInCell)
            {
                BlockFunctionDelegate changeFunction = new ChangeNormalBlockInCellFunction();
                changeFunction.Init(blockController);

                blockFunction.Add(changeFunction);
            }

            if (IsGameOverBomb)
            {
                BlockFunctionDelegate gameOverBombFunction = new GameOverBombFunction();
                gameOverBombFunction.Init(blockController);

                blockFunction.Add(gameOverBombFunction);
            }

            if (IsCompanionBlock)
            {
                BlockFunctionDelegate companionFunction = new CompanionBlockFunction();
                companionFunction.Init(blockController);

                blockFunction.Add(companionFunction);
            }

            if (IsBossAttackable)
            {
                BlockFunctionDelegate attackingBossFunction = new AttackingBossFunction();
                attackingBossFunction.Init(blockController);

                blockFunction.Add(attackingBossFunction);
            }

            if (IsRespawnReserveNewBlock)
            {
                BlockFunctionDelegate respawnFunction = new RespawnReserveFunction();
                respawnFunction.Init(blockController);

                blockFunction.Add(respawnFunction);
            }

            if (HaveHiddenBlock)
            {
                BlockFunctionDelegate hiddenFunction = new HiddenBlockFunction();
                hiddenFunction.Init(blockController);

                blockFunction.Add(hiddenFunction);
            }

            if (IsRandomMove)
            {
                BlockFunctionDelegate randomMoveFunction = new RandomMoveFunction();
                randomMoveFunction.Init(blockController);

                blockFunction.Add(randomMoveFunction);
            }

            if (MakeMiddleBlockToOtherBlock)
            {
                BlockFunctionDelegate blockMaking = new MakeMiddleBlockToOtherFunction();
                blockMaking.Init(blockController);

                blockFunction.Add(blockMaking);
            }

            if (IsAutoDestroy)
            {
                BlockFunctionDelegate destroyBlock = new AutoDestroyBlock();
                destroyBlock.Init(blockController);

                blockFunction.Add(destroyBlock);
            }

            if (IsRailRoad)
            {
                BlockFunctionDelegate railRoad = new RailRoadFunction();
                railRoad.Init(blockController);

                blockFunction.Add(railRoad);
            }

            if (IsBalloonMove)
            {
                BlockFunctionDelegate balloonMove = new BalloonMoveFunction();
                balloonMove.Init(blockController);

                blockFunction.Add(balloonMove);
            }

            // The special-block function comes from a factory chosen by type and is added last,
            // after every flag-driven function; a null result is skipped rather than added.
            if (SpecialBlockType != SPECIAL_BLOCK_TYPE.BLOCK_NORMAL)
            {
                SpecialBlockFunction specialBlockFunction = SpecialBlockFunction.CreateSpecialBlockFunction(SpecialBlockType);
                if (specialBlockFunction != null)
                {
                    specialBlockFunction.Init(blockController);
                    blockFunction.Add(specialBlockFunction);
                }
            }
        }

        public void InitInstance()
        {
            // Runs once per loaded object; a throw below leaves the flag false, so the next call
            // clears the cache and tries again.
            if (b_isInitialized)
                return;

            m_spriteAnimationByHP.Clear();
            // Builds HP + 1 dictionaries so any HP state from 0 to HP is a valid index; HP 3 gives
            // four.
            for (int i = 0; i <= HP; i++)
            {
                m_spriteAnimationByHP.Add(new Dictionary<int, SpriteAnimationInfo>());
            }

            List<Google2u.BlockAnimationDataRow> animationRows = Google2u.BlockAnimationData.Instance.Rows;
            // Every animation row is scanned and only those whose _BlockData equals this
            // BlockDataName are kept.
            for (int i = 0; i < animationRows.Count; i++)
            {
                if (animationRows[i]._BlockData.Equals(this.BlockDataName))
                {
					SpriteAnimationInfo sprtieAnim = new SpriteAnimationInfo();
                    // Frames are fetched from SpriteManager by name in row order, which becomes
                    // the playback order.
                    for (int j = 0; j < animationRows[i]._SpriteNames.Count; j++)
                    {
                        Sprite spr = XCSingleton<SpriteManager>.instance.GetBlockSprite(animationRows[i]._SpriteNames[j]);
                        sprtieAnim.sprites.Add(spr);
                    }
                    // A row's _BlockHPState must lie between 0 and HP or the index throws, and
                    // each state name may appear once per HP state, since Dictionary.Add throws on
                    // a repeat. The key is Animator.StringToHash of the state name, so callers
                    // must pass a hash made the same way from the bare state name.
                    m_spriteAnimationByHP[animationRows[i]._BlockHPState].Add(Animator.StringToHash(animationRows[i]._AnimationStateName), sprtieAnim);
                }
            }

            b_isInitialized = true;
        }

        public Sprite GetBlockAnimationSprite(string blockDataName, int stateHash, int hpState, float normalizedTime)
        {
            // Builds the cache on the first call; later calls return at once.
            InitInstance();

            // HP states beyond the cache fall back to state 0, e.g. hpState 5 on a block with HP 3
            // (indices 0 to 3) reads state 0. A negative hpState is not caught and throws.
            if (hpState >= m_spriteAnimationByHP.Count)
                hpState = 0;

            SpriteAnimationInfo sprtieAnim;
            if (m_spriteAnimationByHP[hpState].TryGetValue(stateHash, out sprtieAnim))
            {
                // Maps progress to a frame, e.g. 4 frames at 0.6 gives floor(2.4) = 2. The Min
                // keeps normalizedTime 1.0 on the last frame (index 3); a looping state's time comes
                // in wrapped to 0-1. An entry with no sprites would give index -1 and throw.
                int spriteIndex = Mathf.Min(Mathf.FloorToInt(sprtieAnim.sprites.Count * normalizedTime), sprtieAnim.sprites.Count - 1);
                return sprtieAnim.sprites[spriteIndex];
            }

            // No frames stored for this state and HP state, so null is returned.
            return null;
        }

        /// <summary>
        /// Uses CreateInstance because ScriptableObjects are not made with new; every field other
        /// than the name keeps its declared default.
        /// </summary>
        public static BlockData CreateNormalBlockData()
        {
            BlockData blockData = ScriptableObject.CreateInstance<BlockData>();
            blockData.BlockDataName = "NewBlockData";

            return blockData;
        }
    }

    /// <summary>
    /// Frames of one animation state, in the order the animation rows list them.
    /// </summary>
    public class SpriteAnimationInfo
    {
        public List<Sprite> sprites = new List<Sprite>();
    }

    /// <summary>
    /// Serializable so that Unity stores instances inside the BlockData asset's lists.
    /// </summary>
    [System.Serializable]
    public class RespawnNewBlockInfo
    {
        public QUAD_8DIRECTION RespawnBlockDirection;
        public List<RespawnConditionInfo> RespawnConditionInfos = new List<RespawnConditionInfo>();
    }

    [System.Serializable]
    public class RangeEffectDirectionInfo
    {
        public QUAD_8DIRECTION RangeDirection;
        public int RangeNumber = -1;
        public string BlockDataName = null;
        public int BlockHP = 1;
    }

    /// <summary>
    /// Placement of one block on the board: cell X and Y, HP, rotten state, the BlockData name and
    /// a connection cell with its layer. It can be built from and written back to a Hashtable with
    /// the same keys.
    /// </summary>
    [System.Serializable]
    public class BlockDataInfo
    {
        public int X = 0;
        public int Y = 0;
        public int HP = 1;
        public bool IsRotten = false;

        public string BlockDataName = string.Empty;

        public CellIndex2 Connection = new CellIndex2();
        public BLOCK_LAYER ConnectionLayer = BLOCK_LAYER.MIDDLE;

        public BlockDataInfo()
        {

        }

        /// <summary>
        /// HP is passed 1 where the other numbers pass 0, matching the HP field's own default of 1.
        /// </summary>
        public BlockDataInfo(Hashtable table)
        {
            X = ParseUtil.ConvertInt(table["X"], 0);
            Y = ParseUtil.ConvertInt(table["Y"], 0);
            HP = ParseUtil.ConvertInt(table["HP"], 1);
            // IsRotten is read only when the key exists and otherwise stays false. bool.Parse of
            // ToString accepts a boxed bool or the text true or false in any case; other text
            // throws FormatException, and a null value throws.
            if(table.ContainsKey("IsRotten"))
                IsRotten = bool.Parse(table["IsRotten"].ToString());
            // A missing or non-string value sets null here, replacing the field's string.Empty
            // default.
            BlockDataName = table["BlockDataName"] as string;
            // Connection is a struct field, so its x and y can be set in place.
            Connection.x = ParseUtil.ConvertInt(table["ConnectionX"], 0);
            Connection.y = ParseUtil.ConvertInt(table["ConnectionY"], 0);
            ConnectionLayer = (BLOCK_LAYER)ParseUtil.ConvertInt(table["ConnectionLayer"], 0);
        }

        /// <summary>
        /// The new CellIndex2() default is allowed only because CellIndex2 is a value type; the
        /// connection passed in is copied into the record.
        /// </summary>
        public static BlockDataInfo CreateBlockDataInfo(int x, int y, string blockDataName, int hp = 1, bool isRotten = false, CellIndex2 connection = new CellIndex2(), BLOCK_LAYER connectionLayer = BLOCK_LAYER.MIDDLE)
        {
            return new BlockDataInfo()
            {
                X = x,
                Y = y,
                HP = hp,
                IsRotten = isRotten,
                BlockDataName = blockDataName,
                Connection = connection,
                ConnectionLayer = connectionLayer
            };
        }

        /// <summary>
        /// Writes the same keys the Hashtable constructor reads, splitting Connection into
        /// ConnectionX and ConnectionY and storing the layer as its int, so the result can be
        /// passed back to that constructor. IsRotten is stored as a bool, which the constructor's
        /// bool.Parse of ToString accepts.
        /// </summary>
        public Hashtable GetHashtable()
        {
            return new Hashtable()
            {
                { "X", X },
                { "Y", Y },
                { "HP", HP },
                { "IsRotten", IsRotten },
                { "BlockDataName", BlockDataName },
                { "ConnectionX", Connection.x },
                { "ConnectionY", Connection.y },
                { "ConnectionLayer", (int)ConnectionLayer }
            };
        }
    }
}
