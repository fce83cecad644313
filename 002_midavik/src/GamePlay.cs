using System;
using UnityEngine;

/// <summary>
/// Balance values of the gameplay. Most of them are overwritten from the server's settings by
/// GlobalSettingsParser when a session starts; the values here are the ones a level uses until then.
/// Per-robot tables hold one slot per robot variant (slot 0 is the base robot, e.g. "turret",
/// slot 1 "turret_02", ...); a robot finds its slot with Enemy.getMyIDInArray(id).
/// </summary>
public static class GamePlay {

	/// <summary>
	/// Number of slots of every per-robot table: the spring traps have the most variants (1 to 19).
	/// </summary>
	public const int VARIANTS = 19;

	/// <summary>
	/// Half of the height of a standard object: the ground of a tile lies this far below its pivot.
	/// </summary>
	public static float DEFAULT_HALF_OBJECTS_SIZE = 0.5f;
	public static float ENERGY_COLLECTOR_HP = 500f;
	public static float VALVE_SCORE = 50f;

	private static T[] fill<T>(T pValue) {
		T[] lTable = new T[VARIANTS];
		for (int i = 0; i < lTable.Length; i++) {
			lTable[i] = pValue;
		}
		return lTable;
	}

	public static class CameraInfo {
		public static Vector3 CAMERA_DISTANCE_FROM_PLAYER = new Vector3(0f, 12f, -8f);
		/// <summary>
		/// How far the player may move away from where the camera offset last changed before the
		/// camera follows the new offset.
		/// </summary>
		public static float MAX_DISTANCE_BEFORE_CHANGE_CAMERA_DELTA = 0f;
	}

	public static class Levels {
		public static int LEVEL_01_X = 0;
		public static int LEVEL_01_Y = 0;
	}

	public static class Revive {
		/// <summary>Seconds the player cannot be hurt after a revive.</summary>
		public static float REVIVE_TIME_GOD_MODE = 3f;
	}

	public static class Notifications {
		public static float SHOW_DELAY = 0.5f;
		public static float SHOW_DURATION = 1.5f;
		public static float CRYSTALS_SHOW_DELAY = 1f;
	}

	public static class Oil {
		public static float OIL_SPILL_RADIUS = 2f;
		public static float OIL_LIFETIME = 10f;
		public static float OIL_BURNING_TIME = 5f;
		/// <summary>Factor of the movement speed while standing in oil.</summary>
		public static float SLOW = 0.5f;
		/// <summary>Factor of the attack speed while standing in oil.</summary>
		public static float ATTACK_SLOW = 0.5f;
	}

	public static class Player {
		public static float RUN_SPEED = 0.3f;
		/// <summary>Factor of the damage the player takes from his own explosions.</summary>
		public static float FRIENDLY_FIRE = 0.5f;
		public static float AUTOCOLLECT_RANGE = 2f;
		public static float AUTOCOLLECT_LOOT_SPEED = 10f;
		public static float AUTO_LOOT_TIME = 1f;
		public static float DELAY_BETWEEN_SHOOTS = 0.2f;
		public static float MAX_TIME_FOR_SINGLE_SHOOT = 0.3f;
		/// <summary>Seconds the driller's net holds the player; each tap takes WEB_MODE_MINUT_TIME off.</summary>
		public static float WEB_MODE_MAX_TIME = 3f;
		public static float WEB_MODE_HIT_TIME = 1f;
		public static float WEB_MODE_MINUT_TIME = 0.5f;
	}

	public static class GameElements {
		public static float TRAP_DAMAGE = 20f;
		public static float RAIL_TRAP_DMG_PER_SECOND = 20f;
		public static float ONFIRE_OBJECTS_HEALTH = 100f;
		public static float EXPLOSIVES_OBJECTS_HEALTH = 100f;
		public static float EXPLOSIVES_EXPLOSION_POWER = 100f;
		public static float EXPLOTION_DELAY_ON_EXPLOSIVE_BOX = 0.3f;
		public static float THROW_OBJECT_DAMAGE = 100f;
		public static float THROW_OBJECT_SHIELD_DAMAGE = 50f;
		public static float CAMERA_SHAKE_ON_EXPLOSIVE_BOX_KILL = 0.5f;
		public static float CAMERA_SHAKE_ON_GENERATOR_KILL = 0.8f;
	}

