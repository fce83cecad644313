/*
 * Finds a path on the grid given to init; until init is called, search returns null. Each cell is
 * stored as one index, x * sizeY + y, and each search builds its own cost, came-from and closed
 * arrays over all cells. A found path runs from start to target, both included, as [x, y] pairs.
 * It is null when the target cannot be reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* over the tiles of one ground level, moving to the eight neighbours (a diagonal step only
/// when both tiles beside it are free, so no corner is cut). A tile is free when its level grid
/// value is 0, when it holds the searching object itself or one of pTreatAsWalkable, or, for the
/// player (object id 9), when it is a trigger ground.
/// </summary>
public class AStar : IAStar
{
	/// <summary>
	/// The square root of two, the cost of one diagonal step; a straight step costs 1.
	/// </summary>
	private const float _DIAGONAL_COST = 1.41421356f;

	/// <summary>
	/// The first four entries are the straight moves and the last four the diagonals; search treats
	/// d &gt;= 4 as diagonal.
	/// </summary>
	private static readonly int[] _DX = { 1, -1, 0, 0, 1, 1, -1, -1 };
	private static readonly int[] _DY = { 0, 0, 1, -1, 1, -1, 1, -1 };

	private GroundLevel _groundLevel;

	public void init(GroundLevel pGroundLevel)
	{
		_groundLevel = pGroundLevel;
	}

	public int[][] search(int[] pStart, int[] pTarget, bool pOmitLastNode, int pObjectID, IInteractiveObject pSearchingObject, List<GameObject> pTreatAsWalkable)
	{
		if (_groundLevel == null || pStart == null || pTarget == null)
			return null;

		Int2 lSize = _groundLevel.getSize();
		if (!isInside(pStart[0], pStart[1], lSize) || !isInside(pTarget[0], pTarget[1], lSize))
			return null;

		// Example: with size.y 10, cell (3, 4) becomes index 34, and / and % by size.y turn it
		// back.
		int lStart = pStart[0] * lSize.y + pStart[1];
		int lTarget = pTarget[0] * lSize.y + pTarget[1];
		int lCount = lSize.x * lSize.y;

		float[] lCost = new float[lCount];
		int[] lCameFrom = new int[lCount];
		bool[] lClosed = new bool[lCount];
		for (int i = 0; i < lCount; i++)
		{
			lCost[i] = float.MaxValue;
			lCameFrom[i] = -1;
		}

		PriorityQueue<int, float> lOpen = new PriorityQueue<int, float>();
		lCost[lStart] = 0f;
		lOpen.Enqueue(lStart, heuristic(pStart[0], pStart[1], pTarget[0], pTarget[1]));

		while (lOpen.Count > 0)
		{
			int lCurrent = lOpen.Dequeue();
			// A cell is enqueued again whenever a cheaper cost is found, so older, costlier
			// entries for it are skipped here.
			if (lClosed[lCurrent])
				continue;
			lClosed[lCurrent] = true;

			// The octile heuristic never overestimates, so the first time the target is dequeued
			// its cost is minimal.
			if (lCurrent == lTarget)
				return buildPath(lCameFrom, lTarget, lSize.y, pOmitLastNode);

			int lX = lCurrent / lSize.y;
			int lY = lCurrent % lSize.y;
			for (int d = 0; d < 8; d++)
			{
				int lNX = lX + _DX[d];
				int lNY = lY + _DY[d];
				if (!isInside(lNX, lNY, lSize))
					continue;
				int lNext = lNX * lSize.y + lNY;
				if (lClosed[lNext])
					continue;

				bool lIsTarget = lNext == lTarget;
				// With pOmitLastNode the target may be occupied; it is still reached, and
				// buildPath later drops it.
				if (!(lIsTarget && pOmitLastNode) && !isWalkable(lNX, lNY, pObjectID, pSearchingObject, pTreatAsWalkable))
					continue;

				bool lIsDiagonal = d >= 4;
				// Both tiles beside the diagonal must be free, so a path cannot slip between two
				// blocked corners.
				if (lIsDiagonal && (!isWalkable(lX + _DX[d], lY, pObjectID, pSearchingObject, pTreatAsWalkable)
					|| !isWalkable(lX, lY + _DY[d], pObjectID, pSearchingObject, pTreatAsWalkable)))
					continue;

				float lNewCost = lCost[lCurrent] + (lIsDiagonal ? _DIAGONAL_COST : 1f);
				if (lNewCost < lCost[lNext])
				{
					lCost[lNext] = lNewCost;
					lCameFrom[lNext] = lCurrent;
					lOpen.Enqueue(lNext, lNewCost + heuristic(lNX, lNY, pTarget[0], pTarget[1]));
				}
			}
		}

		return null;
	}

	private bool isWalkable(int pX, int pY, int pObjectID, IInteractiveObject pSearchingObject, List<GameObject> pTreatAsWalkable)
	{
		if (!isInside(pX, pY, _groundLevel.getSize()))
			return false;

		int lGridValue = _groundLevel.getLevelGridValueAtPosition(pX, pY);
		if (lGridValue == 0)
			return true;

		IInteractiveObject lOccupant = _groundLevel.getInteractiveObject(pX, pY);
		if (lOccupant != null)
		{
			if (lOccupant == pSearchingObject)
				return true;
			if (pTreatAsWalkable != null && pTreatAsWalkable.Contains(lOccupant.getGameObject()))
				return true;
		}

		// Trigger-ground cells count as free only for the player.
		return pObjectID == PropertiesController.ID_PLAYER
			&& Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, lGridValue) != -1;
	}

	private static bool isInside(int pX, int pY, Int2 pSize)
	{
		return pX >= 0 && pY >= 0 && pX < pSize.x && pY < pSize.y;
	}

	/// <summary>
	/// Octile distance: the exact cost of a free way with eight neighbours.
	/// </summary>
	private static float heuristic(int pX, int pY, int pTargetX, int pTargetY)
	{
		int lDX = Math.Abs(pX - pTargetX);
		int lDY = Math.Abs(pY - pTargetY);
		// Example: dx 3 and dy 1 give 3 + 0.414 = 3.414, which is two straight steps plus one
		// diagonal.
		return Math.Max(lDX, lDY) + (_DIAGONAL_COST - 1f) * Math.Min(lDX, lDY);
	}

	private static int[][] buildPath(int[] pCameFrom, int pTarget, int pSizeY, bool pOmitLastNode)
	{
		List<int[]> lPath = new List<int[]>();
		// Walks back from the target until it reaches the start, whose came-from entry stays -1.
		for (int lNode = pTarget; lNode != -1; lNode = pCameFrom[lNode])
			lPath.Add(new int[] { lNode / pSizeY, lNode % pSizeY });
		lPath.Reverse();

		// A path holding only the start cell keeps it, even when pOmitLastNode is set.
		if (pOmitLastNode && lPath.Count > 1)
			lPath.RemoveAt(lPath.Count - 1);

		return lPath.ToArray();
	}
}
