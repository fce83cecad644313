/// <summary>
/// Pairs an asset id with its version number; the second constructor copies both fields.
/// </summary>
public class RemoteAssetVersionJSON
{
	public int id;
	public int assetVersion;

	public RemoteAssetVersionJSON ()
	{	}

	// Clone
	public RemoteAssetVersionJSON (RemoteAssetVersionJSON copyFrom)
	{
		id = copyFrom.id;
		assetVersion = copyFrom.assetVersion;
	}
}
