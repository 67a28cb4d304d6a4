/*
 * Describes one block respawn rule: its type, block data, chance value and an optional cap on how
 * many may appear, with CurrentRespawnCount tracking the number spawned since Init.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    [System.Serializable]
    public class RespawnConditionInfo
    {
        public int CurrentRespawnCount;//何個出たかを記録

        public RESPAWN_CONDITION Type;
        public BlockDataInfo BlockDataInfo = new BlockDataInfo();

        public int RespawnProbability = 10;

        public int RespawnCount = -1;//出る個数制限
        /// <summary>
        /// A negative RespawnCount means no cap; otherwise the rule stays valid while fewer have
        /// spawned, e.g. a cap of 3 allows counts 0, 1 and 2.
        /// </summary>
        public bool IsValidRespawnCount
        {
            get
            {
                if (RespawnCount < 0)
                {
                    return true;
                }
                if (CurrentRespawnCount < RespawnCount)
                {
                    return true;
                }
                return false;
            }
        }

        public int IntParam;
        public string StringParam = string.Empty;


        public void Init()
        {
            CurrentRespawnCount = 0;
        }



        /// <summary>
        /// Returns a fresh instance on each read. The -1 RespawnProbability is the marker IsNull
        /// tests, so compare with IsNull rather than with this property.
        /// </summary>
        public static RespawnConditionInfo Null
        {
            get
            {
                return
                    new RespawnConditionInfo() {
                     RespawnProbability = -1
                    };
            }
        }

        public bool IsNull
        {
            get
            {
                if (RespawnProbability == -1)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
