/*
 * Loads prefabs, trigger-popup textures and cloth textures as LoadingAssetRequest tasks, starting
 * many at once. load queues one task per item and starts them. Each success callback stores the
 * asset in ExternalAssetRepository, lowers the remaining count, removes the task from both lists
 * and starts more. The completion action runs once the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class LoadingStyleMobile : ILoadingStyle
{
	/// <summary>
	/// loadNext stops only when pending exceeds this, so up to 26 requests can run at the same
	/// time.
	/// </summary>
	public const int MAX_ASSETS_LOADING_AT_THE_SAME_TIME = 25;

	MTTaskManager _taskManager;
	/// <summary>
	/// Starting at 1 keeps getProgress from dividing by zero before the first load.
	/// </summary>
	private int _amountOfAssets = 1;
	private int _loadingAssetsCounter;
	private Action _onCompleteAction;
	/// <summary>
	/// Holds every task not yet finished; _pending holds the subset already started.
	/// </summary>
	private List<ITask> _loadingQueue;
	private List<ITask> _pending;

	public LoadingStyleMobile (Action pOnComplete)
	{
		_loadingQueue = new List<ITask>();
		_pending = new List<ITask>();

		_loadingAssetsCounter = 0;
		_amountOfAssets = 1;
		_onCompleteAction = pOnComplete;
	}

	public void updateTTLForAsset (int pId) { }

	public void load (List<int> pAssets, List<string> pTriggerPopupTextures, List<string> pClothes)
	{
		 // An empty load sets this to 0, so the progress total is kept at 1 or more.
		 _loadingAssetsCounter = pAssets.Count + pTriggerPopupTextures.Count + pClothes.Count;
		_amountOfAssets = Math.Max(_loadingAssetsCounter, 1);
		if (_taskManager == null) {
			_taskManager = new GameObject ("_taskManager_loadingPrefabs").AddComponent<MTTaskManager>();
		}

		for (int a = 0; a < pAssets.Count; ++a) {
			// Prefab ids become Resources paths, for example id 1073 loads "Prefabs/1073".
			_loadingQueue.Add(LoadingAssetRequest.createInstance("Prefabs/" + pAssets[a], OnPrefabLoaded, onFailedLoading, pAssets[a]));
		}
		foreach (string texturePath in pTriggerPopupTextures) {
			// A trigger texture tries Resources "MessageBoxImages/<name without extension>" first
			// and falls back to URL_TO_TEXTURES + "ingame/" + path; the full path is its
			// repository key.
			_loadingQueue.Add(LoadingAssetRequest.createInstance("MessageBoxImages/" + Path.GetFileNameWithoutExtension(texturePath), ExternalAssetsController.URL_TO_TEXTURES + ExternalAssetsController.TEXTURES_IN_TRIGGERS + texturePath, onLoadedTriggerPopupTexture, onFailedLoading, texturePath));
		}
		foreach (string texturePath in pClothes) {
			// Cloth textures are downloaded only from URL_TO_TEXTURES + "textures/" + name.
			_loadingQueue.Add(LoadingAssetRequest.createInstance(ExternalAssetsController.URL_TO_TEXTURES + ExternalAssetsController.CLOTHES + texturePath, onLoadedClothTexture, onFailedLoading, texturePath));
		}
		loadNext();
		// An empty batch gets no callbacks, so completion is triggered here directly.
		if (pAssets.Count + pTriggerPopupTextures.Count + pClothes.Count == 0) {
			checkIfITsLast();
		}
	}


	public void manageMemoryReleasing (List<int> pAssets, List<string> pTriggerTextures) { }

	public float getProgress ()
	{
		// Example: with 4 assets and 1 still remaining, this gives (4 - 1) / 4 = 0.75.
		return (_amountOfAssets - _loadingAssetsCounter) / (float) (_amountOfAssets);
	}

	public void OnPrefabLoaded (int id, GameObject prefab, LoadingAssetRequest task)
	{
		ExternalAssetRepository.addPrefab(id, prefab);

		_loadingAssetsCounter--;
		// Removing the task from both lists before loadNext frees its slot for a waiting task.
		_loadingQueue.Remove(task);
		_pending.Remove(task);

		loadNext();
		checkIfITsLast();
	}

	private void loadNext ()
	{
		if (_pending.Count > MAX_ASSETS_LOADING_AT_THE_SAME_TIME) {
			return;
		}
		if (_loadingQueue.Count > 0) {
			// If any request is at the queue, keep running it
			Facade.mainGameProgress((int) (getProgress() * 100f));
			for (int a = 0; a < _loadingQueue.Count; ++a) {
				// Iterate over all requests at the queue
				if (_pending.Contains(_loadingQueue[a])) {
					// If they are already working...
					continue;
				}
				_pending.Add(_loadingQueue[a]);
				_loadingQueue[a].Execute();
				if (_pending.Count > MAX_ASSETS_LOADING_AT_THE_SAME_TIME) {
					// If too many requests are at the same time, just try the next time
					break;
				}
			}
		} else {
			Facade.mainGameProgress((int) (getProgress() * 100f));
		}
	}

	private void checkIfITsLast ()
	{
		// Failed requests leave the queue through their success callback (with null), so completion
		// waits for every asset to succeed or report.
		if (_loadingQueue.Count > 0) {
			return;
		}
		_onCompleteAction();
	}

	public void onLoadedTriggerPopupTexture (string pTexName, Texture2D pTex, LoadingAssetRequest pTask)
	{
		ExternalAssetRepository.addTriggerPopupTexture(pTexName, pTex);

		_loadingAssetsCounter--;
		_loadingQueue.Remove(pTask);
		_pending.Remove(pTask);
		loadNext();
		checkIfITsLast();
	}

	public void onLoadedClothTexture (string pTextName, Texture2D pTex, LoadingAssetRequest pTask)
	{
		ExternalAssetRepository.addClothes(pTextName, pTex);

		_loadingAssetsCounter--;
		_loadingQueue.Remove(pTask);
		_pending.Remove(pTask);
		loadNext();
		checkIfITsLast();
	}

	public void onFailedLoading (string pErrorMsg, bool pOnlyErrorMsg = false)
	{
		Debug.Log("failed loading: " + pErrorMsg);
		// A retrying request reports true, so only the message is logged; a final failure calls
		// loadNext, which starts any waiting tasks.
		if (!pOnlyErrorMsg) {
			loadNext();
		}
	}
}