	public static class NPC {
		public const int MAX_NPC_ON_LEVEL = 50;
		/// <summary>Number of slots of the per-NPC tables (npc1 to npc25).</summary>
		public const int NPC_TYPES = 25;
		public static float ACTIVATE_AI_AFTER_SEC = 0.5f;
		public static float NPCUPDATEVERYSEC = 0.5f;
		/// <summary>Seconds an NPC needs to walk one tile.</summary>
		public static float NPCRUNSPEED = 0.5f;
		public static float WAIT_BEFORE_DESTROY_NPC = 2f;
		public static float WAIT_BEFORE_NEXT_SOUND = 5f;
		public static float[] NPC_HEALTH = filledNpc(100f);

		internal static float[] filledNpc(float pValue) {
			float[] lTable = new float[NPC_TYPES];
			for (int i = 0; i < lTable.Length; i++) {
				lTable[i] = pValue;
			}
			return lTable;
		}

		/// <summary>
		/// Slot of an NPC in the NPC tables: its rank among the NPC object ids (npc1 is the smallest
		/// id). Unknown ids use slot 0.
		/// </summary>
		public static int getMyIDInNPCArray(int pId) {
			int lIndex = Array.IndexOf(PropertiesController.IDS_NPC, pId);
			if (lIndex < 0 || lIndex >= NPC_TYPES) {
				return 0;
			}
			return lIndex;
		}
	}

	public static class Score {
		public static float COMBO_MULTIPLIER = 1f;
		public static bool COMBO_MULTIPLIER_ACTIVATED_BY_KILL_WITH_ANY_WEAPON = false;
		public static float SECONDS_TO_RESET_COMBO_BONUS_ENEMIES = 3f;
		public static float SECONDS_TO_RESET_COMBO_BONUS_NPCS = 3f;
		public static float PERCENT_OF_KILL_SCORE_TO_ADD_TO_COMBO_SCORE_FOR_COMBO_BEGINING = 0.1f;
		public static float ENERGY_RATE = 1f;
		public static float ENERGY_ON_COLLECTABLE_GLOBAL = 10f;

		public static int DRAIN_COMBO_MULTIPLIER_INIT_VALUE = 1;
		public static int DRAIN_COMBO_MULTIPLIER_MAX_VALUE = 10;
		public static int DRAIN_COMBO_MULTIPLIER_VALUE_INCREMENT = 1;
		/// <summary>Seconds a drain combo lasts without a new drain.</summary>
		public static float DRAIN_COMBO_TIMER = 3f;
		public static float DRAIN_COMBO_TIMER_DELAY = 0.5f;
		public static float DRAIN_COMBO_GROWTH = 0.01f;
		public static float DRAIN_COMBO_DECAY = 1f;

		public static float UI_DAMAGE_BAR_FADE = 0.5f;
		public static float UI_HEALTH_BAR_SMALL_SEPARATOR = 100f;
		public static int UI_HEALTH_BAR_BIG_SEPARATOR = 5;
		public static float UI_SHIELD_BAR_SMALL_SEPARATOR = 100f;
		public static int UI_SHIELD_BAR_BIG_SEPARATOR = 5;
		public static float UI_HEALTH_AND_SHIELD_BAR_SCALE = 1f;
		/// <summary>Non-zero shows the "+n" shield regeneration label on the player's bar.</summary>
		public static int UI_DISPLAY_SHIELD_REGENERATION_VALUE = 1;

		public static float SCORE_ON_ENERGY_KNOT_01_KILLED_ADDVALUE = 100f;
		public static float SCORE_ON_ENERGY_KNOT_02_KILLED_ADDVALUE = 150f;
		public static float SCORE_ON_ENERGY_KNOT_03_KILLED_ADDVALUE = 200f;
		public static float SCORE_ON_ENERGY_KNOT_04_KILLED_ADDVALUE = 250f;
		public static float SCORE_ON_ROBOT03_DUMMY = 10f;

