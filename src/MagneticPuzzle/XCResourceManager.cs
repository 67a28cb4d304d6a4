/*
 * Loads and serves the puzzle's assets: stage JSON and BlockData assets from Resources under
 * resourcePath, plus sprites and block data assigned in the inspector. Block data loaded by name
 * is cached in a dictionary, while icons are not cached by this class. Init stores the current
 * stage, whose respawn list then limits which default blocks GetRandomDefaultBlockData can pick;
 * before Init it picks from every type.
 */
using UnityEngine;
using System.Collections.Generic;
using Google2u;

namespace MagneticPuzzle
{
    [System.Serializable]
    public struct TagImageInfo
    {
        /// <summary>
        /// GetTagImage returns the sprite of the first entry whose tag equals the requested name.
        /// </summary>
        public string tag;
        public Sprite sprite;

        public TagImageInfo(string t, Sprite s)
        {
            this.tag = t;
            this.sprite = s;
        }
    }

    public class ResourceManager : XCSingleton<ResourceManager>
    {
        /// <summary>
        /// Root folder inside Resources that every load path here begins with, and Awake copies it
        /// to XCObjectPool.
        /// </summary>
        public static string resourcePath = "MagneticPuzzle/";
        public static string stageDataPath = "StageData/";
        public static string blockDataPath = "BlockData/";
        public static string block2DModelPath = "Block2DModel/";

        // HexGrid
        public GameObject m_hexgridPref  = null;
        public Sprite scoreIconImage;

        // Block
        public BlockData[] m_defaultBlockData;
        /// <summary>
        /// Filled by GetBlockData, which also stores null for names that failed to load, so a
        /// missing asset is looked up only once.
        /// </summary>
        Dictionary<string, BlockData> m_blockDatas = new Dictionary<string, BlockData>();

        public string blockSpritePath = "Assets/Project Assets/Sprites/";

        public List<SpecialBlockData> m_specialBlockData = new List<SpecialBlockData>();

        StageData m_stageData = null;

        public List<TagImageInfo> m_tagImageInfo = new List<TagImageInfo>();



        public Sprite GetClearConditionBlockSprite(GameClearCondition gameClearCondition)
        {
            Sprite sprite = null;

            string blockName = gameClearCondition.BlockName;

            // For an on/off condition the block name is replaced with "Switch" before the block
            // branch below uses it.
            if (gameClearCondition.Type == GAME_CLEAR_CONDITION.ONOFF_REQUIRED)
            {
                blockName = "Switch";
            }

            if (gameClearCondition.Type == GAME_CLEAR_CONDITION.TAG_REQUIRED)
            {
                sprite = instance.GetTagImage(gameClearCondition.BlockName);
            }
            else if(gameClearCondition.Type == GAME_CLEAR_CONDITION.SCORE_REQUIRED)
            {
                sprite = instance.scoreIconImage;
            }
            else
            {
                var blockData = instance.GetBlockData(blockName);

                if (blockData != null)
                {
                    // A block whose destruction counts toward a tag shows that tag's image.
                    // Otherwise it shows the sprite GetSprite returns for the block's HP value.
                    if (string.IsNullOrEmpty(blockData.GameConditionTagWhenDestroyed))
                    { 
                        sprite = blockData.GetSprite(blockData.HP);
                    }
                    else
                    {
                        sprite = instance.GetTagImage(blockData.GameConditionTagWhenDestroyed);
                    }
                }
            }
            
            return sprite;
        }

        public StageData GetStageData(string stageDataName)
        {
            var textAsset = Resources.Load<TextAsset>(resourcePath + stageDataPath + stageDataName);

            if (textAsset == null) { return null; }

            return new StageData(JsonManager.ReadJsonString(textAsset.text));
        }

        public BlockData GetBlockData(string blockDataName)
        {
            BlockData ret = null;

            if (m_blockDatas.TryGetValue(blockDataName, out ret))
            {
                return ret;
            }

            ret = Resources.Load<BlockData>(resourcePath + blockDataPath + blockDataName);
            // Add cannot hit a duplicate key because TryGetValue just missed it, while a null name
            // already throws in TryGetValue.
            m_blockDatas.Add(blockDataName, ret);
            return ret;

        }

        //HEX GRID
        public GameObject GetHexGrid()
        {
            // Only the prefab's name is passed to XCObjectPool, so m_hexgridPref must be assigned
            // in the inspector.
            return XCObjectPool.instance.CreateObject(m_hexgridPref.name, string.Empty);
        }

