/*
 * Holds animation clip names and animation tuning numbers, grouped into nested classes for the
 * player, enemies and NPCs; AnimationInfo and Player are declared partial, so their members can be
 * spread across source files. Enemy and NPC names are const strings, whose values are compiled
 * into each place that uses them. The player's names and every speed value are writable static
 * fields, so they can be changed at runtime and every reader sees the new value. Each enemy type's
 * constants carry a two-digit suffix equal to that type's index in ROBOTS_ANIM_NAMES, which maps
 * role keys to clip names per type. BEING_LIFTED maps robot ids to lifted clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * This class is used fot defining names of animations, so it is vary easy 
 * to change all animation related things from one place. 
 */

/************************PLAYER**********************/

public static partial class AnimationInfo
{
	
	public static partial class Player
	{		
		/// <summary>
		/// Numbering starts at 1: SHOOT_CRYSTAL is 1, SHOOT_FIRE 2, SHOOT_WATER 3 and NONE 4, so no
		/// member is 0; a default or unset field of this type holds 0, which is not NONE, and casts
		/// from int must use these numbers.
		/// </summary>
		public enum ShootAnimationType
		{
			SHOOT_CRYSTAL = 1,
			SHOOT_FIRE,
			SHOOT_WATER,
			NONE
		}
			
		/// <summary>
		/// These player clip names have no initialiser, so each is null until assigned; unlike the
		/// Enemy and NPC names they are writable, so one assignment changes the name for every
		/// reader.
		/// </summary>
		public static String RUN;
		public static String IDLE;
		public static String SHOOT;
		public static String DIES;
		public static String TAKE_MINE_OUT;
		public static String DROP_MINE;
		public static String VICTORY;
		public static String CHANGE_WEAPON;		
		public static String GET_HIT;
		
		/// <summary>
		/// Numbering starts at 0, so THROW_NORTH is 0 and NONE is 4; a default value of this type
		/// is THROW_NORTH, not NONE.
		/// </summary>
		public enum ThrowObjectOffType
		{
			 THROW_NORTH,
			 THROW_WEST,
			 THROW_EAST,
			 THROW_SOUTH,
			 NONE
		}
		
		public static float GET_HIT_SPEED = 1.1f;
		
		/// <summary>
		/// Rotation speeds by situation: 14.5 in general, 10 while idle, 32 while shooting, 25 for
		/// the lightning bolt and 15 while running; Enemy and NPC have separate fields with the
		/// same base name holding 3 and 0.3, so always qualify the class.
		/// </summary>
		public static float ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED = 14.5f;
		public static float ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_IDLE = 10.0f;
		public static float ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_SHOOTING = 32f;
		public static float ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_SHOOTING_LIGHTNING_BOLT = 25f;
		public static float ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_RUNNING = 15f;
		
		/// <summary>
		/// The transparents fade speed of 0.001 is one hundredth of the general 0.10, and the shoot
		/// value 0.13 is a little above the general one.
		/// </summary>
		public static float ANIMATION_FADE_SPEED = 0.10f;
		public static float ANIMATION_FADE_SPEED_FOR_TRANSPARENTS = 0.001f;
		public static float ANIMATION_FADE_SPEED_FOR_SHOOT = 0.13f;
	}
	
	
	/************ENEMY*************/
	
	public static class Enemy
	{
		/// <summary>
		/// Suffix 12 matches the last entry, index 12, in ROBOTS_ANIM_NAMES; this type has two
		/// distinct clips, so idle, stun, both damage roles, death, run and charge all resolve to
		/// the same walk clip.
		/// </summary>
		public const string SHOOT12 = "spawnbot_attack";
		public const string IDLE12 = "spawnbot_walk";
		public const string STUN12 = "spawnbot_walk";
		public const string TAKING_DESTORYED12 = "spawnbot_walk";
		public const string TAKING_DAMAGE12 = "spawnbot_walk";
		public const string TAKING_DAMAGE12_FIREBALL = "spawnbot_walk";
		public const string RUN12 = "spawnbot_walk";
		public const string CHARGE12 = "spawnbot_walk";
		