		public static float[] SCORE_ON_ROBOT01_KILLED_ADDVALUE = fill(100f);
		public static float[] SCORE_ON_ROBOT01_SPRING_KILLED_ADDVALUE = fill(100f);
		public static float[] SCORE_ON_ROBOT02_KILLED_ADDVALUE = fill(150f);
		public static float[] SCORE_ON_ROBOT03_KILLED_ADDVALUE = fill(200f);
		public static float[] SCORE_ON_ROBOT04_KILLED_ADDVALUE = fill(100f);
		public static float[] SCORE_ON_ROBOT05_KILLED_ADDVALUE = fill(250f);
		public static float[] SCORE_ON_ROBOT06_KILLED_ADDVALUE = fill(100f);
		public static float[] SCORE_ON_ROBOT07_KILLED_ADDVALUE = fill(200f);
		public static float[] SCORE_ON_ROBOT08_KILLED_ADDVALUE = fill(250f);
		public static float[] SCORE_ON_ROBOT09_KILLED_ADDVALUE = fill(300f);
		public static float[] SCORE_ON_ROBOT10_KILLED_ADDVALUE = fill(300f);
		public static float[] SCORE_ON_ROBOT11_KILLED_ADDVALUE = fill(300f);
		public static float[] SCORE_ON_ROBOT12_KILLED_ADDVALUE = fill(20f);

		public static float[] SCORE_ON_NPC_HEALED_ADDVALUE = NPC.filledNpc(100f);
		public static float[] ENERGY_ON_NPC_HEALED_PERCENTAGE = NPC.filledNpc(10f);

		public static void fillAllHealedAddValueNPC(float pValue) {
			for (int i = 0; i < SCORE_ON_NPC_HEALED_ADDVALUE.Length; i++) {
				SCORE_ON_NPC_HEALED_ADDVALUE[i] = pValue;
			}
		}

		public static void fillAllEnergyHealedAddValueNPC(float pValue) {
			for (int i = 0; i < ENERGY_ON_NPC_HEALED_PERCENTAGE.Length; i++) {
				ENERGY_ON_NPC_HEALED_PERCENTAGE[i] = pValue;
			}
		}
	}

	public static class ExplosiveSettings {

		public class ExplosiveInternalSettings {
			public int range_of_explosion = 1;
			public int range_of_explosion_wave = 2;
			public int range_of_stun = 2;
			public float explosion_power = 100f;
			public float shield_power = 50f;
			/// <summary>Seconds the effect (stun, acid, oil) lasts.</summary>
			public float lifetime = 3f;
			public float knockbackDistance = 1f;
			public float shield_vulnerability = 1f;
			public float drain_vulnerability = 1f;
			/// <summary>Factor of the movement speed inside the effect.</summary>
			public float slow = 0.5f;
			/// <summary>Factor of the attack speed inside the effect.</summary>
			public float attack_slow = 0.5f;
			public Int2 leak_of_acid_area = new Int2(1, 1);
		}

		private static readonly System.Collections.Generic.Dictionary<int, ExplosiveInternalSettings> _settings =
			new System.Collections.Generic.Dictionary<int, ExplosiveInternalSettings>();

		/// <summary>
		/// Settings of the explosive object with this object id; made with the defaults on first use.
		/// </summary>
		public static ExplosiveInternalSettings getSettings(int pObjectId) {
			ExplosiveInternalSettings lSettings;
			if (!_settings.TryGetValue(pObjectId, out lSettings)) {
				lSettings = new ExplosiveInternalSettings();
				_settings.Add(pObjectId, lSettings);
			}
			return lSettings;
		}

		public static int getRangeOfExplosion(int pObjectId) {
			return getSettings(pObjectId).range_of_explosion;
		}

		public static int getRangeOfWaveOfExplosion(int pObjectId) {
			return getSettings(pObjectId).range_of_explosion_wave;
		}

		public static int getRangeOfStun(int pObjectId) {
			return getSettings(pObjectId).range_of_stun;
		}

		public static float getStunTime(int pObjectId) {
			return getSettings(pObjectId).lifetime;
		}

