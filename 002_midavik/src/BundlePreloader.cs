/// <summary>
/// Asset-bundle preloading of the menus; StopPreload ends it before gameplay loads. Nothing in the
/// menus starts a preload, so stopping leaves it idle.
/// </summary>
public class BundlePreloader
{
	private static BundlePreloader instance;

	private bool _preloading;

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
		_preloading = false;
	}
}
