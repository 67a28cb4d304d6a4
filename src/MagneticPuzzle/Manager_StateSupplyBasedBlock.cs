/*
 * Serializable data holders. One pairs a state name with an empty list of sprites per HP. The
 * other pairs a block data name with a respawn probability and its own BlockDataInfo.
 */
using System.Collections.Generic;

namespace MagneticPuzzle
{
    [System.Serializable]
    public class StateSpriteInfo
    {
        public string stateName;
        public List<UnityEngine.Sprite> spritePerHP;

        public StateSpriteInfo(string name)
        {
            stateName = name;
            spritePerHP = new List<UnityEngine.Sprite>();
        }
    }

    [System.Serializable]
    public class DedicatedHiddenBlockInfo
    {
        public string blockDataName;
        public int respawnProb;
        public BlockDataInfo blockDataInfo = new BlockDataInfo();

        public DedicatedHiddenBlockInfo(string name, int prob)
        {
            blockDataName = name;
            respawnProb = prob;
        }
    }
}