		public static Int2 getAcidRange(int pObjectId) {
			return getSettings(pObjectId).leak_of_acid_area;
		}
	}

	public static class Enemy {

		public const int CAPSULE_COLLIDER_RADIUS_IDX = 0;
		public const int CAPSULE_COLLIDER_HEIGHT_IDX = 1;
		public const int CAPSULE_COLLIDER_CENER_Y = 2;

		/// <summary>
		/// Capsule of each robot class (index = robot number 1..12): radius, height as a factor of
		/// the mesh height, centre y.
		/// </summary>
		public static float[][] ROBOT_CAPSULE_COLLIDER_PARAMS = new float[][] {
			new float[] { 0.5f, 1f, 0.5f },
			new float[] { 0.5f, 1f, 0.5f },
			new float[] { 0.5f, 1f, 0.5f },
			new float[] { 0.7f, 1f, 0.7f },
			new float[] { 0.5f, 1f, 0.5f },
			new float[] { 0.7f, 1f, 0.7f },
			new float[] { 0.5f, 1f, 0.5f },
			new float[] { 0.5f, 1f, 0.5f },
			new float[] { 0.6f, 1f, 0.6f },
			new float[] { 0.7f, 1f, 0.7f },
			new float[] { 0.6f, 1f, 0.6f },
			new float[] { 0.7f, 1f, 0.7f },
			new float[] { 0.3f, 1f, 0.3f },
		};
		/// <summary>Radius and height of an NPC's capsule.</summary>
		public static float[] NPC_CAPSULE_COLLIDER_RADIUS_AND_HEIGHT = { 0.4f, 2f };
		public static float ROBOT_HYBRID_TRAP_CONTROL_SPHERE_COLLIDER_RADIUS = 0.5f;

		public static float ACTIVATE_AI_AFTER_SEC = 0.5f;
		public static float LOOKING_AROUND_TIME_ON_ALARM = 2f;
		/// <summary>Seconds a patrol leader needs to walk one tile.</summary>
		public static float PATROL_LEADER_SPEED = 0.6f;
		public static float MINIMUM_STUN_DELAY_HYBRIDS = 1f;
		public const int MAX_GENERATORS_ON_LEVEL = 10;
		public static float ON_DESTROY_DELAY_GENERATOR = 1f;
		public static float ON_DESTROY_DEBRIS_DELAY_GENERATOR = 3f;

		/// <summary>Cooldowns after the player has been hit, by strength of the hit.</summary>
		public static float SMALL_COOLDOWN_TIME = 0.2f;
		public static float MEDIUM_COOLDOWN_TIME = 0.5f;
		public static float STRONG_COOLDOWN_TIME = 1f;

		public static float ENERGY_KNOT_01_MAX_HEALTH = 300f;
		public static float ENERGY_KNOT_02_MAX_HEALTH = 400f;
		public static float ENERGY_KNOT_03_MAX_HEALTH = 500f;
		public static float ENERGY_KNOT_04_MAX_HEALTH = 600f;

		public static float ROBOT03_DUMMY_MAX_HEALTH = 100f;
		public static float ROBOT06_ALARM_RANGE = 5f;
		public static float ROBOT_08_KEEP_PLAYER_ON_DISTANCE = 10f;

		// turret (Robot01)
		public static float[] ROBOT01_MAX_HEALTH = fill(300f);
		public static float[] ROBOT01FIREPOWER = fill(30f);
		public static float[] ROBOT_01_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT01_START_SHOOTING_DISTANCE = fill(6f);
		public static float[] ROBOT01_ATTACK_INTERVAL = fill(1.5f);
		public static sFloat[] ROBOT01_ENERGY_DROP = fill<sFloat>(30f);
		public static float[] ROBOT_01_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_01_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_01_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_01_PROJECTILE_SPEED = fill(100f);
		public static float[] ROBOT01_TIME_TO_CHANGE_VIEW_SIDE = fill(2f);
		public static float[] REACTION_DELAY_ROBOT01 = fill(0.5f);
		public static float[] DELAY_BEFORE_SHOOT_ROBOT01 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT01 = fill(1f);