		/// <summary>
		/// Spawner, index 11: death, damage and fireball damage share one clip, as do run and
		/// charge, and idle and stun.
		/// </summary>
		public const string SHOOT11 = "spawner_spawning";
		public const string IDLE11 = "spawner_stunned";
		public const string TAKING_DESTORYED11 = "spawner_get_hit";
		public const string TAKING_DAMAGE11 = "spawner_get_hit";
		public const string TAKING_DAMAGE11_FIREBALL = "spawner_get_hit";
		public const string RUN11 = "spawner_walk02";
		public const string CHARGE11 = "spawner_walk02";
		public const string STUN11 = "spawner_stunned";
		
		/// <summary>
		/// Driller, index 10: the plain hit uses get_hit_2 and the fireball hit uses get_hit; the
		/// index 10 table entry has no attackMelee key for MELEE10.
		/// </summary>
		public const string SHOOT10 = "driller_underworld_web_throw";
		public const string IDLE10 = "driller_underworld_idle";
		public const string STUN10 = "driller_underworld_stunned";
		public const string TAKING_DESTORYED10 = "driller_underworld_get_hit_2";
		public const string TAKING_DAMAGE10 = "driller_underworld_get_hit_2";
		public const string TAKING_DAMAGE10_FIREBALL = "driller_underworld_get_hit";
		public const string MELEE10 = "driller_underworld_attack";
		public const string RUN10 = "driller_underworld_walk";
		public const string CHARGE10 = "driller_underworld_walk_faster";
		
		public const string SHOOT09 = "smasher_wave_smash";
		/// <summary>
		/// Smasher, index 9: death, damage, fireball damage and stun all map to the same stunned
		/// clip.
		/// </summary>
		public const string MELLE09 = "smasher_earth_shake";
		public const string IDLE09 = "smasher_idle";
		public const string TAKING_DESTORYED09 = "smasher_stunned";
		public const string TAKING_DAMAGE09 = "smasher_stunned";
		public const string TAKING_DAMAGE09_FIREBALL = "smasher_stunned";
		public const string RUN09 = "smasher_walk";
		public const string CHARGE09 = "smasher_walk_faster";
		public const string STUN09 = "smasher_stunned";
		
		/// <summary>
		/// Taskmaster, index 8: SHIELD_CHARGE08 is not in the table entry, which maps charge to the
		/// run clip.
		/// </summary>
		public const string SHOOT08 = "taskmaster_shoot"; 
		public const string IDLE08 = "taskmaster_idle";
		public const string TAKING_DESTORYED08 = "taskmaster_hit1";
		public const string TAKING_DAMAGE08 = "taskmaster_hit1";
		public const string TAKING_DAMAGE08_FIREBALL = "taskmaster_hit2";
		public const string RUN08 = "taskmaster_walk";
		public const string CHARGE08 = "taskmaster_run";
		public const string SHIELD_CHARGE08 = "taskmaster_shield-charge";
		
		
		/// <summary>
		/// Ambusher, index 7: the spaces are part of the clip names and must be kept; the table
		/// maps receiveDmgAlt to TAKING_DESTORYED07, the same text as TAKING_DAMAGE07_FIREBALL, and
		/// has no stun or charge key.
		/// </summary>
		public const string SHOOT07 = "Ambusher_snowed_border_shoot";
		public const string IDLE07 = "Ambusher_snowed_border_idle stand";
		public const string TAKING_DESTORYED07 = "Ambusher_snowed_border_hit2 stand";
		public const string TAKING_DAMAGE07 = "Ambusher_snowed_border_stunned stand";
		public const string TAKING_DAMAGE07_FIREBALL = "Ambusher_snowed_border_hit2 stand";
		public const string RUN07 = "Ambusher_snowed_border_run";
		
		/// <summary>
		/// Bigbot, index 3: the table entry has no charge key, and MELEE03 is not in it.
		/// </summary>
		public const string SHOOT03 = "bigbot_shoot_new";
		public const string IDLE03 = "bigbot_idle";
		public const string STUN03 = "bigbot_stunned";
		public const string TAKING_DESTORYED03 = "bigbot_hit02_new";
		public const string TAKING_DAMAGE03 = "bigbot_hit_stunned_zero";
		public const string TAKING_DAMAGE03_FIREBALL = "bigbot_hit01_new";
		public const string MELEE03 = "bigbot_melee_attack";
		public const string RUN03 = "bigbot_walk";
		
