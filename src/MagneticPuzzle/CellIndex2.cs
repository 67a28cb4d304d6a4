/*
 * Integer grid coordinate for a board cell. It converts between an (x, y) pair and a flat
 * row-major index, and it supports component-wise addition, subtraction and scaling by an integer.
 * Two values are equal when both x and y match.
 */
using System;
using UnityEngine;

namespace MagneticPuzzle
{
    [Serializable]
    public struct CellIndex2
    {
        public int x;
        public int y;

        public CellIndex2(int xIdx, int yIdx)
        {
            this.x = xIdx;
            this.y = yIdx;
        }

        /// <summary>
        /// Splits a flat row-major index into a column and a row using maxWidth. For example, index
        /// 23 with maxWidth 10 gives x 3 and y 2.
        /// </summary>
        public CellIndex2(int index, int maxWidth, int maxHeight)
        {
            this.x = index % maxWidth;
            this.y = index / maxWidth;
        }

        /// <summary>
        /// Flattens back to row-major order using GameManager.MaxWidth, not a width passed in. It
        /// therefore inverts the three-argument constructor only when that constructor was given
        /// the same width. For example, with MaxWidth 10, (3, 2) gives 23.
        /// </summary>
        public int Index
        {
            get { return GameManager.MaxWidth * y + x; }
        }

        /// <summary>
        /// Component-wise sum, so it can apply an offset to a cell: (3, 2) + (0, 1) gives (3, 3).
        /// </summary>
        public static CellIndex2 operator +(CellIndex2 left, CellIndex2 right)
        {
            return new CellIndex2(left.x + right.x, left.y + right.y);
        }

        public static CellIndex2 operator -(CellIndex2 left, CellIndex2 right)
        {
            return new CellIndex2(left.x - right.x, left.y - right.y);
        }

        /// <summary>
        /// Defers to ==, so two values are equal exactly when both x and y match.
        /// </summary>
        public override bool Equals(object obj)
        {
            CellIndex2 other = (CellIndex2)obj;
            if (this == other)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(CellIndex2 left, CellIndex2 right)
        {
            if (left.x == right.x && left.y == right.y)
                return true;

            return false;
        }

        public static bool operator !=(CellIndex2 left, CellIndex2 right)
        {
            if (left.x != right.x || left.y != right.y)
                return true;

            return false;
        }

        /// <summary>
        /// Scales both components, with the integer on either side. For example, 2 * (1, -1) gives
        /// (2, -2).
        /// </summary>
        public static CellIndex2 operator *(int left, CellIndex2 right)
        {
            return new CellIndex2(right.x * left, right.y * left);
        }

        public static CellIndex2 operator *(CellIndex2 left, int right)
        {
            return new CellIndex2(left.x * right, left.y * right);
        }

        public override string ToString()
        {
            return string.Format("[CellInfo] X:" + x + " Y:" + y,
                new object[0]);
        }
    }
}
