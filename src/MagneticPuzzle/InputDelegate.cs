using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// Base of the board's input handlers (ThreeMatchInput, the boosters). GameManager calls
    /// UpdateInput each INPUTABLE frame; a subclass reads the pointer in UpdateMouseInput or
    /// UpdateTouchInput and calls SetEndInput once a move is made, which GameManager then picks up
    /// through IsEndInput and closes with FinishInput.
    /// </summary>
    public class InputDelegate : IInputDelegate
    {
        /// <summary>
        /// Set by the tutorial while its own panels take the touches: no input reaches the board.
        /// </summary>
        public static bool BlockGameInput = false;

        public List<BlockController> draggingBlocks = new List<BlockController>();
        protected List<BlockController> targetBlocks = new List<BlockController>();
        protected BlockController touchableBlock;
        protected GameManager gameManager;

        bool m_isEndInput;
        BlockController m_draggingCenterBlock;
        BlockController m_targetCenterBlock;

        // Tutorial limits: when not empty, only these cells may be picked up / moved onto.
        List<CellIndex2> m_restrictDraggableCells = new List<CellIndex2>();
        List<CellIndex2> m_restrictMovableCells = new List<CellIndex2>();

        public bool IsEndInput { get { return m_isEndInput; } }
        public BlockController DraggingCenterBlock { get { return m_draggingCenterBlock; } }
        public BlockController TargetCenterBlock { get { return m_targetCenterBlock; } }

        public void Init(GameManager manager)
        {
            gameManager = manager;
            m_isEndInput = false;
            draggingBlocks.Clear();
            targetBlocks.Clear();
            touchableBlock = null;
        }

        public virtual void StartInputPhase()
        {
        }

        /// <summary>
        /// One frame of input. A press on a cell the tutorial does not allow, or a drag over a
        /// cell it does not allow to move onto, is not handed on; a drag that begins is told to
        /// the tutorial.
        /// </summary>
        public void UpdateInput()
        {
            if (BlockGameInput)
                return;

            if (Input.GetMouseButtonDown(0) && !IsAllowedCell(m_restrictDraggableCells))
                return;

            if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && draggingBlocks.Count > 0 && !IsAllowedCell(m_restrictMovableCells))
                return;

            int draggingCount = draggingBlocks.Count;

            if (Input.touchCount > 0)
                UpdateTouchInput();
            else
                UpdateMouseInput();

            // A drag has begun: a tutorial step may be waiting for it.
            if (draggingCount == 0 && draggingBlocks.Count > 0)
                XCSingleton<GameTutorial.TutorialManager>.instance.InputStartDrag();
        }

        bool IsAllowedCell(List<CellIndex2> cells)
        {
            if (cells.Count == 0)
                return true;

            CellIndex2 cell = gameManager.GetCellIndexWithWorldPosition(ConvertInputPositionToWorldPosition(Input.mousePosition));
            if (!gameManager.IsValidTileXY(cell))
                return true;

            return cells.Contains(cell) || (draggingBlocks.Count > 0 && draggingBlocks[0].CellIndex == cell);
        }

        public virtual void UpdateMouseInput()
        {
        }

        public virtual void UpdateTouchInput()
        {
        }

        protected void SetEndInput(BlockController draggingCenter, BlockController targetCenter)
        {
            m_draggingCenterBlock = draggingCenter;
            m_targetCenterBlock = targetCenter;
            m_isEndInput = true;
        }

        public virtual void FinishInput()
        {
            m_isEndInput = false;
            draggingBlocks.Clear();
            targetBlocks.Clear();
            touchableBlock = null;
        }

        /// <summary>
        /// While the move resolves, the two moved blocks show their face again.
        /// </summary>
        public void UpdateBlockFace()
        {
            if (m_draggingCenterBlock != null && m_draggingCenterBlock.BlockAnimation != null)
                m_draggingCenterBlock.BlockAnimation.IsFaceSideOn();
            if (m_targetCenterBlock != null && m_targetCenterBlock.BlockAnimation != null)
                m_targetCenterBlock.BlockAnimation.IsFaceSideOn();
        }

        /// <summary>
        /// A screen point (pixels) to the board's world plane, through the game camera.
        /// </summary>
        public Vector3 ConvertInputPositionToWorldPosition(Vector3 inputPosition, float z = 0f)
        {
            Vector3 worldPosition = gameManager.GameCamera.ScreenToWorldPoint(inputPosition);
            worldPosition.z = z;
            return worldPosition;
        }

        public void AddRestrictDraggableCell(CellIndex2 cell)
        {
            m_restrictDraggableCells.Add(cell);
        }

        public void AddRestrictMovableCell(CellIndex2 cell)
        {
            m_restrictMovableCells.Add(cell);
        }

        public void ClearRestrictDraggableCell()
        {
            m_restrictDraggableCells.Clear();
        }

        public void ClearRestrictMovableCell()
        {
            m_restrictMovableCells.Clear();
        }
    }
}