		/// <summary>
		/// Priest, index 2: the attackShoot role is filled by a melee clip, and IDLE02 is the bare
		/// name priest.
		/// </summary>
		public const string SHOOT02 = "priest_melee";
		public const string IDLE02 = "priest";
		public const string STUN02 = "priest_stunned";
		public const string TAKING_DESTORYED02 = "priest_get_hit_beam";
		public const string TAKING_DAMAGE02 = "priest_get_hit_beam";
		public const string TAKING_DAMAGE02_FIREBALL = "priest_get_hit_fireball";
		public const string RUN02 = "priest_walk";
		public const string CHARGE02 = "priest_run";
		
		/// <summary>
		/// Turret, index 1: the only table entry with just two roles, idle and attackShoot, so
		/// lookups for any other role key find nothing.
		/// </summary>
		public const string SHOOT01 = "turret_shoot";
		public const string IDLE01 = "turret_idle";
		
		/// <summary>
		/// Hybrid scout, index 4: there are two attack clips, but the table entry has no
		/// attackShoot key, so neither is reachable through the table.
		/// </summary>
		public const string SHOOT04_01 = "hybrid_scout_MAX_attack 2_new";
		public const string SHOOT04_02 = "hybrid_scout_MAX_attack1_new";
		public const string IDLE04 = "hybrid_scout_MAX_idle";
		public const string STUN04 = "hybrid_scout_stunned";
		public const string TAKING_DESTORYED04 = "hybrid_scout_MAX_hit02_new";
		public const string TAKING_DAMAGE04 = "hybrid_scout_MAX_hit02_new";
		public const string TAKING_DAMAGE04_FIREBALL = "hybrid_scout_MAX_hit01_new";
		public const string RUN04 = "hybrid_scout_walk_final";
		public const string CHARGE04 = "hybrid_scout_run";
				
		/// <summary>
		/// Oil Overseer, index 5: the names contain spaces, SUCKING_OIL is not in the table entry,
		/// and run and charge share the walk clip.
		/// </summary>
		public const string SHOOT05 = "Oil Overseer_melee_new";
		public const string IDLE05 = "Oil Overseer_idle";
		public const string TAKING_DESTORYED05 = "Oil Overseer_being_hit2_new_fixed";
		public const string TAKING_DAMAGE05 = "Oil Overseer_being_hit1_new_fixed";
		public const string SUCKING_OIL = "Oil Overseer_salvaging_oil_new";
		public const string RUN05 = "Oil Overseer_walk_new";
		public const string CHARGE05 = "Oil Overseer_walk_new";		
		
		/// <summary>
		/// Alarming scout, index 6: ALARM06, SHOOT06_01 and SHOOT06_02 hold the same clip, IDLE06
		/// differs in case from the other names, and the table entry has no attackShoot key.
		/// </summary>
		public const string IDLE06 = "Alarming_scout";
		public const string STUN06 = "alarming_scout_hit_stunned";
		public const string RUN06 = "alarming_scout_walk_new";
		public const string CHARGE06 = "alarming_scout_run_new";
		public const string ALARM06 = "alarming_scout_alarm_new";
		public const string TAKING_DESTORYED06 = "alarming_scout_hit_01";
		public const string SHOOT06_01 = "alarming_scout_alarm_new";
		public const string SHOOT06_02 = "alarming_scout_alarm_new";
		public const string TAKING_DAMAGE06 = "alarming_scout_hit_02";
		
		/// <summary>
		/// Generator clips sit outside the per-index table; the armored pair both hold idle, the
		/// same text as ROBOT_IDLE_ANIM_KEY, though that constant is a table key and these are clip
		/// names.
		/// </summary>
		public const string SUCKING_ENERGY_GENERATOR = "GeneratorTesla";
		public const string GET_HIT_GENERATOR = "generator_get_hit";
		
		public const string SUCKING_ENERGY_GENERATOR_ARMORED = "idle";
		public const string GET_HIT_GENERATOR_ARMORED = "idle";
		
		//enemies being lifted         
        public const string ALARMING_SCOUT_LIFTED = "Alarming_scout_Lifted";             
        /// <summary>
        /// These are the values stored in BEING_LIFTED, where several robot ids share one clip;
        /// casing and separators vary, for example Oil_Overseer_lifted uses underscores where the
        /// Oil Overseer clips above use a space, so copy each name exactly.
        /// </summary>
        public const string AMBUSHER_SNOWED_BORDER_LIFTED = "Ambusher_snowed_border_Lifted";             
        public const string PRIEST_SNOW_BORDER_LIFTED = "priest_snow_border_lifted";             
        public const string DRILLER_LIFTED = "driller_Lifted";
        public const string BIGBOT_SNOWED_LIFTED = "bigbot_snowed_Lifted";
        public const string OIL_OVERSEER_LIFTED = "Oil_Overseer_lifted";
        public const string SCOUT_LIFTED = "scout_Lifted";
        public const string TASKMASTER_LIFTED = "taskmaster_Lifted";
        public const string SMASHER_LIFTED = "smasher_Lifted";
        public const string SPAWNER_LIFTED = "spawner_Lifted";
		
