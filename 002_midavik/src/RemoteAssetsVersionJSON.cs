/*
 * Holds an array of id and version records for assets.
 */
using UnityEngine;
using JsonFx.Json;

public class RemoteAssetsVersionJSON 
{
	public RemoteAssetVersionJSON[] assetsVersion;
}
