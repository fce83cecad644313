	/*
	 * Holds scene object names as compile-time constants, so every use shares one spelling and the
	 * strings are inlined into callers.
	 */
	using UnityEngine;

	// obiekty znajdujące się w scenie gry
	public static class SceneGameObjectsNames 
	{
		/// <summary>
		/// Same text as Tags.PLAYER, but an object's name and its tag are separate properties.
		/// </summary>
		public const string PLAYER_OBJECT = "Player";
		public const string MAIN_OBJECT = "_MainObject";
		public const string GRID_OBJECT = "Grid";
		/// <summary>
		/// The constant spells CONTROLER while its string spells Controller, and only the string
		/// counts at runtime.
		/// </summary>
		public const string ASSETS_CONTROLER_OBJECT = "_RemoteAssetsController";
		public const string MINE_CONTROL_OBJECT = "MineControl";
		public const string GUI_OBJECT = "GUIObject";
		public const string GUI_LAYOUT = "GUI_Layout";
		public const string CAMERA_GAMEPLAY_OBJECT = "Camera";
		public const string CAMERA_PREPARE_OBJECT = "CameraPrepare";
		public const string SOUND_OBJECT = "SoundObject";
		public const string GRID_LIGHT_OBJECT = "GridLight";
		public const string LOOT_OBJECT =  "LootObject";
		public const string TRIGGER_OBJECT = "TriggerObject";
		public const string FIRE_BEAM_SPAWN_POINT = "FireBeamSpawnPoint";
	}
