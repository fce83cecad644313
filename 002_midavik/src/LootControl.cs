/*
 * Spawns energy loot at a grid-aligned spot and picks one of four prefabs from the energy amount
 * or the container flag. Awake fills the prefab list whose order the chosen index relies on, and
 * getInstance caches the component found on "LootObject".
 */
using System.Collections.Generic;
using UnityEngine;

public class LootControl : MonoBehaviour {

	public static float[] LOOT_ENERGY_VALUES_LIMITS = { 50, 100 };

	public GameObject[] loot;

	/// <summary>
	/// Order matters: indices 0 to 2 are the low, medium and high energy balls, and 3 is the
	/// container used when pIsEnergyContainer is set.
	/// </summary>
	private List<PrefabEnum> _prefabEnums;

	private static LootControl _meInstance;

	// Use this for initialization
	void Awake () { 
		_prefabEnums = new List<PrefabEnum> ();
		_prefabEnums.Add (PrefabEnum.ENERGY_BALL_LOW);
		_prefabEnums.Add (PrefabEnum.ENERGY_BALL_MED);
		_prefabEnums.Add (PrefabEnum.ENERGY_BALL_HIGH);
        _prefabEnums.Add(PrefabEnum.ENERGY_ENERGY_CONTAINER);
	}


	public static LootControl getInstance() {
		if (_meInstance == null) {
			_meInstance = Main.FindGameObject("LootObject").GetComponent<LootControl>();
		}
		return _meInstance;
	}

	public GameObject[] generateLootInMyPosition(Vector3 positionOfLootSpawn, int lYLevel, float pEnergyType, bool pIsEnergyContainer = false) {
        // x and z snap to whole units; y rises five units per level plus a fixed offset.
        Vector3 pos = new Vector3(Mathf.Round(positionOfLootSpawn.x), lYLevel*5f + GameElements.getAddYForThisObject(11) , Mathf.Round(positionOfLootSpawn.z));
		// Quaternion (0, 1, 0, 0) is a 180-degree turn about the Y axis.
		Quaternion rot = new Quaternion(0.0f, 1.0f, 0.0f, 0.0f);
		GameObject[] lootSpawned = new GameObject[1];
        int proper_loot = pIsEnergyContainer ? 3 : getProperTypeOfLootAccordingToAmountOfDroppedEnergy(pEnergyType);
			
		for(int i = 0; i < lootSpawned.Length; i ++) {
			lootSpawned[i] = (GameObject) GameObjectFactory.getGameObject (_prefabEnums [proper_loot], true, pos, rot); 
			lootSpawned[i].GetComponent<LootState>().amountOfMyEnergy = pEnergyType;
			lootSpawned[i].GetComponent<LootState>().energyType = proper_loot;
		}

		return lootSpawned;
	}

	/// <summary>
	/// Strict comparisons against {50, 100} give 0 for 50, 1 for 75 (50 &lt; 75, but 100 is not
	/// less than 75) and 2 for 101.
	/// </summary>
	private int getProperTypeOfLootAccordingToAmountOfDroppedEnergy(float pAmountOfEnergy) {
		int	theSmallest = 0;
		int theStrongestLimit = 2;
		while(theSmallest < theStrongestLimit ) {
			if(LOOT_ENERGY_VALUES_LIMITS[theSmallest] < pAmountOfEnergy) {
				++theSmallest;
			} else {
				break;
			}
		}
		theSmallest = theSmallest > theStrongestLimit ? theStrongestLimit : theSmallest;
		return theSmallest;
	}
		
}
