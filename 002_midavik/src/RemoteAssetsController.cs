/*
 * Holds ASSETS_VERSION, the version that asset-bundle downloads pass to the cache.
 */
using UnityEngine;

public class RemoteAssetsController{
	
	public const int ASSETS_VERSION = 316;
	
	public RemoteAssetsController(){
	}
}
