/*
 * Static store of prefabs keyed by int id and of trigger-popup and cloth textures keyed by name.
 * init must run before any other call, because it creates the dictionaries; it registers two
 * prefabs from Resources and a null entry under -1. Add methods keep the first entry for a key,
 * and lookups return null for missing keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExternalAssetRepository
{
	/// <summary>
	/// Prefab id to asset; id -1 maps to null, for which getPrefab returns null and the other calls do nothing.
	/// </summary>
	static Dictionary<int, IBaseAsset<GameObject>> _prefabs;
	/// <summary>
	/// Keys are whatever name the loader passes in; LoadingStyleMobile passes the full texture
	/// path.
	/// </summary>
	static Dictionary<string, Texture2D> _triggerPopupTextures;
	static Dictionary<string, Texture2D> _clothes;
	
	private static bool _initialized = false;
	public static void init ()
	{
		// Repeated calls return here, so the built-in prefabs are registered only once.
		if (_initialized) {
			return;
		}
		_initialized = true;
		
		_triggerPopupTextures = new Dictionary<string, Texture2D>();
		_clothes = new Dictionary<string, Texture2D> ();
		
		_prefabs	= new Dictionary<int, IBaseAsset<GameObject>>();
		// Resources.Load gives null for a missing path; the wrapper then holds null, and getPrefab
		// returns null for this id.
		_prefabs.Add(1032,  new AssetGameObject(((GameObject)Resources.Load("Ambush/ambush")), null));

		_prefabs.Add(1073, new AssetGameObject((GameObject) Resources.Load ("Pattern/RobotsWave"), null));
		
		_prefabs.Add(-1,	null);
	}

	public static void preloadToGPU (int pId)
	{
		// The null check skips the -1 placeholder and any id that was never added.
		if (!_prefabs.ContainsKey (pId) || _prefabs[pId] == null) {
			return;
		}
		_prefabs[pId].preloadToGPU();
	}
	
	public static void releaseMemoryTakenByAssetBundleById (int pId)
	{
		if (!_prefabs.ContainsKey (pId) || _prefabs[pId] == null) {
			return;
		}
		_prefabs[pId].clean();
		// Removing the id lets a later addPrefab or addAssetBundle register it again, since both
		// skip ids already present.
		_prefabs.Remove(pId);
	}
	public static void addTriggerPopupTexture(string pTexName, Texture2D pTexture){
		if(_triggerPopupTextures.ContainsKey(pTexName)){return;}
		_triggerPopupTextures.Add(pTexName, pTexture);
	}
	public static void addClothes (string pTextName, Texture2D pTexture)
	{
		if(_clothes.ContainsKey(pTextName)){ return; }
		_clothes.Add(pTextName, pTexture);
	}
	
	public static bool containsTriggerPopupTexture(string pName){
		return _triggerPopupTextures.ContainsKey(pName);
	}
	public static Texture2D getTriggerPopupTexture(string pString){
		if(!_triggerPopupTextures.ContainsKey(pString)){return null;}
		return _triggerPopupTextures[pString];
	}
	public static Texture2D getClothTexture (string pTextureName)
	{
		if (!_clothes.ContainsKey (pTextureName)) {
			return null; 
		}
		return _clothes [pTextureName];
	}

	public static bool ContainsGameObject(int pID)
	{
		return _prefabs.ContainsKey (pID);
	}
	
	public static bool contains(int pid){
		return _prefabs.ContainsKey(pid);
	}
	
	public static bool containsClothe (string pTexName)
	{
		return false;
	}
	
	public static GameObject getPrefab(int pId){
		if (!_prefabs.ContainsKey(pId) || _prefabs[pId] == null) {
			return null;
		}
		return _prefabs[pId].getAsset();
	}
	
	public static void addAssetBundle(int id, AssetBundle assetBundle){
		if(_prefabs.ContainsKey(id)){ return; }
		// The asset named "main" is tried first, and the bundle's main asset is used only if that
		// is null.
		GameObject prefab = (GameObject) assetBundle.Load ("main");
		if (prefab == null) {
			prefab = (GameObject) assetBundle.mainAsset;
		}
		addPrefab (id, prefab);
	}
	
	public static void addPrefab (int id, GameObject prefab)
	{
		// The first registration wins: a loaded prefab for id 1032 never replaces the one from
		// init.
		if(_prefabs.ContainsKey(id)){ return; }
		AssetGameObject prefabAsset = new AssetGameObject (prefab);
		_prefabs.Add(id, prefabAsset);
	}
}
