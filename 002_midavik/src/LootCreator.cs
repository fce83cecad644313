/*
 * Creates crystal and gold pickups at a position from prefabs in Resources. Each one gets an
 * amount drawn from a minimum-maximum pair.
 */
using UnityEngine;

public class LootCreator {
	
	public static void createCrystal (Vector3 pPos, Int2 pAmountOfCrystals) {

		GameObject lCrystalPrefab;
		lCrystalPrefab = (GameObject)Resources.Load ("Drop/DropItemCrystal");

		GameObject lDrop;
		lDrop = (GameObject) GameObjectFactory.InstantiateWithDebug(lCrystalPrefab, pPos, lCrystalPrefab.transform.rotation);

		int lAmount;
		lAmount = pAmountOfCrystals.x;

		// Unity's integer Random.Range excludes its upper bound, so (3, 6) yields 3, 4 or 5. When
		// y is not above x, the amount is x.
		if (pAmountOfCrystals.y > pAmountOfCrystals.x) {
			lAmount = Random.Range(pAmountOfCrystals.x, pAmountOfCrystals.y);
		}

		DropItemCrystal lDropBehaviour;
		lDropBehaviour = lDrop.GetComponent<DropItemCrystal>();
		lDropBehaviour.setCrystals(lAmount);

	}

	public static void createGold (Vector3 pPos, Int2 pAmountOfGold) {
		GameObject lCrystalPrefab;
		// Same flow as createCrystal, using the gold prefab and the DropGold component.
		lCrystalPrefab = (GameObject)Resources.Load ("Drop/DropGold");
		
		GameObject lDrop;
		lDrop = (GameObject) GameObjectFactory.InstantiateWithDebug(lCrystalPrefab, pPos, lCrystalPrefab.transform.rotation);
		
		int lAmount;
		lAmount = pAmountOfGold.x;
		
		if (pAmountOfGold.y > pAmountOfGold.x) {
			lAmount = Random.Range(pAmountOfGold.x, pAmountOfGold.y);
		}
		
		DropGold lDropBehaviour;
		lDropBehaviour = lDrop.GetComponent<DropGold>();
		lDropBehaviour.setAmountOfGold(lAmount);
	}
}
