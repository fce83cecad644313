using System;
using System.Collections.Generic;
using UnityEngine;

public class WaveOfHybridData {
	/// <summary>
	/// Each id maps to how many are left to spawn. Spawning counts these down and removes a key at
	/// zero.
	/// </summary>
	private Dictionary<int, int> _hybridsToSpawn; // first is id of hybrid, second is amount
	private List<Int2> _respawnArea;

	//First to spawn wave after the entering the level
	public float delayBeforeReleasing;

	public WaveOfHybridData() {
		_respawnArea = new List<Int2>();
		_hybridsToSpawn = new Dictionary<int, int>();
	}

	//Hybrids to be spawned in its wave
	public int countHybrids() {
		// Sums the remaining amounts. Gives {5:2, 9:3} gives 5, and the sum drops as hybrids are
		// spawned.
		int lCount = 0;
		Dictionary<int, int>.KeyCollection lKeys = _hybridsToSpawn.Keys;
		foreach (int lKey in lKeys) {
			lCount += _hybridsToSpawn[lKey];
		}
		return lCount;
	}

	//Check if all hybirds are resapwned from this wave. Respawning of one hybrid is finished when its needed number of instances are spawned.
	public bool allHybridsAreRespawnedYet() {
		//No hybrids are stored any more => all of them are spawned
		return _hybridsToSpawn.Count == 0;
	}

	/// <summary>
	/// Takes one unit from the first key in dictionary order and drops the key at zero. Returns -1
	/// when nothing is left.
	/// </summary>
	public int getNextHybridToBeRespawned() {
		Dictionary<int, int>.KeyCollection lKeys = _hybridsToSpawn.Keys;
		int lKeyToErase = -1;
		int lKeyToBeReturned = -1;
		foreach (int lKey in lKeys) {
			lKeyToBeReturned = lKey;
			_hybridsToSpawn[lKey]--;
			if (_hybridsToSpawn[lKey] <= 0) {
				lKeyToErase = lKey;
			}
			//Only first one is interesting for us, we respawn hybrids simultaneously.
			break;
		}
		if (lKeyToErase > -1) {
			//Remove it from the list
			_hybridsToSpawn.Remove(lKeyToErase);
		}
		return lKeyToBeReturned;
	}

	public void addHybridToSpawn(int pId, int pAmount) {
		// Dictionary.Add throws when the same id is added twice to one wave.
		_hybridsToSpawn.Add(pId, pAmount);
	}

	public void addRespawnArea(Int2 pField) {
		// Cell (0,0) is never stored as a respawn cell.
		if (pField.x == 0 && pField.y == 0) {
			return;
		}
		_respawnArea.Add(pField);
	}

	//This area is for spawning this wave of hybirds
	public List<Int2> getRespawnArea() {
		return _respawnArea;
	}

	public List<int> getIdsOfHybrids() {
		List<int> lListToReturn = new List<int>();
		Dictionary<int, int>.KeyCollection lKeys = _hybridsToSpawn.Keys;
		foreach (int lKey in lKeys) {
			if (lListToReturn.Contains(lKey)) {
				continue;
			}
			lListToReturn.Add(lKey);
		}
		return lListToReturn;
	}

	//Hybrids to be spawned in its wave
	public List<int> getHybridsToBeSpawned() {
		// Expands the counts into one entry per instance, e.g. {5:2} gives [5,5]. Pools are sized
		// from this list.
		List<int> lListToReturn = new List<int>();
		Dictionary<int, int>.KeyCollection lKeys = _hybridsToSpawn.Keys;
		foreach (int lKey in lKeys) {
			for (int i = 0; i < _hybridsToSpawn[lKey]; i++) {
				lListToReturn.Add(lKey);
			}
		}
		return lListToReturn;
	}
}
