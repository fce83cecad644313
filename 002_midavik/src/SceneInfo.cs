/// <summary>
/// Scene ids for the loading menu (MainMenuControl).
/// </summary>
public static class SceneInfo
{
	public static class SceneIDs
	{
		public const string GAME = Scenes.SCENE_GAMEPLAY_WEB;
	}
}
