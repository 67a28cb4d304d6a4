/*
 * Tracks the grid cells a block covers, both its current cells and its preview cells, and expands
 * multi-cell blocks outward from their anchor cell. It also writes the block into GameManager's
 * layer and preview arrays. Init must run before any other method, because it caches the block and
 * its data and builds both lists. The Refresh methods must be rerun after the block's CellIndex or
 * PreviewCellIndex changes. The lists feed the checks for an empty cell above, for dropping and
 * for swapping, and the marking of cells as blocked to move.
 */
using UnityEngine;
using System.Collections.Generic;
using Google2u;
using MagneticPuzzle;

public class CellIndexGroup
{
	BlockController m_blockController;
	BlockData m_blockData;
	List<CellIndex2> m_cellIndexList = new List<CellIndex2>();
	List<CellIndex2> m_cellPreviewIndexList = new List<CellIndex2>();
	/// <summary>
	/// Directions tried in this order when checking a drop: straight down first, then the two
	/// diagonals.
	/// </summary>
	QUAD_8DIRECTION[] m_droppableDirection = {QUAD_8DIRECTION.DOWN,
														QUAD_8DIRECTION.DOWN_LEFT,
														QUAD_8DIRECTION.DOWN_RIGHT};

	public void Init(BlockController block)
	{
		m_blockController = block;
		m_blockData = block.GetBlockData();
		RefreshCellIndexList();
		RefreshCellPreviewIndexList();						
	}

	/// <summary>
	/// True when no cell the block covers has a block in the layer one above its own, not counting
	/// blocks flagged IgnoreExitCheck.
	/// </summary>
	public bool IsNoUpperBlock()
	{
		for(int i=0; i<m_cellIndexList.Count; i++)
		{
			var block = XCSingleton<GameManager>.instance.GetBlockByXY(
							m_cellIndexList[i].x, 
							m_cellIndexList[i].y, 
							m_blockData.BlockLayer + 1);

			if(block != null)
			{
				if(block.GetBlockData().IgnoreExitCheck == true)
					continue;
				return false;
			}
		}
		return true;
	}

	public void RefreshCellIndexList()
	{
		m_cellIndexList.Clear();

		// The anchor cell always comes first, and CheckBlockDroppable relies on index 0 being that
		// cell.
		m_cellIndexList.Add( m_blockController.CellIndex );
		if(m_blockData.IsMultiBlockOccupy)
		{
			for(int i=0; i < m_blockData.MultiBlockWidth; i++)
			{
				for(int j=0; j < m_blockData.MultiBlockHeight; j++)
				{
					var relativeIndex = new CellIndex2(i,j);
					if(relativeIndex == m_blockData.MultiBlockBottomIndex)
						continue;

					// The offset is taken relative to the anchor. For example, a 2x2 block with
					// MultiBlockBottomIndex (1,0) at cell (5,5) adds (4,5), (4,6) and (5,6). Cells
					// that fall off the grid are skipped.
					var newCellIndex = 	m_blockController.CellIndex 
											+ (relativeIndex - m_blockData.MultiBlockBottomIndex);
					if(!XCSingleton<GameManager>.instance.IsValidTileXY(newCellIndex))
						continue;

					m_cellIndexList.Add(newCellIndex);

				}
			}
		}
	}

	/// <summary>
	/// Same expansion as RefreshCellIndexList, applied to PreviewCellIndex.
	/// </summary>
	public void RefreshCellPreviewIndexList()
	{
		m_cellPreviewIndexList.Clear();

		m_cellPreviewIndexList.Add( m_blockController.PreviewCellIndex );
		if(m_blockData.IsMultiBlockOccupy)
		{
			for(int i=0; i < m_blockData.MultiBlockWidth; i++)
			{
				for(int j=0; j < m_blockData.MultiBlockHeight; j++)
				{
					var relativeIndex = new CellIndex2(i,j);
					if(relativeIndex == m_blockData.MultiBlockBottomIndex)
						continue;

					var newCellIndex = 	m_blockController.PreviewCellIndex 
											+ (relativeIndex - m_blockData.MultiBlockBottomIndex);
					if(!XCSingleton<GameManager>.instance.IsValidTileXY(newCellIndex))
						continue;

					m_cellPreviewIndexList.Add(newCellIndex);
				}
			}
		}	

	}

