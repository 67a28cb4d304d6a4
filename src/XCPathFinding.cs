using UnityEngine;
using Protocol;
using System;
using System.Collections.Generic;

/// <summary>
/// A* search over a grid of PathCell. Each FindPath call expands one node, then recurses on the
/// cheapest open node.
/// </summary>
public class XCPathFinding
{
	private LinkedList<Node> m_openNode = new LinkedList<Node>();		// List of the "Open Nodes"
	private LinkedList<Node> m_closeNode = new LinkedList<Node>();
	private List<PathCell> m_pathCell = new List<PathCell>();


	public XCPathFinding()
	{
	}

	/// <summary>
	/// The size is static on PathCell, so every XCPathFinding instance shares it. For example, 8 by
	/// 9 creates 72 walkable cells with indexes 0 to 71.
	/// </summary>
	public void InitAStar(int maxWidth, int maxHeight)
	{
		PathCell.MaxWidth = maxWidth; 
		PathCell.MaxHeight = maxHeight;

		m_pathCell.Clear();
		for( int i = 0; i < (maxWidth * maxHeight); i++ )
		{
			m_pathCell.Add( new PathCell(i, true) );
		}
		ClearAStar();
	}

	public void ClearAStar()
	{
		m_openNode.Clear();
		m_closeNode.Clear();
	}

	/// <summary>
	/// prevNode must not be null; on the first call it is the start node. A non-null availableList
	/// clears both lists and overwrites cells by index, and the recursive calls pass null so both
	/// are kept. Returns the node at endPoint, or null once the open list is empty.
	/// </summary>
	public Node FindPath(PathCell startPoint, PathCell endPoint, List<bool> availableList, Node prevNode)
	{
		Debug.Log("prev node x : "  + prevNode.X + " y : " + prevNode.Y);

		if( availableList != null )
		{
			ClearAStar();
			for( int i = 0; i < availableList.Count; i++ )
			{
				if( IsAvailableIndex(i) == false )
					continue;
				
				m_pathCell[i] = new PathCell(i, availableList[i]);
				Debug.Log("available : "  +availableList[i] + " path cell : " + m_pathCell[i].IsAvailable);
			}
		}
			
		// The node is taken off the open list first so the lowest-F pick below cannot choose it
		// again.
		m_openNode.Remove(prevNode);		// it is not "openable" anymore
		m_closeNode.AddLast(prevNode);		// now it is "closed"

		// Step 5 - expand the ajacent squares if not yet part of the openList
		for( int i = 0; i < PathCell.NearCell.Length; i++ )
		{
			PathCell pathcell = new PathCell(prevNode.X, prevNode.Y) + PathCell.NearCell[i];	
			if( IsAvailableGrid( pathcell.X, pathcell.Y ) == false )		// if it is "walkable"
				continue;

			// Cells on the closed list are never expanded a second time.
			if( IsClosed( pathcell.X, pathcell.Y) != null )
				continue;

			// get the node in the openlist
			Node node = IsOpen(pathcell.X, pathcell.Y);

			// if it's not part of the openList - add it to it
			if( node == null )
			{
				// H is the length of the remaining offset from this cell to the goal.
				PathCell remain = endPoint - pathcell;
				// transform the position into a grid unit position
				node = new Node(m_pathCell[pathcell.Index],
								prevNode.G + PathCell.NearCellDistance[i],		// calcul the G = its distance from the starting point
								( remain ).Magnitude,							// calcul H = its distance from the destination,
								prevNode);										// set the current node as this one's parent

				// add it to the open list
				m_openNode.AddLast(node);
			}
			// it IS part of the openList - check the G-value
			else if( (prevNode.G + PathCell.NearCellDistance[i]) < node.G ) 
			{
				// path is better
				foreach (Node iter in m_openNode) {
					if( iter == node )
					{
						iter.RefreshGValue(prevNode);
					}
				}
			}
		}

		// Step 6 find the next F ajacentSquare/node with the lowest F value that is in the openList right now.
		float lowestF = -1f;
		Node currentNode = null;
		Debug.Log("Open Node Count : " + m_openNode.Count);
		// -1 marks that no candidate has been found yet. On equal F the node added first wins.
		foreach (Node iter in m_openNode)
		{
			if( iter.F < lowestF || lowestF == -1f )
			{
				lowestF = iter.F;
				currentNode = iter;
			}
		}


		if( currentNode == null)
			return null;
		else if( currentNode.X == endPoint.X && currentNode.Y == endPoint.Y )
		{
			return currentNode;
		}


		// Each expanded node adds one stack frame, so recursion depth grows with the searched
		// area.
		return FindPath(startPoint, endPoint, null, currentNode);
	}



	public bool IsAvailableIndex(int index)
	{
		if( index < 0 || index >= PathCell.MaxWidth * PathCell.MaxHeight )
			return false;

		return true;
	}
	/// <summary>
	/// Out-of-range coordinates count as blocked and are rejected before m_pathCell is indexed.
	/// </summary>
	public bool IsAvailableGrid(int x, int y)
	{
		if( x < 0 || x >= PathCell.MaxWidth ||
			y < 0 || y >= PathCell.MaxHeight )
			return false;

		if( m_pathCell[ PathCell.GetIndex( x, y ) ].IsAvailable == false )
			return false;
			
		return true;
	}

	public Node IsOpen(int x, int y)
	{
		foreach (Node iter in m_openNode) {
			if( iter.X == x && iter.Y == y )
			{
				return iter;
			}
		}
		return null;
	}

	public Node IsClosed(int x, int y)
	{
		foreach (Node iter in m_closeNode) {
			if( iter.X == x && iter.Y == y )
			{
				return iter;
			}
		}
		return null;
	}
}
 
/// <summary>
/// Following PrevNode from the returned goal node walks the path back to the start.
/// </summary>
public class Node
{
	public float G;							// source to start
	public float H;							// start to last
	public int X;
	public int Y;
	public Node PrevNode;
	public float F { get { return G + H; } }
	
	public Node(PathCell pathcell, float g, float h, Node prevNode)
	{
		X = pathcell.X;
		Y = pathcell.Y;
		G = g;
		H = h;
		PrevNode = prevNode;
	}
	

	/// <summary>
	/// PrevNode is always replaced. G changes only when this node is one of prevNode's neighbours.
	/// </summary>
	public void RefreshGValue(Node prevNode)
	{
		for( int i = 0; i < PathCell.NearCell.Length; i++ ) 
		{
			PathCell pathCell = PathCell.NearCell[i] + new PathCell(prevNode.X, prevNode.Y);
			if(X == pathCell.X && Y == pathCell.Y ) {
				G = prevNode.G + PathCell.NearCellDistance[i];
			}
		}
		PrevNode = prevNode;
	}
}
