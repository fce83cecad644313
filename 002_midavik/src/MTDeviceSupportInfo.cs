/// <summary>
/// Folder of the device's graphics set, put between an asset root and its path; empty when the
/// device uses the default set.
/// </summary>
public static class MTDeviceSupportInfo
{
	public static string GraphicPrefix = string.Empty;
}