	/// <summary>
	/// Returns false when the block is not movable, or when any covered cell has no droppable
	/// target. For the anchor cell, resultIndex ends as the droppable target that was found, or as
	/// the DOWN_RIGHT target if none was found. It is left untouched when the block is not movable.
	/// </summary>
	public bool CheckBlockDroppable(ref CellIndex2 resultIndex)
	{
		if(!m_blockController.IsMovable)
		{
			return false;
		}
		bool result = true;
		for(int i=0; i < m_cellIndexList.Count; i++)
		{
			int x = m_cellIndexList[i].x;
			int y = m_cellIndexList[i].y;
			
			CellInfo cellInfo = XCSingleton<GameManager>.instance.GetStageDataCellInfo(x, y);

			CellIndex2 targetIndex;
			bool anyDroppable = false;

			for(int iDir = 0; iDir < m_droppableDirection.Length; iDir++)
			{
				targetIndex = new CellIndex2(x,y)
								+ cellInfo.nearCells[XCSingleton<GameManager>.instance.GetQuad8DirectionToCellInfoIndex(m_droppableDirection[iDir])];
				if(i == 0)
				{
					resultIndex = targetIndex;
				}

				if(!XCSingleton<GameManager>.instance.IsValidTileXY(targetIndex))
					continue;

				// A target that already holds a MIDDLE-layer block cannot be dropped into.
				var luBlock = XCSingleton<GameManager>.instance.GetBlockByXY(targetIndex.x, targetIndex.y, BLOCK_LAYER.MIDDLE);
				if(luBlock != null)
				{
					continue;
				}

				// Diagonal targets need an extra check, which walks upward from the target cell.
				// Reaching a respawn cell forbids the slide. Meeting a movable block forbids it,
				// while meeting an immovable block allows it. Running off the grid allows it.
				if(iDir != 0)
				{
					bool isMovable = false;
					CellInfo targetCellInfo = XCSingleton<GameManager>.instance.GetStageDataCellInfo(targetIndex.x, targetIndex.y);
					int findCount = 0;
					while(true)
					{
						var upBlockIndex = new CellIndex2(targetCellInfo.X, targetCellInfo.Y)
								+ targetCellInfo.nearCells[XCSingleton<GameManager>.instance.GetQuad8DirectionToCellInfoIndex(QUAD_8DIRECTION.UP)];
						if(!XCSingleton<GameManager>.instance.IsValidTileXY(upBlockIndex))
						{
							if(targetCellInfo.isRespawnPoint == false)
							{
								isMovable = true;
							}
							break;
						}
						if(targetCellInfo.isRespawnPoint == true)
						{
							isMovable = false;
							break;
						}
						targetCellInfo = XCSingleton<GameManager>.instance.GetStageDataCellInfo(upBlockIndex.x, upBlockIndex.y);
						var upBlock = XCSingleton<GameManager>.instance.GetBlockByXY(upBlockIndex.x, upBlockIndex.y, BLOCK_LAYER.MIDDLE);
						if(upBlock != null)
						{
							if(upBlock.IsMovable == false)
							{
								isMovable = true;
								break;
							}
							else
							{
								isMovable = false;
								break;
							}
						}
						findCount++;
					}

					if(isMovable == false)
					{
						continue;
					}	
				}
				anyDroppable = true;
				break;
			}

			// A single covered cell with no droppable target fails the whole block.
			if(anyDroppable == false)
			{
				result = false;
				break;
			}

		}
		return result;
	}

