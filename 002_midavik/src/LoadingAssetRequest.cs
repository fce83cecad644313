/*
 * Loads one asset as a component added to a shared "_requestKeeper" GameObject. Each
 * createInstance overload fixes the type: a texture (a Resources path with a URL fallback), an
 * asset bundle (a cached download) or a prefab (Resources). Execute runs the coroutine, which
 * calls the typed success callback. On failure it calls the fail callback with a retry flag and
 * runs again until the TTL runs out. Texture and prefab failures still end with a null success
 * callback, then the complete event fires, and a failed request destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadingAssetRequest : MonoBehaviour, ITask
{
	/// <summary>
	/// Every request component lives on this one GameObject, which is created on first use.
	/// </summary>
	static GameObject _requestKeeper;
	
	private enum RetType { ASSET_BUNDLE, GAME_OBJECT, TEXTURE };
	
	public string mUrl;
	public string mAssetPath;
	private WWW mRequest;
	private Action<string, Texture2D, LoadingAssetRequest> mSuccessCallbackTex;
	private Action<int, AssetBundle, LoadingAssetRequest> mSuccessCallbackAB;
	private Action<int, GameObject, LoadingAssetRequest> mSuccessCallbackGO;
	private Action<string, bool> mFailCallback;	
	private RetType mRetType;
	private string mTextureName;
	private bool mIsDone;
	/// <summary>
	/// Each failure that had a WWW request decrements this and retries while it stays above 0:
	/// failures at 6, 5, 4, 3 and 2 retry, and the failure at 1 stops, so there are six attempts in
	/// all.
	/// </summary>
	private int mTTL = 6;
	
	private int mAssetId = -1;
	
	public event OnTaskDelegate complete;
	
	public event OnTaskDelegate fail;
	
	/// <summary>
	/// assetPath is tried in Resources first, and fallBackUrl is downloaded only if that yields no
	/// texture.
	/// </summary>
	public static LoadingAssetRequest createInstance(string assetPath, string fallBackUrl, Action<string, Texture2D, LoadingAssetRequest> successCallback, Action<string, bool> failCallback, string textureName){
		_requestKeeper = getRequestKeeper();
		LoadingAssetRequest request = _requestKeeper.AddComponent<LoadingAssetRequest>();
		request.mAssetPath = assetPath;
		request.mUrl = fallBackUrl;
		request.mRetType = RetType.TEXTURE;
		request.mSuccessCallbackTex = successCallback;
		request.mFailCallback = failCallback;
		request.mTextureName = textureName;
		return request;
	}
	
	public static LoadingAssetRequest createInstance(string pUrl, Action<string, Texture2D, LoadingAssetRequest> pSuccessCallback, Action<string, bool> pFailCallback, string pTextureName){
		_requestKeeper = getRequestKeeper();
		LoadingAssetRequest request = _requestKeeper.AddComponent<LoadingAssetRequest>();
		request.mUrl = pUrl;
		request.mRetType = RetType.TEXTURE;
		request.mSuccessCallbackTex = pSuccessCallback;
		request.mFailCallback = pFailCallback;
		request.mTextureName = pTextureName;
		return request;
	}
	
	public static LoadingAssetRequest createInstance(string pUrl, Action<int, AssetBundle, LoadingAssetRequest> pSuccessCallback, Action<string, bool> pFailCallback, int pID = -1){
		_requestKeeper = getRequestKeeper();
		LoadingAssetRequest request = _requestKeeper.AddComponent<LoadingAssetRequest>();
		request.mUrl = pUrl;
		request.mRetType = RetType.ASSET_BUNDLE;
		request.mAssetId = pID;
		request.mSuccessCallbackAB = pSuccessCallback;
		request.mFailCallback = pFailCallback;
		return request;
	}
	
	public static LoadingAssetRequest createInstance(string pUrl, Action<int, GameObject, LoadingAssetRequest> pSuccessCallback, Action<string, bool> pFailCallback, int pID = -1){
		_requestKeeper = getRequestKeeper();
		LoadingAssetRequest request = _requestKeeper.AddComponent<LoadingAssetRequest>();
		request.mUrl = pUrl;
		request.mRetType = RetType.GAME_OBJECT;
		request.mAssetId = pID;
		request.mSuccessCallbackGO = pSuccessCallback;
		request.mFailCallback = pFailCallback;
		return request;
	}
	
	public static GameObject getRequestKeeper(){
		if (_requestKeeper == null) {
			_requestKeeper = new GameObject ("_requestKeeper");
		}
		return _requestKeeper;
	}
	
	public void Execute(){
		// The coroutine is started by name so that interrupt can stop it by the same name.
		StartCoroutine ("startLoading");
	}
	
	public float getProgress ()
	{
		// After success this is 1 even for Resources loads, which never set mRequest.
		if (mIsDone) {
			return 1;
		}
		if (mRequest == null) {
			return 0;
		}
		return mRequest.progress;
	}
	
	public void interrupt ()
	{
		StopCoroutine ("startLoading");
	}
	
	private IEnumerator startLoading(){
		bool error = true;

		if (mRetType == RetType.ASSET_BUNDLE) {
			// The cache is keyed by URL and ASSETS_VERSION, so raising that constant forces a
			// fresh download.
			mRequest = WWW.LoadFromCacheOrDownload(mUrl, RemoteAssetsController.ASSETS_VERSION);
			yield return mRequest;
			AssetBundle assetBundle = mRequest.assetBundle;
			error = (mRequest == null || assetBundle == null);
			if (!error) {
				mIsDone = true;
				mSuccessCallbackAB(mAssetId, assetBundle, this);
			}
		} else if (mRetType == RetType.GAME_OBJECT) {
			var prefab = Resources.Load<GameObject>(mUrl);
			// Resources.Load is synchronous; yielding one frame delivers the callback on a later
			// frame.
			yield return null;
			error = (prefab == null);
			if (!error) {
				mIsDone = true;
				mSuccessCallbackGO(mAssetId, prefab, this);
			}
		} else if (mRetType == RetType.TEXTURE) {
			Texture2D texture = null;
			if (!string.IsNullOrEmpty(mAssetPath)) {
				texture = Resources.Load<Texture2D>(mAssetPath);
				error = (texture == null);
				Garravel.DebugUtils.WarningNull(texture, "Can't load texture at path '" + mAssetPath + "'.");
			}
			if (texture == null && !string.IsNullOrEmpty(mUrl)) {
				mRequest = new WWW(mUrl);
				yield return mRequest;
				// A download counts as failed only when WWW reports a non-empty error string.
				error = !string.IsNullOrEmpty(mRequest.error);
				if (!error) {
					texture = mRequest.texture;
				}
			}
			// With no download made, the callback runs even on error. For example, if the
			// Resources path fails and mUrl is empty, texture is null and mRequest is null, so the
			// loader still receives a null texture.
			if (!error || mRequest == null) {
				mIsDone = true;
				mSuccessCallbackTex(mTextureName, texture, this);
			}
		} else {
			Debug.LogError("Not implemented return type '" + mRetType + "'.");
		}

		if (error) {
			Debug.LogError("Request error: " + mUrl + " : " + error);
			if (mRequest != null) {
				// The retry flag goes to the fail callback, which LoadingStyleMobile reads as
				// "only log".
				bool retryRequest = (--mTTL > 0);
				mFailCallback(mRequest.error, retryRequest);
				if (retryRequest) {
					// Execute starts a new coroutine on this same component, and yield break skips
					// the complete event and destruction, so the component stays for the next
					// attempt.
					Execute();
					yield break;
				}
				// Once retries are used up, a texture request reports null to its success callback
				// so the loader can drop it from its queue.
				if (mRetType == RetType.TEXTURE) {
					mIsDone = true;
					mSuccessCallbackTex(mTextureName, null, this);
				}
			} else {
				mFailCallback("Can't load resource '" + mUrl + "' id=" + mAssetId, false);
				// Like a texture request, a prefab request that found nothing reports to the success
				// callback with null, so the loader counts it as finished.
				if (mRetType == RetType.GAME_OBJECT) {
					mIsDone = true;
					mSuccessCallbackGO(mAssetId, null, this);
				}
			}
		}
		
		// The complete event fires after success and after a final failure, but not before a
		// retry.
		if (complete != null) {
			complete (this);
		}
		// Only failed requests release their callbacks and destroy the component; successful ones
		// stay on the keeper object.
		if (error) {
			if (mRequest != null) {
				mRequest.Dispose();
			}
			mRequest = null;
			mSuccessCallbackAB = null;
			mSuccessCallbackGO = null;
			mSuccessCallbackTex = null;
			mFailCallback = null;
			Destroy(this);
		}
	}
}
