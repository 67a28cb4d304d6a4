/*
 * Holds the setup of one board cell: its position, neighbouring cells, terrain type and respawn
 * rules. It converts that setup to and from a Hashtable tree of plain values. The Hashtable
 * constructor reads the same keys that GetHashtable writes, so the key names in both must stay in
 * step. cellTerrainType is neither written nor read by either conversion, so it keeps its field
 * value. Init resets each stored respawn condition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle
{
    [Serializable]
    public class CellInfo
    {
        public int X = 0;
        public int Y = 0;
        /// <summary>
        /// Stays null when the table has no nearCells list, and after the parameterless
        /// constructor; GetHashtable writes a null array as an empty list.
        /// </summary>
        public CellIndex2[] nearCells;
        public bool isRespawnPoint = false; // 재생성 포인트
        public bool isRespawnInOrder = false; // 순차적 재생성 여부. 노드 형식에서 사용
        public CELL_TERRAIN_TYPE cellTerrainType = CELL_TERRAIN_TYPE.CTT_NORMAL; // 셀 지형 타입
        public List<RespawnConditionInfo> respawnConditionInfo = new List<RespawnConditionInfo>(); // 재생성 조건

        public CellInfo()
        {

        }

        // 기존 로직 함수
        public CellInfo(Hashtable table)
        {
            // X,Y
            this.X = ParseUtil.ConvertInt(table["X"], 0);
            this.Y = ParseUtil.ConvertInt(table["Y"], 0);

            // near cells
            if (table["nearCells"] is ArrayList)
            {
                List<CellIndex2> tmp = new List<CellIndex2>();
                // Each entry must be a Hashtable with lowercase x and y keys, unlike the uppercase
                // X and Y of the cell itself. The foreach cast throws on any element of another
                // type.
                foreach (Hashtable tbl in (ArrayList)table["nearCells"])
                {
                    int x = ParseUtil.ConvertInt(tbl["x"], 0);
                    int y = ParseUtil.ConvertInt(tbl["y"], 0);

                    tmp.Add(new CellIndex2(x, y));
                }

                this.nearCells = tmp.ToArray();
            }

            // isRespawnPoint
            this.isRespawnPoint = Convert.ToBoolean(table["isRespawnPoint"]);

            if (table["isRespawnInOrder"] != null)
                this.isRespawnInOrder = Convert.ToBoolean(table["isRespawnInOrder"]);

            // respawn condition
            this.respawnConditionInfo.Clear();
            if (table["respawnConditionInfo"] is ArrayList)
            {
                foreach (Hashtable tbl in (ArrayList)table["respawnConditionInfo"])
                {
                    var respawnInfo = new RespawnConditionInfo();

                    // blockDataInfo is optional here, and the property is left unset when the key
                    // is absent.
                    if (tbl.ContainsKey("blockDataInfo"))
                        respawnInfo.BlockDataInfo = new BlockDataInfo(tbl["blockDataInfo"] as Hashtable);

                    respawnInfo.RespawnProbability = ParseUtil.ConvertInt(tbl["respawnProbability"], 0);
                    respawnInfo.RespawnCount = ParseUtil.ConvertInt(tbl["respawnCount"], 0);
                    // The condition type is stored as its integer value and cast back to
                    // RESPAWN_CONDITION; GetHashtable writes it with the matching int cast.
                    respawnInfo.Type = (RESPAWN_CONDITION)ParseUtil.ConvertInt(tbl["type"], 0);
                    respawnInfo.IntParam = ParseUtil.ConvertInt(tbl["intParam"], 0);
                    // stringParam is required: a missing key yields null, and calling ToString on
                    // it throws.
                    respawnInfo.StringParam = tbl["stringParam"].ToString();

                    this.respawnConditionInfo.Add(respawnInfo);
                }
            }
        }

        /// <summary>
        /// Calls Init on each respawn condition in list order and skips null entries.
        /// </summary>
        public void Init()
        {
            // 재생성 정보 초기화
            for (int i = 0; i < this.respawnConditionInfo.Count; i++)
            {
                if (this.respawnConditionInfo[i] == null)
                    continue;

                this.respawnConditionInfo[i].Init();
            }
        }

        /// <summary>
        /// Builds the form that the Hashtable constructor reads back. Scalars are stored directly,
        /// while nearCells and the respawn conditions become ArrayLists of Hashtables.
        /// </summary>
        public Hashtable GetHashtable()
        {
            Hashtable table = new Hashtable();
            table["X"] = X;
            table["Y"] = Y;

            {
                ArrayList nearCellsArr = new ArrayList();
                foreach (CellIndex2 idx in nearCells ?? new CellIndex2[0])
                {
                    Hashtable tmp = new Hashtable();
                    tmp["x"] = idx.x;
                    tmp["y"] = idx.y;

                    nearCellsArr.Add(tmp);
                }

                table["nearCells"] = nearCellsArr;
            }

            table["isRespawnPoint"] = isRespawnPoint;
            table["isRespawnInOrder"] = isRespawnInOrder;

            {
                // This local ArrayList has the same name as the field, so the loop reaches the
                // field through this.
                ArrayList respawnConditionInfo = new ArrayList();
                foreach (RespawnConditionInfo rc in this.respawnConditionInfo)
                {
                    Hashtable tmp = new Hashtable();
                    tmp["blockDataInfo"] = rc.BlockDataInfo.GetHashtable();
                    tmp["respawnProbability"] = rc.RespawnProbability;
                    tmp["respawnCount"] = rc.RespawnCount;
                    tmp["type"] = (int)rc.Type;
                    tmp["intParam"] = rc.IntParam;
                    tmp["stringParam"] = rc.StringParam;

                    respawnConditionInfo.Add(tmp);
                }

                table["respawnConditionInfo"] = respawnConditionInfo;
            }

            return table;
        }
    }
}