        public Sprite GetDefaultBlockSprite(BLOCK_TYPE blockType, int hp)
        {
            BlockData data = GetDefaultBlockData(blockType);

            if(data == null) { return null; }

            return data.GetSprite(hp);
        }

        public BlockData GetDefaultBlockData(BLOCK_TYPE blockType)
        {
            // Indexes the array by the enum's integer value, so the array order must match
            // BLOCK_TYPE, and out-of-range values give null.
            if((int)blockType < 0 || (int)blockType >= m_defaultBlockData.Length) { return null; }

            return m_defaultBlockData[(int)blockType];
        }

        public void Init(StageData stageData)
        {
            m_stageData = stageData;
        }

        public BlockData GetRandomDefaultBlockData()
        {
            if (m_stageData == null)
            {
                // With no stage set, this picks an index from 0 up to BLOCK_TYPE_MAX minus one, so
                // m_defaultBlockData needs at least that many entries.
                int randInt = Random.Range(0, (int)BLOCK_TYPE.BLOCK_TYPE_MAX);
                return m_defaultBlockData[randInt];
            }
            else
            {
                // An empty respawn list is filled in place with every default block type, which
                // changes the stage data itself, so later calls skip this step.
                if(m_stageData.RespawnBlockTypes.Count == 0)
                {
                    for (int i = 0; i < m_defaultBlockData.Length; i++)
                    {
                        m_stageData.RespawnBlockTypes.Add(m_defaultBlockData[i].BlockType);
                    }
                }
                // The chosen BLOCK_TYPE is cast back to an array index. For example, a list of two
                // types gives Random.Range(0, 2), which returns 0 or 1 because the int overload
                // excludes the maximum.
                return m_defaultBlockData[(int)m_stageData.RespawnBlockTypes[Random.Range(0, m_stageData.RespawnBlockTypes.Count)]];
            }
        }

        public BlockData GetSpecialBlockData(BLOCK_TYPE blockType, SPECIAL_BLOCK_TYPE specialBlockType)
        {
            // There is no bounds check, so both enum values must be valid indexes, first into
            // m_specialBlockData and then into that entry's blockData.
            return m_specialBlockData[(int)specialBlockType].blockData[(int)blockType];
        }

        protected override void Awake()
        {
            base.Awake();
            // Runs after the base singleton Awake, so XCObjectPool.resourcePath gets this class's
            // root folder as soon as the component wakes.
            SetResourcePath();
        }

        public void SetResourcePath()
        {
            XCObjectPool.resourcePath = resourcePath;
        }

        public Sprite GetTagImage(string tagName)
        {
            int idx = m_tagImageInfo.FindIndex(x => x.tag == tagName);

            // FindIndex returns -1 when no tag matches, and this range check turns that into null.
            if (idx >= 0 && idx < m_tagImageInfo.Count)
            {
                return m_tagImageInfo[idx].sprite;
            }

            return null;
        }

        public Texture GetFieldIconTexture(string name)
        {
            return Resources.Load<Texture>(resourcePath + "FieldIcon/" + name);   
        }

        public Texture GetBoosterIconTexture(string name, bool isActive = true)
        {
            if(isActive == false)
            {
                // An inactive icon loads a separate asset whose name ends in "_disabled".
                name += "_disabled";
            }
            return Resources.Load<Texture>(resourcePath + "BoosterIcon/" + name);
        }

        public Sprite GetBoosterIconSprite(string name, bool isActive = true)
        {
            if (isActive == false)
            {
                name += "_disabled";
            }
            return Resources.Load<Sprite>(resourcePath + "BoosterIcon/" + name);
        }

        public Texture GetShopIconTexture(string name)
        {
            return Resources.Load<Texture>(resourcePath + "ShopIcon/" + name);
        }

        public Texture GetBossIconTexture(ClientBossDataRow row, bool isDead = false)
        {
            // A dead boss loads the portrait name with "_dead" appended.
            return Resources.Load<Texture>(resourcePath + "BossIcon/" + row._BossPortraitImageName + (isDead ? "_dead":string.Empty));
        }

        public Sprite GetBossIconSprite(ClientBossDataRow row, bool isDead = false)
        {
            return Resources.Load<Sprite>(resourcePath + "BossIcon/" + row._BossPortraitImageName + (isDead ? "_dead" : string.Empty));
        }
    }
}
