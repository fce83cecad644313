/*
 * Compares per-asset version numbers between a remote JSON version file and a local copy kept on
 * the device. GetInstance creates a persistent singleton and takes the asset base URL.
 * GetRemoteVersionData and GetLocalVersionData each fetch one file in a coroutine and then call
 * CheckDone, which fires dataReady once both objects exist, in whichever order they arrive.
 * Callers then test assets with IsLocalFileUpToDate, copy remote versions in with
 * UpdateLocalVersion and write the local data back with SaveVersionDataOnDevice, which does
 * nothing unless something changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using System.IO;

public class VersionControll : MonoBehaviour 
{	
	public static bool STORE_ON_DEVICE = false;
	private const bool USE_LOCAL_VERSION_FILE = false;
	
	public const string MOBILE_APP_NAME = "lprecharge";

	private static VersionControll instance;
	private static GameObject gO; 
	
	public RemoteAssetsVersionJSON remoteVersionData;
	public RemoteAssetsVersionJSON localVersionData;
	public System.Action dataReady;
	
	private bool localChanged = false;
	
	public static string urlToAssets;
	private static string urlToVersionFile;
	
	public static VersionControll GetInstance()
	{
		if(instance==null)
		{
			gO = new UnityEngine.GameObject("VersionControll");
			UnityEngine.Object.DontDestroyOnLoad(gO);
			instance = gO.AddComponent<VersionControll>();
			// The asset base URL is set only here, so GetRemoteVersionData relies on GetInstance
			// having run.
			urlToAssets = RemoteSettings.BUNDLE_URL;
		}
		return instance;
	}
	
	public void GetRemoteVersionData()
	{
		WWW www = null;
		
		www = new WWW(urlToAssets + "assetsVersion.txt");
		StartCoroutine(LoadRemoteVersionData(www));
	}
	
	IEnumerator LoadRemoteVersionData(WWW www)
	{
		yield return www;
		// On error remoteVersionData keeps its old value, so if nothing was loaded before,
		// dataReady does not fire.
		if (www.error == null)
		{
			remoteVersionData = JsonReader.Deserialize<RemoteAssetsVersionJSON>(www.text);
			www.Dispose();
		}
		CheckDone();
	}
	
	public bool IsLocalFileUpToDate(int assetId)
	{
		// True only when the local array covers the id, holds an entry there, and that entry's
		// version equals the remote one; both data sets must be loaded.
		return localVersionData.assetsVersion.Length > assetId && localVersionData.assetsVersion[assetId] != null &&  localVersionData.assetsVersion[assetId].assetVersion == remoteVersionData.assetsVersion[assetId].assetVersion;
	}
	public void UpdateLocalVersion(int assetId)
	{
		if(remoteVersionData.assetsVersion.Length <= assetId) return;	// that should not happens ever
		
		// because remote version always keeps all possible paths we may asume that
		// if the id of this file is higher than size of the assetsVersion list, 
		// we can upgrade the list again
		if(localVersionData.assetsVersion.Length <= assetId)
		{
			// Grows the local array to assetId+1 and keeps existing entries, e.g. 2000 slots and
			// id 2100 give 2101 slots, the new ones null.
			RemoteAssetVersionJSON[] tmp = new RemoteAssetVersionJSON[assetId + 1];
			localVersionData.assetsVersion.CopyTo(tmp, 0);
			localVersionData.assetsVersion = tmp;
		}
	
		if(localVersionData.assetsVersion[assetId] == null)
		{
			localVersionData.assetsVersion[assetId] = new RemoteAssetVersionJSON(remoteVersionData.assetsVersion[assetId]);
		}
		else
		{
			localVersionData.assetsVersion[assetId].assetVersion = remoteVersionData.assetsVersion[assetId].assetVersion;
		}
		
		// Marks the local data as changed so SaveVersionDataOnDevice will write it.
		localChanged = true;
	}
	
	private void CheckDone()
	{
		if(IsDataReady() && dataReady != null) dataReady();
	}
	
	public bool IsDataReady()
	{
		return remoteVersionData!=null && localVersionData!=null;
	}
	
	public void GetLocalVersionData()
	{
		WWW www = new WWW("file://" + GetAssetPath() + "versionData.txt");
		StartCoroutine(LoadLocalVersionData(www));
	}
	
	IEnumerator LoadLocalVersionData(WWW www)
	{
		yield return www;
		if (www.error != null)
		{
			// With no readable local file, the data starts with 2000 empty slots, so every asset
			// counts as out of date until it is updated.
			localVersionData = new RemoteAssetsVersionJSON();
			localVersionData.assetsVersion = new RemoteAssetVersionJSON[2000];
		}
		else
		{
			localVersionData = JsonReader.Deserialize<RemoteAssetsVersionJSON>(www.text);
		}
		www.Dispose();
		CheckDone();
	}
	
	public void SaveVersionDataOnDevice()
	{
		if(!localChanged) return;
		
		string path = GetAssetPath() + "versionData.txt";
		
		string data = JsonWriter.Serialize(localVersionData);
		
		File.WriteAllText(path, data);
		
		// Cleared only after the write, so if WriteAllText throws, the data stays marked as
		// changed.
		localChanged = false;
	}
	
	public static string GetAssetPath()
	{
		string path ;
		// When the data path contains "/Data", cuts it at the last "/lprecharge.app/Data" and uses
		// the Library/Caches folder beside it, e.g. ".../X/lprecharge.app/Data" gives
		// ".../X/Library/Caches/"; otherwise "/Library/" is appended to the data path.
		if(UnityEngine.Application.dataPath.IndexOf("/Data") != -1)
		{
			path = UnityEngine.Application.dataPath.Substring(0, UnityEngine.Application.dataPath.LastIndexOf("/" + MOBILE_APP_NAME+ ".app/Data"));
			path += "/Library/Caches/";
		}
		else
		{
			path = UnityEngine.Application.dataPath + "/Library/";
		}

		return path;
	}

	public static string GetPlaftormDir()
	{
		// Returns "android/" on every platform.
		return "android/";
	}
}
