/// <summary>
/// Asset-bundle preloading of the menus; StopPreload ends it before gameplay loads. Nothing in the
/// menus starts a preload, so there is never one to stop.
/// </summary>
public class BundlePreloader
{
	private static BundlePreloader instance;

	public static BundlePreloader GetInstance()
	{
		if (instance == null)
		{
			instance = new BundlePreloader();
		}
		return instance;
	}

	public void StopPreload()
	{
	}
}
