using System.Collections;

namespace MagneticPuzzle
{
    /// <summary>
    /// A stage's hidden block: the dedicated hidden block of a block's data (name, weight, block)
    /// plus how many of it come out first, before the weighted pick (GameManager.GetCurrentHiddenBlock).
    /// </summary>
    [System.Serializable]
    public class HiddenBlockInfo : DedicatedHiddenBlockInfo
    {
        public int startRespawnNumber;

        /// <summary>
        /// The weight of this entry among the stage's HiddenBlockMaxProb.
        /// </summary>
        public int prob
        {
            get { return respawnProb; }
            set { respawnProb = value; }
        }

        public HiddenBlockInfo(Hashtable table)
            : base(table["blockDataName"] as string, ParseUtil.ConvertInt(table["prob"], 0))
        {
            startRespawnNumber = ParseUtil.ConvertInt(table["startRespawnNumber"], 0);

            if (table["blockDataInfo"] is Hashtable)
                blockDataInfo = new BlockDataInfo(table["blockDataInfo"] as Hashtable);
            else
                blockDataInfo.BlockDataName = blockDataName;
        }
    }
}
