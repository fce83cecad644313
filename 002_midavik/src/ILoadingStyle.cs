/*
 * Contract for a loading strategy: load prefab ids and texture names, release memory for given
 * lists, report progress and update an asset's TTL.
 */
using UnityEngine;
using System.Collections.Generic;

public interface ILoadingStyle
{
	void load (List<int> pAssets, List<string> pTriggerPopupTextures, List<string> pClothes);
	void manageMemoryReleasing (List<int> pPrefabs, List<string> pTriggerTextures);
	float getProgress ();
	void updateTTLForAsset (int pId);
}
