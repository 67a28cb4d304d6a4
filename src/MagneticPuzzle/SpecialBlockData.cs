using System.Collections.Generic;

namespace MagneticPuzzle
{
    /// <summary>
    /// The block data of one special block kind, one a colour (indexed by BLOCK_TYPE); the
    /// ResourceManager's list of these is indexed by SPECIAL_BLOCK_TYPE.
    /// </summary>
    [System.Serializable]
    public class SpecialBlockData
    {
        public List<BlockData> blockData = new List<BlockData>();
    }
}