		// spring trap (Robot01 spring)
		public static float[] ROBOT01_SPRING_MAX_HEALTH = fill(200f);
		public static float[] ROBOT01_SPRING_FIREPOWER = fill(10f);
		public static float[] ROBOT_01_SPRING_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT01_SPRING_START_SHOOTING_DISTANCE = fill(5f);
		public static float[] ROBOT01_SPRING_ATTACK_INTERVAL = fill(2f);
		public static sFloat[] ROBOT01_SPRING_ENERGY_DROP = fill<sFloat>(30f);
		public static float[] ROBOT_01_SPRING_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_01_SPRING_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_01_SPRING_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT01_SPRING_PROJECTILE_POWER = fill(100f);
		/// <summary>Lerp factor per frame of the spring trap's turning towards its target.</summary>
		public static float[] ROBOT01_SPRING_TURN_SPEED = fill(0.1f);
		public static float[] REACTION_DELAY_ROBOT01_SPRING = fill(0.5f);
		public static float[] DELAY_BEFORE_SHOOT_ROBOT01_SPRING = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT01_SPRING = fill(1f);

		// priest (Robot02)
		public static float[] ROBOT02_MAX_HEALTH = fill(400f);
		public static float[] ROBOT02FIREPOWER = fill(15f);
		public static float[] ROBOT_02_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT02RUNSPEED = fill(0.5f);
		public static float[] ROBOT_02_SPEED_UP_FACTOR = fill(0.35f);
		public static float[] ROBOT02_ATTACK_INTERVAL = fill(1.5f);
		public static float[] ROBOT02_ATTACK_SPEED = fill(1f);
		public static sFloat[] ROBOT02_ENERGY_DROP = fill<sFloat>(40f);
		public static float[] ROBOT_02_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_02_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_02_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_02_CHASE_DURATION = fill(3f);
		public static float[] REACTION_DELAY_ROBOT02 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT02 = fill(1f);

		// bigbot (Robot03)
		public static float[] ROBOT03_MAX_HEALTH = fill(600f);
		public static float[] ROBOT03FIREPOWER = fill(20f);
		public static float[] ROBOT_03_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT03RUNSPEED = fill(0.6f);
		public static float[] ROBOT_03_SPEED_UP_FACTOR = fill(0.4f);
		public static float[] ROBOT03_ATTACK_INTERVAL = fill(2f);
		public static float[] ROBOT03_ATTACK_SPEED = fill(1f);
		public static float[] ROBOT_03_ATTACK_TYPE = fill(1f);
		public static float[] ROBOT03_PROJECTILE_POWER = fill(100f);
		public static float[] ROBOT03_START_SHOOTING_DISTANCE = fill(5f);
		public static float[] ROBOT03START_MELEE_SHOOTINGDISTANCE = fill(1.7f);
		public static float[] ROBOT03_MELEE_FIREPOWER = fill(25f);
		public static float[] ROBOT_03_MELEE_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT03_MELEE_ATTACK_INTERVAL = fill(1.5f);
		public static float[] ROBOT03_MELEE_ATTACK_SPEED = fill(1f);
		public static sFloat[] ROBOT03_ENERGY_DROP = fill<sFloat>(60f);
		public static float[] ROBOT_03_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_03_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_03_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_03_CHASE_DURATION = fill(3f);
		public static float[] REACTION_DELAY_ROBOT03 = fill(0.5f);
		public static float[] DELAY_BEFORE_SHOOT_ROBOT03 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT03 = fill(1f);

		// scout (Robot04)
		public static float[] ROBOT04_MAX_HEALTH = fill(250f);
		public static float[] ROBOT04FIREPOWER = fill(10f);
		public static float[] ROBOT_04_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT04RUNSPEED = fill(0.4f);
		public static float[] ROBOT_04_SPEED_UP_FACTOR = fill(0.3f);
		public static float[] ROBOT04_ATTACK_INTERVAL = fill(1.2f);
		public static float[] ROBOT04_ATTACK_SPEED = fill(1f);
		public static sFloat[] ROBOT04_ENERGY_DROP = fill<sFloat>(30f);
		public static float[] ROBOT_04_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_04_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_04_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_04_CHASE_DURATION = fill(3f);
		public static float[] REACTION_DELAY_ROBOT04 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT04 = fill(1f);