        /// <summary>
        /// Role keys for the ROBOTS_ANIM_NAMES dictionaries. Each key may appear once per
        /// dictionary, because a repeated key makes Dictionary.Add throw ArgumentException during
        /// static initialisation and the Enemy class then fails with TypeInitializationException.
        /// Entries leave out roles a type lacks, so read them with TryGetValue rather than the
        /// indexer, which throws KeyNotFoundException.
        /// </summary>
        public const string ROBOT_IDLE_ANIM_KEY = "idle";
        public const string ROBOT_RUN_ANIM_KEY = "run";
        public const string ROBOT_ATTACK_SHOOT_ANIM_KEY = "attackShoot";
        public const string ROBOT_ATTACK_MELEE_ANIM_KEY = "attackMelee";
        public const string ROBOT_STUN_ANIM_KEY = "stun";
        public const string ROBOT_RECEIVE_DMG_ANIM_KEY = "receiveDmg";
        public const string ROBOT_RECEIVE_DMG_ALT_ANIM_KEY = "receiveDmgAlt";
        public const string ROBOT_GETTING_KILLED_ANIM_KEY = "gettingKilled";
        public const string ROBOT_CHARGE_ANIM_KEY = "charge";
        public const string ROBOT_BEING_LIFTED_ANIM_KEY = "beingLifted";
		
		/// <summary>
		/// One rotate speed of 3 and fade speed of 0.3 serve every enemy type, unlike the per-type
		/// clip names.
		/// </summary>
		public static float ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED = 3f;
		public static float ANIMATION_FADE_SPEED = 0.3f;
		