	/// <summary>
	/// The result turns on the bottomIndex cell in this block's layer. It is false when that cell
	/// is off the grid or holds a multi-cell, blank or immovable block. An empty cell counts as
	/// swappable.
	/// </summary>
	public bool CheckBlockSwapable(CellIndex2 bottomIndex)
	{
		bool result = true;
		for(int i = 0; i < m_cellIndexList.Count; i++)
		{
			int x = m_cellIndexList[i].x;
			int y = m_cellIndexList[i].y;

			if(!XCSingleton<GameManager>.instance.IsValidTileXY(bottomIndex))
			{
				result = false;
				break;
			}

			BlockController destinationBlock = XCSingleton<GameManager>.instance.GetBlockByXY(bottomIndex.x, bottomIndex.y, m_blockData.BlockLayer);
			if(destinationBlock == null)
				continue;

			if(destinationBlock.GetBlockData().IsMultiBlockOccupy)
			{
				result = false;
				break;
			}

			if(destinationBlock.GetBlockData().IsBlank)
			{
				result = false;
				break;
			}

			if(!destinationBlock.IsMovable)
			{
				result = false;
				break;
			}
		}
		return result;
	}

	public void SetBlockIndexArray()
	{
		// Clears the block's old entries through RemoveFromCell, then writes the block into each
		// covered cell's slot of its layer array, using the cell's flat Index.
		BlockController[] blockArray = XCSingleton<GameManager>.instance.GetBlockControllerArray(m_blockData.BlockLayer);
		XCSingleton<GameManager>.instance.RemoveFromCell(m_blockController);
		for(int i=0; i < m_cellIndexList.Count; i++)
		{
			blockArray[m_cellIndexList[i].Index] = m_blockController;
		}
	}

	/// <summary>
	/// Same as SetBlockIndexArray, but for the preview cells and the BlockMiddlePreview array.
	/// </summary>
	public void SetBlockPreviewIndexArray()
	{
		BlockController[] previewArray = XCSingleton<GameManager>.instance.BlockMiddlePreview;
		XCSingleton<GameManager>.instance.RemoveFromPreviewCell(m_blockController);
		for(int i=0; i < m_cellPreviewIndexList.Count; i++)
		{
			previewArray[m_cellPreviewIndexList[i].Index] = m_blockController;
		}
	}

	/// <summary>
	/// Enable and Disable walk the same list. The list must not be refreshed between the two calls,
	/// or Disable will clear different cells from those Enable marked.
	/// </summary>
	public void EnableBlockingCell()
	{
		for(int i=0; i < m_cellIndexList.Count; i++)
		{
			XCSingleton<GameManager>.instance.AddBlockedToMoveCell(m_cellIndexList[i]);
		}
	}

	public void DisableBlockingCell()
	{
		for(int i=0; i < m_cellIndexList.Count; i++)
		{
			XCSingleton<GameManager>.instance.RemoveBlockedToMoveCell(m_cellIndexList[i]);
		}
	}

	/// <summary>
	/// Offset from the anchor cell to the centre of a multi-cell footprint, and zero for
	/// single-cell blocks. For example, width 2, height 2, bottom index (1,0) and margins (1,1)
	/// give (0.5-1, 0.5-0) = (-0.5, 0.5).
	/// </summary>
	public Vector3 GetBlockAnimationPosition()
	{
		if(!m_blockData.IsMultiBlockOccupy)
			return Vector3.zero;

		float size = XCSingleton<GameManager>.instance.CellMargin.x;
		float sizeY = XCSingleton<GameManager>.instance.CellMargin.y;
		float d1 = size * (m_blockData.MultiBlockWidth - 1) / 2;
		float d2 = sizeY * (m_blockData.MultiBlockHeight - 1) / 2;
		float d3 = size * (m_blockData.MultiBlockBottomIndex.x);
		float d4 = sizeY * (m_blockData.MultiBlockBottomIndex.y);
		return new Vector3(d1 - d3, d2 - d4, 0);									
	}


} // end of class CellIndexGroup