		// overseer (Robot05)
		public static float[] ROBOT05_MAX_HEALTH = fill(500f);
		public static float[] ROBOT05FIREPOWER = fill(20f);
		public static float[] ROBOT_05_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT05RUNSPEED = fill(0.5f);
		public static float[] ROBOT_05_SPEED_UP_FACTOR = fill(0.35f);
		public static float[] ROBOT05_ATTACK_INTERVAL = fill(1.5f);
		public static float[] ROBOT05_ATTACK_SPEED = fill(1f);
		public static sFloat[] ROBOT05_ENERGY_DROP = fill<sFloat>(50f);
		public static float[] ROBOT_05_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_05_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_05_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_05_CHASE_DURATION = fill(3f);
		public static float[] REACTION_DELAY_ROBOT05 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT05 = fill(1f);

		// Robot06
		public static float[] ROBOT06_MAX_HEALTH = fill(250f);
		public static float[] ROBOT06FIREPOWER = fill(10f);
		public static float[] ROBOT06RUNSPEED = fill(0.4f);
		public static float[] ROBOT_06_SPEED_UP_FACTOR = fill(0.3f);
		public static float[] ROBOT06_ATTACK_INTERVAL = fill(1.2f);
		public static float[] ROBOT06_ENERGY_DROP = fill(30f);
		public static float[] ROBOT_06_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_06_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_06_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_06_CHASE_DURATION = fill(3f);
		public static float[] REACTION_DELAY_ROBOT06 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT06 = fill(1f);

		// ambusher (Robot07)
		public static float[] ROBOT07_MAX_HEALTH = fill(350f);
		public static float[] ROBOT07FIREPOWER = fill(15f);
		public static float[] ROBOT_07_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT07RUNSPEED = fill(0.5f);
		public static float[] ROBOT_07_SPEED_UP_FACTOR = fill(0.35f);
		public static float[] ROBOT07_ATTACK_INTERVAL = fill(2f);
		public static float[] ROBOT07_ATTACK_SPEED = fill(1f);
		public static float[] ROBOT07_PROJECTILE_POWER = fill(100f);
		public static float[] ROBOT07_START_SHOOTING_DISTANCE = fill(6f);
		public static sFloat[] ROBOT07_ENERGY_DROP = fill<sFloat>(50f);
		public static float[] ROBOT_07_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_07_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_07_SHIELD_REGENERATION_SPEED = fill(5f);
		public static float[] ROBOT_07_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_07_CHASE_DURATION = fill(3f);
		public static float[] ROBOT_07_SHOW_UP_TIME = fill(1f);
		public static float[] ROBOT_07_SHOOTING_TIME = fill(3f);
		public static int[] ROBOT_07_AMBUSH_DISTANCE = fill(4);
		public static int[] ROBOT_07_ESCAPING_DISTANCE = fill(3);
		public static float[] ROBOT_07_HIDE_TIME = fill(3f);
		public static float[] REACTION_DELAY_ROBOT07 = fill(0.5f);
		public static float[] DELAY_BEFORE_SHOOT_ROBOT07 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT07 = fill(1f);

		// taskmaster (Robot08)
		public static float[] ROBOT08_MAX_HEALTH = fill(500f);
		public static float[] ROBOT08FIREPOWER = fill(15f);
		public static float[] ROBOT_08_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT08RUNSPEED = fill(0.5f);
		public static float[] ROBOT_08_SPEED_UP_FACTOR = fill(0.35f);
		public static float[] ROBOT08_ATTACK_INTERVAL = fill(2f);
		public static float[] ROBOT08_ATTACK_SPEED = fill(1f);
		public static float[] ROBOT08_PROJECTILE_POWER = fill(100f);
		public static float[] ROBOT08_START_SHOOTING_DISTANCE = fill(6f);
		public static sFloat[] ROBOT08_ENERGY_DROP = fill<sFloat>(60f);
		public static float[] ROBOT_08_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_08_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_08_RESTORE_OTHERS_SHIELD_SPEED = fill(5f);
		public static float[] ROBOT_08_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_08_SUPPORT_RADIUS_GLOBAL = fill(5f);
		public static float[] ROBOT_08_CHASE_DURATION = fill(3f);
		public static float[] REACTION_DELAY_ROBOT08 = fill(0.5f);
		public static float[] DELAY_BEFORE_SHOOT_ROBOT08 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT08 = fill(1f);

