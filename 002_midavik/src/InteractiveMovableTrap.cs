/*
 * Wraps a movable trap as an interactive object. The constructor parses the off, on and wait times
 * from strings and passes them to a MovableTrapLogic; initScripts only fills and assigns reference
 * ids from level data.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractiveMovableTrap : IInteractiveObject {
	private MovableTrapLogic _movableTrapLogic;

	public InteractiveMovableTrap(int pId, int pType, int pRotation, GameObject pGameObject, string pOfftime, string pOnTime, string pWaitTime)
		: base(pId, pType, pRotation, pGameObject) {
		float lOfftime = 0F;
		// An empty or non-numeric string leaves the time at 0.
		float.TryParse(pOfftime, out lOfftime);
		float lOnTime = 0F;
		float.TryParse(pOnTime, out lOnTime);
		float lWaitTime = 0F;
		float.TryParse(pWaitTime, out lWaitTime);
		_movableTrapLogic = new MovableTrapLogic(lOfftime, lOnTime, lWaitTime, pRotation, pGameObject, pId);
	}

	public override void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled) {
		fillRefID(pData);
		assingRefId(pData);
	}
}
