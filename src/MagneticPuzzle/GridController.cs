using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// The tile under one cell of the board: it shows the cell picked by the player, the hint
    /// (the cell to move to, and the block to move) and the cells a special block will hit.
    /// </summary>
    public class GridController : MonoBehaviour
    {
        int m_index;
        CellInfo m_cellInfo;

        bool m_isSelected;
        bool m_isHintGridOn;
        bool m_isHintMoveOn;
        bool m_isExplosionMarkOn;

        public void Init(int index, CellInfo cellInfo)
        {
            m_index = index;
            m_cellInfo = cellInfo;

            UnselectGrid();
            HintGridOff();
            HintMoveOff();
            UnmarkExplosion();
        }

        public void SelectGrid() { m_isSelected = true; }
        public void UnselectGrid() { m_isSelected = false; }

        public void HintGridOn() { m_isHintGridOn = true; }
        public void HintGridOff() { m_isHintGridOn = false; }

        public void HintMoveOn() { m_isHintMoveOn = true; }
        public void HintMoveOff() { m_isHintMoveOn = false; }

        public void MarkExplosion() { m_isExplosionMarkOn = true; }
        public void UnmarkExplosion() { m_isExplosionMarkOn = false; }

        public bool IsMakrExplosionOn()
        {
            return m_isExplosionMarkOn;
        }
    }
}
