using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Path search on one ground level. search returns the tiles {x, y} from start to target (the start
/// tile first), without the target when pOmitLastNode is set, or null when no path exists.
/// </summary>
public interface IAStar
{
	void init(GroundLevel pGroundLevel);
	int[][] search(int[] pStart, int[] pTarget, bool pOmitLastNode, int pObjectID, IInteractiveObject pSearchingObject, List<GameObject> pTreatAsWalkable);
}
