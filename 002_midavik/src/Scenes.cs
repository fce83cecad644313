/// <summary>
/// Names of the game's scenes, as Application.LoadLevel takes them.
/// </summary>
public static class Scenes
{
	public const string SCENE_WELRIRIX_MAIN = "WelririxMain";
	public const string SCENE_GAMEPLAY_LOADER = "GameplayLoader";
	public const string SCENE_GAMEPLAY_WEB = "GameplayWeb";
}
