/*
 * Wraps one prefab GameObject as an asset, taken from a bundle's main asset or passed in directly.
 * clean drops the reference, and preloadToGPU only logs.
 */
using UnityEngine;

public class AssetGameObject : IBaseAsset<GameObject>
{
	private GameObject _mainPrefab;
	
	public AssetGameObject(AssetBundle pAsset){
		_mainPrefab = (GameObject) pAsset.mainAsset;
	}
	
	public AssetGameObject(GameObject pAsset, AssetBundle pAssetBundle = null){
		_mainPrefab = pAsset;
	}
	
	public GameObject getAsset(){ return _mainPrefab; }
	
	public void preloadToGPU ()
	{
		if (_mainPrefab == null) {
			return;
		}
		Debug.Log ("TODO: add objects preloading in GPU");
	}
	
	public void clean ()
	{
		_mainPrefab = null;
	}
}
