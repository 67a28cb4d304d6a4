using System.Collections;
using System.Collections.Generic;

namespace MagneticPuzzle
{
    /// <summary>
    /// One board, read from the stage file Resources/MagneticPuzzle/StageData/&lt;name&gt; (JSON; see
    /// ResourceManager.GetStageData). Its parts use the parsers of their own classes: cells
    /// (CellInfo, one per cell in row order), blocks per layer (BlockDataInfo), hidden blocks
    /// (HiddenBlockInfo); the goals and limits are handed to GameCondition as read.
    /// </summary>
    public class StageData
    {
        public string StageName = string.Empty;

        public int MaxWidthIdx = 9;
        public int MaxHeightIdx = 9;

        /// <summary>
        /// One CellInfo a cell, row-major (y * MaxWidthIdx + x); empty when the stage uses the plain grid.
        /// </summary>
        public List<CellInfo> CellDirectionInfos = new List<CellInfo>();

        public List<BLOCK_TYPE> RespawnBlockTypes = new List<BLOCK_TYPE>();

        public List<HiddenBlockInfo> HiddenBlockInfoes = new List<HiddenBlockInfo>();
        public int HiddenBlockMaxProb = 0;

        public int BombMinTurnNumber = 10;
        public int BombMaxTurnNumber = 15;

        /// <summary>
        /// The goals ({"Type", "BlockName", "Count"}) and the limits ({"Type", "Count"}), as read.
        /// </summary>
        public List<Hashtable> GameClearConditions = new List<Hashtable>();
        public List<Hashtable> GameOverConditions = new List<Hashtable>();

        List<BlockDataInfo>[] m_blockDataInfos = new List<BlockDataInfo>[(int)BLOCK_LAYER.MAX];

        public StageData(Hashtable table)
        {
            for (int i = 0; i < m_blockDataInfos.Length; ++i)
                m_blockDataInfos[i] = new List<BlockDataInfo>();

            if (table == null)
                return;

            if (table["StageName"] != null)
                StageName = table["StageName"].ToString();

            MaxWidthIdx = ParseUtil.ConvertInt(table["MaxWidthIdx"], MaxWidthIdx);
            MaxHeightIdx = ParseUtil.ConvertInt(table["MaxHeightIdx"], MaxHeightIdx);

            if (table["CellDirectionInfos"] is ArrayList)
            {
                foreach (Hashtable cell in (ArrayList)table["CellDirectionInfos"])
                    CellDirectionInfos.Add(new CellInfo(cell));
            }

            if (table["RespawnBlockTypes"] is ArrayList)
            {
                foreach (object type in (ArrayList)table["RespawnBlockTypes"])
                    RespawnBlockTypes.Add((BLOCK_TYPE)ParseUtil.ConvertInt(type, 0));
            }

            if (table["HiddenBlockInfoes"] is ArrayList)
            {
                foreach (Hashtable hidden in (ArrayList)table["HiddenBlockInfoes"])
                    HiddenBlockInfoes.Add(new HiddenBlockInfo(hidden));
            }
            HiddenBlockMaxProb = ParseUtil.ConvertInt(table["HiddenBlockMaxProb"], 0);

            BombMinTurnNumber = ParseUtil.ConvertInt(table["BombMinTurnNumber"], BombMinTurnNumber);
            BombMaxTurnNumber = ParseUtil.ConvertInt(table["BombMaxTurnNumber"], BombMaxTurnNumber);

            // "BlockDataInfos": one list a layer, keyed by the layer's name (DEEP_BOTTOM ... UPPER_UPPER).
            Hashtable layers = table["BlockDataInfos"] as Hashtable;
            if (layers != null)
            {
                for (int i = 0; i < m_blockDataInfos.Length; ++i)
                {
                    ArrayList infos = layers[((BLOCK_LAYER)i).ToString()] as ArrayList;
                    if (infos == null)
                        continue;

                    foreach (Hashtable info in infos)
                        m_blockDataInfos[i].Add(new BlockDataInfo(info));
                }
            }

            if (table["GameClearConditions"] is ArrayList)
            {
                foreach (Hashtable condition in (ArrayList)table["GameClearConditions"])
                    GameClearConditions.Add(condition);
            }

            if (table["GameOverConditions"] is ArrayList)
            {
                foreach (Hashtable condition in (ArrayList)table["GameOverConditions"])
                    GameOverConditions.Add(condition);
            }
        }

        /// <summary>
        /// Null outside the board or when the stage names no cells.
        /// </summary>
        public CellInfo GetCellInfo(int x, int y)
        {
            if (x < 0 || y < 0 || x >= MaxWidthIdx || y >= MaxHeightIdx)
                return null;

            int index = y * MaxWidthIdx + x;
            if (index >= CellDirectionInfos.Count)
                return null;

            return CellDirectionInfos[index];
        }

        public List<BlockDataInfo> GetBlockDataInfosByLayer(BLOCK_LAYER layer)
        {
            return m_blockDataInfos[(int)layer];
        }
    }
}
