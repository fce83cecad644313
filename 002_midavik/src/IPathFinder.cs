/*
 * Base path-finder with do-nothing virtual members for subclasses to override. The defaults report
 * no movement started (false), no target distance (-1), a clock of 0 and no A* limit exceeded.
 */
using System.Collections.Generic;
using UnityEngine;

public class IPathFinder : EventDispatcher
{
	public virtual void SetDebugMode(bool pDebug)
	{
	}

	/// <summary>
	/// The base version never moves anything and always reports failure.
	/// </summary>
	public virtual bool MoveToPosition(Float2 tileMeshCoords, bool useAStar = true, float aStarRate = 0f, bool omitLastNode = false, bool isReservatingTiles = true, List<GameObject> lTreatAsWalkable = null)
	{
		return false;
	}

	public virtual void StopMovement()
	{
	}

	public virtual void PauseMovement()
	{
	}

	public virtual void ResumeMovement()
	{
	}

	public virtual void Clean()
	{
	}

	/// <summary>
	/// -1 is the default when no distance is available.
	/// </summary>
	public virtual float GetDistanceToCurrentTarget()
	{
		return -1f;
	}

	public virtual void OverrideGameObjectSpeed(float newSpeed)
	{
	}

	public virtual void SetMinimalPathLength(float pathLength)
	{
	}

	public virtual void StartFDebuggingMoveLogs()
	{
	}

	public virtual void StopFDebuggingMoveLogs()
	{
	}

	public virtual int getCurrentClock()
	{
		return 0;
	}

	public virtual bool hasAstarUsageLimitBeenExceeded()
	{
		return false;
	}
}
