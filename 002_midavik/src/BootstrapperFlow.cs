/// <summary>
/// Set when gameplay was started straight from a level scene (the level editor's bootstrapper)
/// rather than through the menus; the menus never set it, so it stays false in a normal start.
/// </summary>
public static class BootstrapperFlow
{
	public static bool hasGameStartedFromBootstrapper = false;
}
