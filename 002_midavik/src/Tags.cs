	/*
	 * Collects tag strings as constants, and each value has to match a tag defined in the Unity
	 * project.
	 */
	using UnityEngine;
	
	// znaczniki stosowane w grze
	public static class Tags {
		
		public const string UNTAGGED = "Untagged";
		
		public const string EARTH = "Earth";
		public const string FIRE = "Fire";
		public const string WIND = "Wind";
		public const string WATER = "Water";
		/// <summary>
		/// The constant is SCORE but its string is Thunder, and objects are tagged with the string.
		/// </summary>
		public const string SCORE = "Thunder";


		public const string NPC = "NPC";
		public const string PLAYER = "Player";
		public const string ENEMY = "Enemy";
		public const string MOVEABLE_OBJECT = "MoveableObject";
		public const string MOVEABLE_OBJECT_ON_FIRE = "MoveableObjectOnFire";

		public const string BEACONS = "Beacons";
		/// <summary>
		/// The constant name is singular while its string ends in s.
		/// </summary>
		public const string ENVIRO_ELEMENT = "EnviroElements";
		public const string GROUND = "Ground";
		public const string DOORS = "Doors";
		public const string INTERACTIVE = "Interactive";

	}
