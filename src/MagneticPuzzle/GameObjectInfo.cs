/*
 * Two value types that pair a block description with the grid cell it is meant for. One carries
 * BlockData for a normal block; the other carries a BLOCK_TYPE and a SPECIAL_BLOCK_TYPE for a
 * special block. NewSpecialBlockInfo also defines a Null value and equality over all three of its
 * fields.
 */
using System;
using UnityEngine;

namespace MagneticPuzzle
{
    public struct NewNormalBlockInfo
    {
        public BlockData blockData;
        public CellIndex2 cellIndex;


        public NewNormalBlockInfo(BlockData bData, CellIndex2 idx)
        {
            this.blockData = bData;
            this.cellIndex = idx;
        }
    }

    public struct NewSpecialBlockInfo
    {
        public BLOCK_TYPE blockType;
        public SPECIAL_BLOCK_TYPE specialBlockType;
        public CellIndex2 cellIndex;

        public NewSpecialBlockInfo(BLOCK_TYPE bType, SPECIAL_BLOCK_TYPE sbType, CellIndex2 idx)
        {
            this.blockType = bType;
            this.specialBlockType = sbType;
            this.cellIndex = idx;
        }

        /// <summary>
        /// Built from BLOCK_NO_COLOR, BLOCK_NORMAL and cell (0, 0). Because equality compares
        /// values, any real info with exactly those values also compares equal to Null.
        /// </summary>
        public static NewSpecialBlockInfo Null
        {
            get
            {
                return new NewSpecialBlockInfo(BLOCK_TYPE.BLOCK_NO_COLOR,
                    SPECIAL_BLOCK_TYPE.BLOCK_NORMAL,
                    new CellIndex2(0, 0));
            }
        }

        /// <summary>
        /// Compares field by field and uses CellIndex2's == for the cell. The == and != operators
        /// below both route through this method.
        /// </summary>
        public override bool Equals(object obj)
        {
            NewSpecialBlockInfo other = (NewSpecialBlockInfo)obj;
            if (other.blockType == this.blockType
                && other.specialBlockType == this.specialBlockType
                && other.cellIndex == this.cellIndex)
                return true;

            return false;
        }

        public static bool operator ==(NewSpecialBlockInfo left, NewSpecialBlockInfo right)
        {
            if (left.Equals(right))
                return true;

            return false;
        }

        public static bool operator !=(NewSpecialBlockInfo left, NewSpecialBlockInfo right)
        {
            if (!left.Equals(right))
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