		/// <summary>
		/// Index in this list is the robot type number, so entry 0 is null and entry 1 holds the
		/// turret clips; do not reorder or remove entries, and check for null before
		/// reading index 0.
		/// </summary>
		public static readonly List<Dictionary<string, string>> ROBOTS_ANIM_NAMES =
			new List<Dictionary<string, string>>()
			{
				null,
				new Dictionary<string, string>
				{
					{ROBOT_IDLE_ANIM_KEY, IDLE01},
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT01}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT02},
					{ROBOT_IDLE_ANIM_KEY, IDLE02},
					{ROBOT_STUN_ANIM_KEY, STUN02},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED02},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE02},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE02_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN02},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE02}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT03},					
					{ROBOT_IDLE_ANIM_KEY, IDLE03},
					{ROBOT_STUN_ANIM_KEY, STUN03},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED03},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE03},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE03_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN03}
				},
				new Dictionary<string, string>
				{
					{ROBOT_IDLE_ANIM_KEY, IDLE04},
					{ROBOT_STUN_ANIM_KEY, STUN04},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED04},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE04},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE04_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN04},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE04}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT05},
					{ROBOT_IDLE_ANIM_KEY, IDLE05},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED05},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE05},
					{ROBOT_RUN_ANIM_KEY, RUN05},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE05}
				},
				new Dictionary<string, string>
				{
					{ROBOT_IDLE_ANIM_KEY, IDLE06},
					{ROBOT_STUN_ANIM_KEY, STUN06},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED06},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE06},
					{ROBOT_RUN_ANIM_KEY, RUN06},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE06}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT07},
					{ROBOT_IDLE_ANIM_KEY, IDLE07},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED07},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE07},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DESTORYED07},
					{ROBOT_RUN_ANIM_KEY, RUN07}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT08},
					{ROBOT_IDLE_ANIM_KEY, IDLE08},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED08},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE08},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE08_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN08},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE08}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT09},
					{ROBOT_IDLE_ANIM_KEY, IDLE09},				
					{ROBOT_STUN_ANIM_KEY, STUN09},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED09},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE09},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE09_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN09},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE09}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT10},
					{ROBOT_IDLE_ANIM_KEY, IDLE10},
					{ROBOT_STUN_ANIM_KEY, STUN10},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED10},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE10},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE10_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN10},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE10}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT11},
					{ROBOT_IDLE_ANIM_KEY, IDLE11},
					{ROBOT_STUN_ANIM_KEY, STUN11},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED11},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE11},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE11_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN11},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE11}
				},
				new Dictionary<string, string>
				{
					{ROBOT_ATTACK_SHOOT_ANIM_KEY, SHOOT12},
					{ROBOT_IDLE_ANIM_KEY, IDLE12},
					{ROBOT_STUN_ANIM_KEY, STUN12},
					{ROBOT_GETTING_KILLED_ANIM_KEY, TAKING_DESTORYED12},
					{ROBOT_RECEIVE_DMG_ANIM_KEY, TAKING_DAMAGE12},
					{ROBOT_RECEIVE_DMG_ALT_ANIM_KEY, TAKING_DAMAGE12_FIREBALL},
					{ROBOT_RUN_ANIM_KEY, RUN12},
					{ROBOT_CHARGE_ANIM_KEY, CHARGE12}
				}
			};
    
		//key is robot id, value is fallback animation name
		public static readonly Dictionary<int, string> BEING_LIFTED =
			new Dictionary<int, string>()
			{
				{502, ALARMING_SCOUT_LIFTED},
				{991, ALARMING_SCOUT_LIFTED},
				{930, AMBUSHER_SNOWED_BORDER_LIFTED},
				{85, PRIEST_SNOW_BORDER_LIFTED},
				{639, PRIEST_SNOW_BORDER_LIFTED},
				{640, PRIEST_SNOW_BORDER_LIFTED},
				{681, PRIEST_SNOW_BORDER_LIFTED},
				{945, PRIEST_SNOW_BORDER_LIFTED},
				{1091, PRIEST_SNOW_BORDER_LIFTED},
				{1102, PRIEST_SNOW_BORDER_LIFTED},
				{1103, PRIEST_SNOW_BORDER_LIFTED},
				{1239, PRIEST_SNOW_BORDER_LIFTED},
				{1014, DRILLER_LIFTED},
				{19, BIGBOT_SNOWED_LIFTED},
				{637, BIGBOT_SNOWED_LIFTED},
				{638, BIGBOT_SNOWED_LIFTED},
				{679, BIGBOT_SNOWED_LIFTED},
				{946, BIGBOT_SNOWED_LIFTED},
				{1090, BIGBOT_SNOWED_LIFTED},
				{1104, BIGBOT_SNOWED_LIFTED},
				{1105, BIGBOT_SNOWED_LIFTED},
				{1106, BIGBOT_SNOWED_LIFTED},
				{499, OIL_OVERSEER_LIFTED},
				{280, SCOUT_LIFTED},
				{642, SCOUT_LIFTED},
				{680, SCOUT_LIFTED},
				{992, SCOUT_LIFTED},
				{1108, SCOUT_LIFTED},
				{938, TASKMASTER_LIFTED},
				{1010, SMASHER_LIFTED},
				{1031, SPAWNER_LIFTED}
			};		
	}
	
	/************NPC*************/
	
	public static class NPC
	{				
		
		/// <summary>
		/// IDLE_STAND and RUN hold the same text as the Enemy role keys idle and run, so a search
		/// by string value finds both.
		/// </summary>
		public const String WALK = "walk";
		
		public const String RUN = "run";
		
		public const String IDLE_STAND = "idle";
		
		public const String IDLE_SITTING = "idle_sitting";
		
		/// <summary>
		/// Names stand as written: STNADING_UP holds standing_up and HURRA holds freed, so search
		/// by value when the constant name does not match.
		/// </summary>
		public const String STNADING_UP = "standing_up";
		
		public const String SITTING_DOWN = "sitting_down";
		
		public const String SHOCKED = "shocked";
		
		public const String HURRA = "freed";
		
		public const String MACHINE_01 = "machine1";

		public const String MACHINE_02 = "machine2";
		
		/// <summary>
		/// The NPC rotate speed of 0.3 is below the player's 14.5 and the enemies' 3, while the
		/// fade speed equals the enemies' 0.3.
		/// </summary>
		public static float ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED = 0.3f;
		public static float ANIMATION_FADE_SPEED = 0.3f;
		public static float COUNT_TO_THE_NEXT_IDLE_ANIMATION = 50f;
		
	}
	
	
}