		// smasher (Robot09)
		public static float[] ROBOT09_MAX_HEALTH = fill(600f);
		public static float[] ROBOT09FIREPOWER = fill(20f);
		public static float[] ROBOT_09_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT09RUNSPEED = fill(0.6f);
		public static float[] ROBOT_09_SPEED_UP_FACTOR = fill(0.4f);
		public static float[] ROBOT09_ATTACK_INTERVAL = fill(2f);
		public static float[] ROBOT09_ATTACK_SPEED = fill(1f);
		public static float[] ROBOT09_START_SHOOTING_DISTANCE = fill(5f);
		public static sFloat[] ROBOT09_ENERGY_DROP = fill<sFloat>(60f);
		public static float[] ROBOT_09_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_09_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_09_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_09_STONE_SPREAD_RADIUS = fill(2f);
		public static int[] ROBOT_09_STONE_NUMBER = fill(3);
		public static float[] REACTION_DELAY_ROBOT09 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT09 = fill(1f);

		// driller (Robot10)
		public static float[] ROBOT10_MAX_HEALTH = fill(500f);
		public static float[] ROBOT10FIREPOWER = fill(15f);
		public static float[] ROBOT_10_ATTACK_POWER_FOR_GET_HIT = fill(1f);
		public static float[] ROBOT10RUNSPEED = fill(0.5f);
		public static float[] ROBOT_10_SPEED_UP_FACTOR = fill(0.35f);
		public static float[] ROBOT10_ATTACK_INTERVAL = fill(2f);
		public static float[] ROBOT10_ATTACK_SPEED = fill(1f);
		public static float[] ROBOT10_PROJECTILE_POWER = fill(100f);
		public static float[] ROBOT10_START_SHOOTING_DISTANCE = fill(6f);
		public static float[] ROBOT10_MELEE_FIREPOWER = fill(20f);
		public static float[] ROBOT10_MELEE_ATTACK_INTERVAL = fill(1.5f);
		public static float[] ROBOT10_MELEE_ATTACK_SPEED = fill(1f);
		public static sFloat[] ROBOT10_ENERGY_DROP = fill<sFloat>(60f);
		public static float[] ROBOT_10_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_10_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_10_SUPPORT_RADIUS = fill(5f);
		public static float[] REACTION_DELAY_ROBOT10 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT10 = fill(1f);

		// spawner (Robot11)
		public static float[] ROBOT11_MAX_HEALTH = fill(500f);
		public static float[] ROBOT11RUNSPEED = fill(0.6f);
		public static float[] ROBOT_11_SPEED_UP_FACTOR = fill(0.4f);
		public static sFloat ROBOT11_ENERGY_DROP = 60f;
		public static float[] ROBOT_11_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_11_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_11_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_11_CHASE_DURATION = fill(3f);
		public static int[] ROBOT_11_ESCAPING_DISTANCE = fill(4);
		/// <summary>How many crabs a spawner keeps alive (0 to 3).</summary>
		public static int[] ROBOT_11_SWARM_BOTS_NUMBER = fill(3);
		public static float[] REACTION_DELAY_ROBOT11 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT11 = fill(1f);

