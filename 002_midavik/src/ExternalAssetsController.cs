/*
 * Drives one batch of asset loading. loadAssets stores the prefab and texture lists, can ask the
 * loading style to release memory, forces a GC, then waits 0.15 s before handing the lists to
 * LoadingStyleMobile. When the style calls onComplete, the lists are reset and
 * ON_ASSETS_COMPLETE_LOADING is dispatched. Progress is read from the style.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class ExternalAssetsController : EventDispatcher
{
	public const string ON_ASSETS_COMPLETE_LOADING = "on_assets_complete_loading";
	/// <summary>
	/// Path segment that LoadingStyleMobile puts between URL_TO_TEXTURES and a trigger texture
	/// name; CLOTHES plays the same role for cloth textures.
	/// </summary>
	public const string TEXTURES_IN_TRIGGERS = "ingame/";
	public const string CLOTHES = "textures/";

	public static string URL_TO_PREFABS = "http://assets.example/_wip/game_unityweb/assets/resources/";
	public static string URL_TO_TEXTURES = "https://textures.example/";

	private ILoadingStyle _loadingStyle;

	private List<int> _prefabsToBeLoaded;

	private List<string> _triggerTexturesToBeLoaded;

	private List<string> _clothesToBeLoaded;

	public ExternalAssetsController ()
	{
		_loadingStyle = new LoadingStyleMobile(onComplete);
	}

	public void updateTTLForAsset (int pId)
	{
		_loadingStyle.updateTTLForAsset(pId);
	}

	/**
	 * Used only on init. Choose URL according to the platform
	 */
	public void initUrlToPrefabsAccordingToEnvironment(){
		bool isAmazonWebService = true;
		if (isAmazonWebService) {
			URL_TO_PREFABS = RemoteSettings.BUNDLE_URL;
		}else if (VersionAndLevel.IS_FACEBOOK_VERSION) {
			URL_TO_PREFABS = Application.absoluteURL.Split(new string[]{"/webplayer.unity3d"}, StringSplitOptions.RemoveEmptyEntries)[0] + "/assets/";
		} else {
			URL_TO_PREFABS = "http://assets.example/_wip/game_unityweb/assets/resources/";
		}
	}
	
	public void clean ()
	{
		// New lists replace the old ones, so lists that callers passed in earlier are left
		// unchanged.
		_prefabsToBeLoaded = new List<int>();
		_triggerTexturesToBeLoaded = new List<string>();
		_clothesToBeLoaded = new List<string> ();
	}

	private void startLoading(bool pReleaseMemory)
	{
		if (pReleaseMemory) {
			_loadingStyle.manageMemoryReleasing (_prefabsToBeLoaded, _triggerTexturesToBeLoaded);
		}
		System.GC.Collect();
		// Loading starts on the timer callback, 0.15 s after the collection.
		FTimer.createTimer(0.15f).addEventListener("e_timer_complete", initLoading);
	}
	private void initLoading(CustomEvent e)
	{
		_loadingStyle.load (_prefabsToBeLoaded, _triggerTexturesToBeLoaded, _clothesToBeLoaded);
	}

	public void addPrefabsToBeLoaded (List<int> pPrefabs)
	{
		// The caller's list is stored by reference, so changes made to it before initLoading runs
		// change what gets loaded.
		_prefabsToBeLoaded = pPrefabs;
	}

	public void addTriggerTexturesToBeLoaded (List<string> pTriggerTextures)
	{
		_triggerTexturesToBeLoaded = pTriggerTextures;
	}

	public void addClothToBeLoaded (List<string> pClothes)
	{
		_clothesToBeLoaded = pClothes;
	}

	public void loadAssets (List<int> pPrefabs, List<string> pTriggerTextures, bool pReleaseMemory = true)
	{
		addPrefabsToBeLoaded (pPrefabs);
		addTriggerTexturesToBeLoaded (pTriggerTextures);
		// loadAssets loads no cloth textures, because it replaces any cloth list with an empty
		// one.
		addClothToBeLoaded (new List<string> ());
		startLoading (pReleaseMemory);
	}

	public float getProgress ()
	{
		if (_loadingStyle == null) {
			return 0;
		}
		return _loadingStyle.getProgress();
	}

	public void onComplete ()
	{
		// The lists are reset before dispatching, so listeners that start a new batch from the
		// event begin with empty lists.
		_prefabsToBeLoaded = new List<int>();
		_triggerTexturesToBeLoaded = new List<string>();
		_clothesToBeLoaded = new List<string> ();
		dispatchEvent (ON_ASSETS_COMPLETE_LOADING);
	}
	
	public void releaseMemory(){}
}
