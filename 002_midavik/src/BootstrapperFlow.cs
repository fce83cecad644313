/// <summary>
/// Set when the game started in its bootstrapper, the menu scene (Facade's Awake), so that a level
/// is built from the map chosen in the menus; it stays false when a level scene is started on its
/// own, which then loads its built-in sample level.
/// </summary>
public static class BootstrapperFlow
{
	public static bool hasGameStartedFromBootstrapper = false;
}