		// crab (Robot12)
		public static float[] ROBOT12_MAX_HEALTH = fill(50f);
		public static float[] ROBOT12FIREPOWER = fill(5f);
		public static float[] ROBOT12RUNSPEED = fill(0.3f);
		public static float[] ROBOT_12_SPEED_UP_FACTOR = fill(0.25f);
		public static float[] ROBOT12_ATTACK_INTERVAL = fill(1f);
		public static float[] ROBOT12_ATTACK_SPEED = fill(1f);
		public static sFloat ROBOT12_ENERGY_DROP = 5f;
		public static float[] ROBOT_12_SHIELD_ENERGY = fill(0f);
		public static float[] ROBOT_12_SHIELD_MAX_ENERGY = fill(0f);
		public static float[] ROBOT_12_SUPPORT_RADIUS = fill(5f);
		public static float[] ROBOT_12_CHASE_DURATION = fill(3f);
		public static float[] REACTION_DELAY_ROBOT12 = fill(0.5f);
		public static float[] DELAY_BEFORE_SHOOT_ROBOT12 = fill(0.5f);
		public static float[] TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT12 = fill(1f);

		/// <summary>
		/// Sets the support radius of every robot type and variant.
		/// </summary>
		public static void fillAllSupportRadius(float pRadius) {
			float[][] lTables = {
				ROBOT_01_SUPPORT_RADIUS, ROBOT_01_SPRING_SUPPORT_RADIUS, ROBOT_02_SUPPORT_RADIUS, ROBOT_03_SUPPORT_RADIUS,
				ROBOT_04_SUPPORT_RADIUS, ROBOT_05_SUPPORT_RADIUS, ROBOT_06_SUPPORT_RADIUS, ROBOT_07_SUPPORT_RADIUS,
				ROBOT_08_SUPPORT_RADIUS, ROBOT_09_SUPPORT_RADIUS, ROBOT_10_SUPPORT_RADIUS, ROBOT_11_SUPPORT_RADIUS,
				ROBOT_12_SUPPORT_RADIUS
			};
			foreach (float[] lTable in lTables) {
				for (int i = 0; i < lTable.Length; i++) {
					lTable[i] = pRadius;
				}
			}
		}

		/// <summary>
		/// Slot of a robot in the per-robot tables: the robot id's place among the ids of its robot
		/// type (GameElements.ROBOT_TYPE_VARIANTS, the type's own id first, slot 0). Any other id uses
		/// slot 0.
		/// </summary>
		public static int getMyIDInArray(int pId) {
			int[] lVariants;
			if (!global::GameElements.ROBOT_TYPE_VARIANTS.TryGetValue(global::GameElements.getRobotTypeID(pId), out lVariants)) {
				return 0;
			}
			int lSlot = Array.IndexOf(lVariants, pId);
			return Mathf.Clamp(lSlot, 0, VARIANTS - 1);
		}

		/// <summary>
		/// Way points of a patrolling robot: each entry is a tile {x, z}.
		/// </summary>
		public class RobotPath {
			public int[][] patrolPath;
		}

		public static class HybridTrap {
			public static float HEALTH = 50f;
			public static float SCORE = 20f;
			public static float ENERGY_DROP = 10f;
			/// <summary>Seconds a bug mine needs to walk one tile.</summary>
			public static float RUN_SPEED = 0.3f;
			public static float EXPLOSION_DELAY = 1f;
			public static float EXPLOSION_POWER = 50f;
			public static float EXPLOSION_RANGE = 2f;
			public static float START_EXPLOSION_RANGE = 1.7f;
		}

		/// <summary>
		/// Line of sight of each robot: length and width in tiles.
		/// </summary>
		public static class RobotLoS {
			public static int[] ROBOT01_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT01_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT01_SPRING_VIEW_TILE_DISTANCE = fill(4);
			public static int[] ROBOT01_SPRING_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT02_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT02_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT03_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT03_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT04_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT04_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT05_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT05_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT06_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT06_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT07_VIEW_TILE_DISTANCE = fill(6);
			public static int[] ROBOT07_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT08_VIEW_TILE_DISTANCE = fill(6);
			public static int[] ROBOT08_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT09_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT09_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT10_VIEW_TILE_DISTANCE = fill(6);
			public static int[] ROBOT10_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT11_VIEW_TILE_DISTANCE = fill(5);
			public static int[] ROBOT11_WIDTH_TILE_DISTANCE = fill(1);
			public static int[] ROBOT12_VIEW_TILE_DISTANCE = fill(4);
			public static int[] ROBOT12_WIDTH_TILE_DISTANCE = fill(1);
		}
	}
}
