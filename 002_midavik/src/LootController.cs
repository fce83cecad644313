using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loot a level drops when an object is destroyed: an energy amount per object id, spawned
/// through LootControl at the object's position (levels lie 5 units apart in height).
/// Main.generateLoot hands the destroyed object's id here once a level has set its loots.
/// </summary>
public class LootController
{
	private readonly Dictionary<int, float> _energyByObjectId;

	public LootController(Dictionary<int, float> pEnergyByObjectId)
	{
		_energyByObjectId = pEnergyByObjectId;
	}

	public void generateLoot(int pId, Vector3 pPos)
	{
		float lEnergy;
		if (!_energyByObjectId.TryGetValue(pId, out lEnergy) || lEnergy <= 0)
		{
			return;
		}

		int lLevel = Mathf.RoundToInt(pPos.y / 5f);
		LootControl.getInstance().generateLootInMyPosition(pPos, lLevel, lEnergy, false);
	}
}
