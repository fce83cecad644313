/*
 * Holds the game's sound identifiers as constants and as static lookup tables. String constants
 * serve as event keys, as folder prefixes ending in a slash, or as standalone names. Integer
 * constants give positions inside particular arrays. Each static readonly dictionary maps an event
 * key to an array of clip names. Those names are usually bare or carry a sub-folder, and they sit
 * beside a folder prefix declared near the same key. Two static helpers turn a weapon mode or a
 * star count into one of the keys. There are no instances and no mutable fields of its own,
 * although the dictionary contents can still be changed through their references. Every table is
 * built once, when the type is first initialised.
 */
using System;
using System.Collections.Generic;

/*
 * \class: SoundNames
 * Constant sound names
 */
public static class SoundNames
{
	/// <summary>
	/// These two tutorial names, and the plain constants down to the shoot names before the
	/// player-sound constants, key none of the dictionaries in this class. Each one is used only as
	/// the literal string it holds. Because they are const, their values are copied into the
	/// calling code when it compiles. Changing a value therefore reaches another assembly only
	/// after that assembly is rebuilt.
	/// </summary>
	public const string SOUND_TUTORIAL_UFO_FLY = "tutorial_ufo_fly";
	public const string SOUND_TUTORIAL_ASSAULT = "tutorial_assault";

	
	/// <summary>
	/// The identifier and its value follow different spellings, as with SOUND_LOOSE holding
	/// "levelLost". Anything that matches on these names sees only the value, so keep the value
	/// when renaming the constant.
	/// </summary>
	public const string SOUND_ATMO = "sound_atmo"; 
	public const string SOUND_LOOSE = "levelLost"; 
	public const string SOUND_WIN = "win";
	public const string SOUND_ENERGY_PICUP = "energyPickUp";
	public const string SOUND_ERROR = "error";
	public const string SOUND_CLICK = "click";
	public const string SOUND_PUTMINE = "putMine";
	public const string SOUND_ENERGY_UP = "energyUp";
	public const string SOUND_DEACTIVATE_GENERATOR = "deactivateGenerator";
	public const string SOUND_DEACTIVATE_ALL_HYBRIDS = "deactivateAllHybrids";
	public const string SOUND_ENERGY_LOW = "energyLow";
	public const string SOUND_TRIGGER_TASK_START = "triggerTaskStart";
	public const string SOUND_RANDOM_AMBIENCE = "soundRandomAmbience";
	
	/// <summary>
	/// These three names are separate from the PLAYER_COMBO entries "bonus-combo",
	/// "bonus-efficiency" and "bonus-highscore" further down. Editing one set leaves the other
	/// unchanged.
	/// </summary>
	public const string SOUND_COMBO = "combo";
	public const string SOUND_EFFICIENCY = "efficiency";
	public const string SOUND_HIGHSCORE = "highscore";
	
	public const string SOUND_FIRE_SHORT = "fireShort";
	
	//HUD Sounds
	public const string SOUND_SWITCH_TO_FIRE = "toFire";
	/// <summary>
	/// These HUD switch names are distinct from the PLAYER_SWITCH_ELEMENT_* keys ("plSwitchToFire"
	/// and the rest), which index the voiced clips in the gendered dictionaries. Wind here has the
	/// value "toWind", while the gendered key uses "Air".
	/// </summary>
	public const string SOUND_SWITCH_TO_WIND = "toWind";
	public const string SOUND_SWITCH_TO_WATER = "toWater";
	public const string SOUND_SWITCH_TO_EARTH = "toEarth";
	
	#region Player Sounds
	/* player sounds */
	public const string SOUND_SHIELD_ACTIVE = "shieldActive";
	/// <summary>
	/// The shield on and off names are kept as a pair of separate strings. The indexed pair under
	/// PLAYER_SHIELD_ACTIVATION_STATE, with up at 0 and down at 1, is a different table.
	/// </summary>
	public const string SOUND_SHIELD_DEACTIVE = "shieldDeActive";
	
	public const string SOUND_ENERGY_DOWN = "energyDown";
	
	public const string SOUND_ENERGY_ALARM = "energyAlarm";
	public const string SOUND_BONUS_TIME_UP = "bonusTimeUp";
	public const string SOUND_REVIVE = "revive";
	
	/// <summary>
	/// The message and text-loop names are plain strings with no dictionary behind them. MSG close
	/// at SOUND_MESSAGE_CLOSE is a third, separate value.
	/// </summary>
	public const string SOUND_MESSGAE = "msg";
	public const string SOUND_TEXT_LOOP = "txtLoop";
	
	/// <summary>
	/// The button names are standalone strings. Nothing in this class links them to a folder
	/// prefix.
	/// </summary>
	public const string SOUND_BUTTON_PLAY = "btnPlay";
	public const string SOUND_BUTTON_ENTER = "btnEnter";
	public const string SOUND_BUTTON_X = "btnX";
	
	public const string SOUND_BUTTON_POPUP_LEFT = "btnPipupLeft";
	public const string SOUND_BUTTON_POPUP_RIGHT = "btnPipupRight";
	
	public const string SOUND_BUTTON_LOCKED = "btnLocked";
	
	public const string SOUND_ENERGY_LOOT_BORN = "energyLootBorn";
	
	public const string SOUND_SCORE_UP = "scoreUp";
	
	public const string SOUND_HIT_BY_PROJECTILE = "hitByProjectile";
	public const string SOUND_HIT_BY_MEELE = "hitByMeele";
	
	public const string SOUND_MESSAGE_CLOSE = "msgClose";
	
	public const string SOUND_HIT_SHIELD = "hitShield";
	
	/// <summary>
	/// These four values share an "o" prefix and, like the SOUND_* names above, key no dictionary
	/// here.
	/// </summary>
	public const string O_COMBO_INCREASE = "oComboIncrease";
	public const string O_COMBO_END_NEGATIVE = "oComboFail";
	public const string O_SHIELD_DOWN = "oShieldDown";
	public const string O_OVERPOWER = "oOverpower";
	
	//new shoot sounds
	public const string SOUND_SHOOT_CRYSTAL = "soundShootCrystal";
	/// <summary>
	/// These shoot names are separate from the PLAYER_SHOOT_* keys below, which index
	/// PLAYER_SHOOT_SOUNDS_DICT. For example, SOUND_SHOOT_FIRE is "soundShootFire", while
	/// PLAYER_SHOOT_FIRE is "pShootFire".
	/// </summary>
	public const string SOUND_SHOOT_FIRE = "soundShootFire";
	public const string SOUND_SHOOT_WATER = "soundShootWater";
	public const string SOUND_EARTH_EFFECT = "soundEarthEffect";
	public const string SOUND_THROW_OBJECT = "soundThrowObject";
	public const string SOUND_HIT_BY_LASER_TRAP = "soundHitByLaserTrap";
	public const string SOUND_HIT_BANG = "soundHitBang";
	public const string SOUND_HIT_STUN = "soundHitStun";
	#endregion
	
	#region Constants
	/* constants */
	public const string PLAYER_PATH_TO_RESOURCES = "Sounds/Player/";
	#endregion
	
	#region Female/Male player sounds constants
	/// <summary>
	/// The female and male folders sit under the same "Sounds/Player/" root as
	/// PLAYER_PATH_TO_RESOURCES. PLAYER_FEMALE_SOUNDS_DICT and PLAYER_MALE_SOUNDS_DICT have the
	/// same 19 keys, so any of those keys resolves in either table. The arrays behind a key differ
	/// in length between the two, so a random index must come from the array actually fetched.
	/// </summary>
	public const string PLAYER_FEMALE_PATH_TO_RESOURCES = "Sounds/Player/Ashley/";
	/// <summary>
	/// The male folder pairs with PLAYER_MALE_SOUNDS_DICT. Entries such as "Change_Element/..." add
	/// a sub-folder beneath it.
	/// </summary>
	public const string PLAYER_MALE_PATH_TO_RESOURCES = "Sounds/Player/Jake/";
	
	/* List of player sounds (Female and Male version) */
	public const string PLAYER_WIN_SOUNDS = "PlayerMaleWin";
	/// <summary>
	/// The kill comments differ in length between genders, with 5 male and 9 female entries. A pick
	/// index valid for one table, such as 7, would fall outside the male array.
	/// </summary>
	public const string PLAYER_KILL_SOUNDS = "PlayerKill";
	public const string PLAYER_GET_HIT_COMMENT = "PlayerGetHitComment";
	public const string PLAYER_POSITIVE = "PlayerPositive";
	#endregion
	
	#region Sounds which are used by both version of player
	//i.e. shooting sounds are the same for male and female, i.e. uses crystal
	/* List of player sounds which are used by Male or Female character */
	
	/* player gameObject sounds */
	public const string PLAYER_HIT_BY_PROJECTILE = "PlayerHitByProjectile";
	/// <summary>
	/// These two keys appear in both gendered dictionaries. Each array ends with entries that begin
	/// with an asterisk and spell out a path under "Sounds/Player/", and those entries are the same
	/// in both genders. The voiced entries before them are bare names.
	/// </summary>
	public const string PLAYER_HIT_BY_MELEE = "PlayerHitByMelee";
	
	/* Hud element switching sounds */
	public const string PLAYER_SWITCH_ELEMENT_FIRE = "plSwitchToFire";
	/// <summary>
	/// These four keys are what parseWeaponTypeToSoundName returns. WeaponModes.WIND maps to the
	/// "Air" key, so a new element mode needs a case there as well as an entry in both gendered
	/// tables.
	/// </summary>
	public const string PLAYER_SWITCH_ELEMENT_WATER = "plSwitchToWater";
	public const string PLAYER_SWITCH_ELEMENT_AIR = "plSwitchToAir";
	public const string PLAYER_SWITCH_ELEMENT_EARTH = "plSwitchToEarth";
	
	/// <summary>
	/// Each of these event keys is present in both gendered dictionaries with a non-empty array.
	/// Adding a key to only one table makes a lookup of it from the other table throw
	/// KeyNotFoundException through the indexer.
	/// </summary>
	public const string PLAYER_COMBO_NEGATIVE = "pComboNegative";
	public const string PLAYER_DRAIN_POSITIVE = "pDrainPositive";
	public const string PLAYER_KILL_HYBRID = "pkillHybrid";
	public const string PLAYER_KILL_IN_COMBO = "pKillInCombo";
	public const string PLAYER_NODE_DRAINED = "pNodeDrained";
	/// <summary>
	/// The three star keys are reached through parseStarsCountToSoundName, which maps 0, 1 and 2 to
	/// one, two and three stars respectively.
	/// </summary>
	public const string PLAYER_ONE_STARS = "pOneStars";
	public const string PLAYER_TWO_STARS = "pTwoStars";
	public const string PLAYER_THREE_STARS = "pThreeStars";
	public const string PLAYER_OVERPOWER = "pOverPower";
	public const string PLAYER_READY_TO_DRAIN = "pReadyToDrain";
	
	/* shoot sound constants */
	/* List of player weapons sounds (these sounds are used by both player types) */
	public const string PLAYER_SHOOT_SOUNDS_PATH = "Sounds/Weapons/";
	/// <summary>
	/// These keys index PLAYER_SHOOT_SOUNDS_DICT, whose entries are bare names sitting next to
	/// PLAYER_SHOOT_SOUNDS_PATH. The original and alternative crystal sets are two separate keys,
	/// with 2 and 4 names.
	/// </summary>
	public const string PLAYER_SHOOT_CRYSTAL_ORIGINAL = "plShootCrystalOrig";
	public const string PLAYER_SHOOT_CRYSTAL_ALTERNATIVE = "plShootCrystalAlt";
	public const string PLAYER_SHOOT_WATER = "pShootWater";
	public const string PLAYER_SHOOT_EARTH = "pShootEarth";
	public const string PLAYER_SHOOT_FIRE = "pShootFire";
	public const string PLAYER_SHOOT_WIND = "pShootWind";
	/// <summary>
	/// This key holds a single name, "earth-crackle-loop", so the only valid index is 0.
	/// </summary>
	public const string PLAYER_SHOOT_EARTH_CRACKLE_LOOP = "pShootEarthCrkLoop";
	
	#region First Person Sounds
	/// <summary>
	/// Despite the region title, PLAYER_THRUST keys PLAYER_SHOOT_SOUNDS_DICT, together with the two
	/// drain keys below.
	/// </summary>
	public const string PLAYER_THRUST = "pThrust";
	/// <summary>
	/// This is position 0 in the PLAYER_SHOOT_WIND array, which resolves to "wind_throw".
	/// Reordering that array changes which clip this constant selects.
	/// </summary>
	public const int PLAYER_SHOOT_WIND_THROW = 0;
	/// <summary>
	/// This is position 1 in the PLAYER_SHOOT_WIND array, which is "wind_lift_loop". That array has
	/// exactly two entries, so no index above 1 is valid.
	/// </summary>
	public const int PLAYER_SHOOT_WIND_LOOP = 1;
	
	/* drain constants */
	public const string PLAYER_DRAIN_LOOP = "pDrainLoop";
	/// <summary>
	/// The repel key holds one name, "drain_repel", separate from the two-entry PLAYER_DRAIN_LOOP
	/// array.
	/// </summary>
	public const string PLAYER_DRAIN_REPEL = "pDrainRepel";
	
	/// <summary>
	/// This is index 0 of PLAYER_DRAIN_LOOP's array, so it selects "drain".
	/// </summary>
	public const int PLAYER_DRAIN_NORMAL_LOOP = 0;
	/// <summary>
	/// This is index 1 of PLAYER_DRAIN_LOOP's array, so it selects "drain_combo". The pair depends
	/// on the array keeping this order.
	/// </summary>
	public const int PLAYER_DRAIN_COMBO_LOOP = 1;
	#endregion
	
	/* player sounds which used by both version of the player i.e. shoot sounds */
	public const string UNISEX_PLAYER_SOUNDS_PATH = "Sounds/Player/";
	/// <summary>
	/// The keys from here down to PLAYER_GETS_STUNNED index UNISEX_PLAYER_SOUNDS_DICT, which is not
	/// split by gender. The string value of GET_ENERGY_NODE is reused as BATTERY_HUM, so the same
	/// key also indexes the battery dictionary.
	/// </summary>
	public const string GET_ENERGY_NODE = "GetEnergyNode";
	/// <summary>
	/// TP_PICKUP and CRYSTAL_PICKUP each hold one entry that begins with an asterisk and spells a
	/// path under "Sounds/EnergySounds/", rather than a bare name.
	/// </summary>
	public const string TP_PICKUP = "tpPickup";
	public const string CRYSTAL_PICKUP = "pCrystalPickup";
	public const string COMBO_START = "comboStart";
	public const string COMBO_INCREASE = "comboIncrease";
	/// <summary>
	/// This key maps to "combo_positive". COMBO_START and COMBO_FAIL both map to the single name
	/// "combo_start".
	/// </summary>
	public const string COMBO_SUCCESSFULL = "comboSucessfull";
	public const string COMBO_FAIL = "comboFail";
	public const string PICKUP_HEALTH = "pickUpHealth";
	public const string PLAYER_HIT_IN_SHIELD = "PlayerHitInShield";
	/// <summary>
	/// The three bonus names sit in one array under a single key. Picking among them is left to the
	/// caller, through an index from 0 to 2.
	/// </summary>
	public const string PLAYER_COMBO = "PlayerCombo";
	/// <summary>
	/// The array behind this key has "shield_player_up" at 0 and "shield_player_down" at 1. No
	/// named index constant exists for it, so the array order is the only record of which is which.
	/// </summary>
	public const string PLAYER_SHIELD_ACTIVATION_STATE = "PlayerShieldActivationState";
	public const string PLAYER_LOW_ENERGY_ALERT = "PlayerLowEnergyAlert";
	public const string PLAYER_GETS_STUNNED = "PlayerGetsStunned";
	
	/// <summary>
	/// This is index 0 of the two-entry PICKUP_HEALTH array, which is "health-pick_up1".
	/// </summary>
	public const int PICKUP_HEALTH_FILL = 0;
	/// <summary>
	/// This is index 1 of the PICKUP_HEALTH array, which is "health-pick_up2".
	/// </summary>
	public const int PICKUP_HEALTH_FULL = 1;
	#endregion
	
	#region Interactive object constants
	/// <summary>
	/// The value is the same as INTERACTIVE_OBJECTS_PATH_TO_RESORUCES,
	/// "Sounds/InteractiveObjects/", so both constants point to one folder.
	/// </summary>
	public const string INTERACTIVE_OBJECTS_BATTERY_SOUNDS_PATH_TO_RESOURCES = "Sounds/InteractiveObjects/";
	/// <summary>
	/// This is a constant expression, so BATTERY_HUM holds "GetEnergyNode", the same string as
	/// GET_ENERGY_NODE. Changing GET_ENERGY_NODE renames the key in both UNISEX_PLAYER_SOUNDS_DICT
	/// and INTERACTIVE_OBJECTS_BATTERY_SOUNDS_DICT.
	/// </summary>
	public const string BATTERY_HUM = GET_ENERGY_NODE;
	
	/// <summary>
	/// The generator-state array has "shield_generator_loop" at 0 and "shield_generator_stops" at
	/// 1. No index constants cover it, unlike the device and door states.
	/// </summary>
	public const string SHIELD_GENERATOR_STATE = "ShieldGeneratorState";
	/// <summary>
	/// The overcharger's connect and beam-loop keys each map to a single name in
	/// INTERACTIVE_OBJECTS_SHIELD_GENERATOR_OVERCHARGER_SOUNDS_DICT.
	/// </summary>
	public const string SHIELD_GENERATOR_OVERCHARGER_CONNECT = "ShieldGeneratorOverchargerConnect";
	public const string SHIELD_GENERATOR_OVERCHARGER_BEAM_LOOP = "ShieldGeneratorOverchargerBeamLoop";
	/// <summary>
	/// The beacon key is the only entry in the beacon dictionary and maps to one name.
	/// </summary>
	public const string SHIELD_GENERATOR_BEACON_ACTIVE = "ShieldGeneratorBeaconActive";
	#endregion
	
	#region Uniform robot sounds
	#region Common robot sound constants
	/// <summary>
	/// These keys are shared by the twelve ROBOT_xx_SOUNDS_DICT tables, but no table carries all of
	/// them. ROBOT_ATTACK appears only in the robot 12 table, and ROBOT_DEATH only in
	/// HYBRID_TRAP_DICT. A lookup through the indexer for a key a table lacks throws
	/// KeyNotFoundException, while TryGetValue returns false.
	/// </summary>
	public const string ROBOT_ATTACK = "Attack";
	public const string ROBOT_MELEE_ATTACK = "MeleeAttack";
	public const string ROBOT_PROJECTILE_ATTACK = "ProjectileAttack";
	public const string ROBOT_GET_HIT = "GetHit";
	/// <summary>
	/// ROBOT_STEP is missing from the robot 01 and robot 12 tables. The robot 09 and robot 11
	/// tables reach into the Bigbot folder for theirs, through asterisk paths.
	/// </summary>
	public const string ROBOT_STEP = "RobotStep";
	public const string ROBOT_DEATH = "RobotDeath";
	/// <summary>
	/// Every one of the twelve robot tables has this key, but robots 05, 11 and 12 map it to an
	/// empty array. The key is found in those tables, yet the array's Length is 0, and reading
	/// index 0 throws IndexOutOfRangeException.
	/// </summary>
	public const string ROBOT_ON_HOSTILE_SPOT = "RobotOnHostileSpot";
	/// <summary>
	/// Only the robot 04, 05, 06, 08, 09 and 10 tables have a lost-line-of-sight entry. Robot 05's
	/// entry holds a single name.
	/// </summary>
	public const string ROBOT_ON_LOOSE_PLAYER_LOS = "RobotOnLosePlayerLOS";
	/// <summary>
	/// The idle key is present for robots 05, 09, 10 and 11, with 6, 2, 2 and 4 names respectively.
	/// </summary>
	public const string ROBOT_IDLE_SOUND = "RobotIdleSound";
	#endregion
	
	#region Robot sounds dict constants
	#region Robot 01 sound constants
	/// <summary>
	/// This is the turret folder. ROBOT_01_ROTATE is used only in ROBOT_01_SOUNDS_DICT. The same
	/// folder is named by the asterisk entry "*Sounds/Turret/destroy-turret" in HYBRID_TRAP_DICT.
	/// </summary>
	public const string ROBOT_01_RESOURCES_PATH_PREFIX = "Sounds/Turret/";
	public const string ROBOT_01_ROTATE = "RobotRotate";
	#endregion
	
	/// <summary>
	/// Each robot number has its own folder prefix, which pairs with the ROBOT_xx_SOUNDS_DICT and
	/// ROBOT_xx_DESTROY_SOUNDS_DICT of the same number.
	/// </summary>
	public const string ROBOT_02_RESOURCES_PATH_PREFIX = "Sounds/Priest/";
	public const string ROBOT_03_RESOURCES_PATH_PREFIX = "Sounds/Bigbot/";
	public const string ROBOT_04_RESOURCES_PATH_PREFIX = "Sounds/Scout/";
	public const string ROBOT_05_RESOURCES_PATH_PREFIX = "Sounds/OilOverseer/";
	/// <summary>
	/// Robots 04 and 06 share the value "Sounds/Scout/". Their step, spotting and lost-sight names,
	/// and their destroy arrays, are identical strings.
	/// </summary>
	public const string ROBOT_06_RESOURCES_PATH_PREFIX = "Sounds/Scout/";
	
	#region Robot 07 sound constants
	/// <summary>
	/// The showup and hide keys are found only in ROBOT_07_SOUNDS_DICT, each with one name.
	/// </summary>
	public const string ROBOT_07_RESOURCES_PATH_PREFIX = "Sounds/Ambusher/";
	public const string ROBOT_07_SHOWUP = "showUp";
	public const string ROBOT_07_HIDE = "hide";
	#endregion
	
	public const string ROBOT_08_RESOURCES_PATH_PREFIX = "Sounds/Shieldmaster/";
	
	#region Robot 09 sound constants
	/// <summary>
	/// These three keys are specific to the robot 09 table. The fists and floor keys hold two names
	/// each, and the stones key holds one.
	/// </summary>
	public const string ROBOT_09_RESOURCES_PATH_PREFIX = "Sounds/Smasher/";
	public const string ROBOT_09_HITS_GROUND_WITH_FISTS = "SmasherFist";
	public const string ROBOT_09_STONES_FALL_FROM_SKY = "SmasherStones";
	public const string ROBOT_09_STONES_HIT_GROUND= "SmasherStonesFloor";
	#endregion
	
	#region Robot 10 sound constants
	public const string ROBOT_10_RESOURCES_PATH_PREFIX = "Sounds/Driller/";
	/// <summary>
	/// This value doubles as a key in ROBOT_10_SOUNDS_DICT, so its trailing slash is part of that
	/// key. Any lookup has to use the constant or the exact string "Loop/".
	/// </summary>
	public const string ROBOT_10_LOOP_SOUNDS = "Loop/";
	/// <summary>
	/// This key appears only in the robot 10 table, with three alternative names.
	/// </summary>
	public const string DRILLER_CAUGHT_PLAYER_IN_WEB = "DrillerCaughtPlayerInWeb";
	#endregion
	
	#region Robot 11 sound constants
	public const string ROBOT_11_RESOURCES_PATH_PREFIX = "Sounds/Swarmer/";
	/// <summary>
	/// The spawn key belongs to ROBOT_11_SOUNDS_DICT, whose names begin with "spawner" and
	/// "swarmer" even though its folder is "Sounds/Swarmer/".
	/// </summary>
	public const string ROBOT_11_SPAWN = "Spawn";
	#endregion
	
	#region Robot 12 (swarm bots) sound constants
	public const string ROBOT_12_RESOURCES_PATH_PREFIX = "Sounds/SwarmBot/";
	/// <summary>
	/// The value "Crawl" keys the single move sound in ROBOT_12_SOUNDS_DICT.
	/// </summary>
	public const string ROBOT_12_MOVE = "Crawl";
	#endregion
	
	#region Hybrid trap constants
	/// <summary>
	/// HYBRID_TRAP_DICT uses the activate, show-up and crawl keys, together with the shared
	/// ROBOT_DEATH key. Its death entry uses an asterisk path into the turret folder rather than a
	/// name under this prefix.
	/// </summary>
	public const string HYBRID_TRAP_RESOURCES_PATH_PREFIX = "Sounds/MineBot/";
	public const string HYBRID_TRAP_ACTIVATE = "MineBotActivate";
	public const string HYBRID_TRAP_ATTACK = "MineBotAttack";
	public const string HYBRID_TRAP_SHOW_UP = "MineBotShowUp";
	public const string HYBRID_TRAP_CRAWL = "MineBotCrawl";
	#endregion
	
	#region Robots common sounds constants
	/// <summary>
	/// Sounds under this folder are keyed by the ROBOT_COMMON_* constants in
	/// ROBOT_COMMON_SOUNDS_DICT, which is separate from the per-robot tables.
	/// </summary>
	public const string ROBOT_COMMON_SOUNDS_PATH_TO_RES = "Sounds/Hybrids/";
	/// <summary>
	/// In ROBOT_COMMON_SOUNDS_DICT this key maps to an empty array. It is present, but it yields no
	/// names.
	/// </summary>
	public const string ROBOT_COMMON_SHOT_SOUND = "RobotCommonShotSound";
	public const string ROBOT_COMMON_ELECTRO_SOUND = "RobotElectroSound";
	public const string ROBOT_COMMON_GET_HIT_SOUND = "RobotCommonGetHitSound";
	public const string ROBOT_COMMON_GET_HIT_IN_SHIELD_SOUND = "RobotCommonGetHitInShieldSound";
	public const string ROBOT_COMMON_STUN_SOUND = "RobotCommonStunSound";
	public const string ROBOT_COMMON_RESPAWN_SOUND = "RobotCommonRespawn";
	
	/// <summary>
	/// The shield down and shield up keys each map to one name in the common table.
	/// </summary>
	public const string ROBOT_COMMON_SHIELD_DOWN_SOUND = "RobotCommonShieldDownSound";
	public const string ROBOT_COMMON_SHIELD_UP_SOUND = "RobotCommonShieldUpSound";
	
	/// <summary>
	/// These two keys hold one name each, "hit_water-air-combo" and "hybrid-shield-overpower".
	/// </summary>
	public const string ROBOT_COMMON_WATER_AIR_COMBO = "rWaterAirCombo";
	public const string ROBOT_COMMON_SHIELD_OVERPOWER = "rShieldOP";
	#endregion
	#endregion
	#endregion
	
	#region NPC sound constants
	/// <summary>
	/// NPC_DICT holds the work and step arrays, with 4 and 2 names. The freed-voice arrays are kept
	/// in the separate gendered NPC dictionaries.
	/// </summary>
	public const string NPC_PATH_TO_RESOURCES = "Sounds/NPCs/";
	
	public const string NPC_FREED = "NPCFreed";
	public const string NPC_WORK = "NPCWork";
	public const string NPC_STEPS = "NPCSteps";
	
	
	#region Male/Female voices constants
	/// <summary>
	/// Each voice key is the only key of its own gendered dictionary, NPC_FEMALE_DICT or
	/// NPC_MALE_DICT. Looking up the female key in the male table throws KeyNotFoundException.
	/// </summary>
	public const string NPC_FREED_FEMALE_VOICE = "hFreedFemaleV";
	public const string NPC_FREED_MALE_VOICE = "hFreedMaleV";
	
	/// <summary>
	/// These two folders sit under NPC_PATH_TO_RESOURCES and pair with the two gendered voice
	/// tables.
	/// </summary>
	public const string NPC_FEMALE_PATH_TO_RESOURCES = "Sounds/NPCs/Humans_Female/";
	public const string NPC_MALE_PATH_TO_RESOURCES = "Sounds/NPCs/Humans_Male/";
	#endregion
	#endregion

	#region Generator Sounds Constants
	/// <summary>
	/// GENERATOR_DICT holds one hit name and two loop names under these keys.
	/// </summary>
	public const string GENERATOR_PATH_TO_RESOURCES = "Sounds/Generators/";
	public const string GENERATOR_HIT = "GeneratorHit";
	public const string GENERATOR_LOOP = "GeneratorLoop";
	#endregion
	
	#region Traps sounds constants
	/// <summary>
	/// Movable and stable traps share this folder. The TRAP_BEAM_LOOP and TRAP_WARN keys map to
	/// identical names in both trap dictionaries.
	/// </summary>
	public const string TRAP_LOGIC_PATH_TO_RESOURCES = "Sounds/Traps/";
	
	#region Movable traps constants
	/// <summary>
	/// All five movable-trap keys are in MOVABLE_TRAP_LOGIC_DICT. Only the beam loop and warn keys
	/// also appear in the stable table.
	/// </summary>
	public const string TRAP_MOVE_LOOP = "MovableTrapMoveLoop";
	public const string TRAP_BEAM_LOOP = "MovableTrapBeamLoop";
	public const string TRAP_START_MOVE = "MovableTrapStartMove";
	public const string TRAP_STOP_MOVE = "MovableTrapStopMove";
	public const string TRAP_WARN = "MovableTrapWarn";
	#endregion
	#endregion
	
	#region Interactive objects sounds constants
	public const string INTERACTIVE_OBJECTS_PATH_TO_RESORUCES = "Sounds/InteractiveObjects/"; //Lifts, generators, which are not capable of destruction (affect on game process)
	/// <summary>
	/// The value "ActivationSwitch" is the only key in LIFT_ACTIVATION_SWITCH_DICT.
	/// </summary>
	public const string LIFT_ACTIVATE = "ActivationSwitch";
	
	#region Devices sounds constants
	/// <summary>
	/// These two values are positions in each device's DEVICE_MOVE_STATE array, and that array is
	/// laid out the same way in the bridge table and both elevator tables.
	/// </summary>
	public const int DEVICE_MOVE_STATE_LOOP = 0;
	public const int DEVICE_MOVE_STATE_STOP = 1;
	
	/// <summary>
	/// Every device table has both of these keys. DEVICE_MOVE_START holds one name, and
	/// DEVICE_MOVE_STATE holds the loop and stop pair.
	/// </summary>
	public const string DEVICE_MOVE_STATE = "DeviceMoveState";
	public const string DEVICE_MOVE_START = "DeviceMoveStart";
	#endregion
	#endregion
	
	#region robot destroy sounds constants
	/// <summary>
	/// Each ROBOT_xx_DESTROY_SOUNDS_DICT, including the robot 03 dummy variant, has exactly this
	/// one key.
	/// </summary>
	public const string ROBOT_DESTROY = "RobotDestroySound";
	
	/// <summary>
	/// Both drain-destroy keys live in ROBOT_DRAIN_DESTROY_SOUNDS_DICT, with two names each.
	/// </summary>
	public const string ROBOT_DESTROY_DRAIN_COMBO = "rDrainDestrCombo";
	public const string ROBOT_DESTROY_DRAIN = "rDrainDestr";
	#endregion
	
	#region Object destroy sound constants
	/// <summary>
	/// Destroy dictionaries mix bare names with asterisk entries that name other folders. Examples
	/// are "*Sounds/ObjectDestory/..." and "*Sounds/DestroySounds/...", each kept as spelled.
	/// </summary>
	public const string DESTROY_SOUNDS_PATH_TO_RESOURCES = "Sounds/DestroySounds/";
	
	/// <summary>
	/// The key that fetches an object-destroy array is whatever its dictionary uses. The wood,
	/// generator, stone and explosive tables are all keyed by DESTROY_EXPLOSIVE. The plastic table
	/// is keyed by DESTROY_PLASTIC, and both metal tables by DESTROY_METAL.
	/// </summary>
	public const string DESTROY_WOOD = "DestroyWood";
	public const string DESTROY_PLASTIC = "DestroyPlastic";
	public const string DESTROY_METAL = "DestroyMetal";
	public const string DESTROY_EXPLOSIVE = "DestroyExplosive";
	#endregion

	#region Environment
	/// <summary>
	/// Each of the three environment tables has these two keys: a pool of one-shot ambient names
	/// and a single loop name.
	/// </summary>
	public const string ENV_AMBIENT_SOUND = "EnvAmbientSound";
	public const string EVN_LOOP_SOUND = "EnvLoopSound";
	/// <summary>
	/// There is one folder per environment. Each pairs with the ENV_*_AMBIENT_SOUNDS_DICT whose
	/// loop name matches it.
	/// </summary>
	public const string EVN_OUTLANDS_AMBIENT_SOUNDS_PATH_TO_RESOURCES = "Sounds/AmbienceSounds/Outlands/";
	public const string EVN_DRIED_OCEAN_AMBIENT_SOUNDS_PATH_TO_RESOURCES = "Sounds/AmbienceSounds/DriedOcean/";
	public const string EVN_SNOWBORDER_AMBIENT_SOUNDS_PATH_TO_RESOURCES = "Sounds/AmbienceSounds/Snowborder/";
	#endregion

	#region Door sounds
	public const string DOOR_SOUNDS_PATH_TO_RESOURCES = "Sounds/Doors/";
	public const string DOOR_LOOP_SOUND = "DoorLoopSound";
	public const string DOOR_ACCESS_STATE = "DoorAccessState";
	/// <summary>
	/// This is index 0 of the DOOR_ACCESS_STATE array, which is "doors-open".
	/// </summary>
	public const int DOOR_OPEN = 0;
	/// <summary>
	/// This is index 1 of the DOOR_ACCESS_STATE array, which is "doors-close".
	/// </summary>
	public const int DOOR_CLOSED = 1;
	#endregion
	
	#region Player Dictionaries
	/// <summary>
	/// The collection initializer calls Add once per entry, so a repeated key would throw
	/// ArgumentException while the type is initialised, surfacing as TypeInitializationException on
	/// first use of SoundNames. String keys compare with the default case-sensitive ordinal
	/// comparer. The field is readonly, but the dictionary and its arrays are not, so every caller
	/// shares any change. Entries are bare names, names under a sub-folder, or asterisk paths.
	/// </summary>
	public static readonly Dictionary<string, string[]> PLAYER_MALE_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{ PLAYER_WIN_SOUNDS, new string[]{"player_male_win_1"
			, "player_male_win_2"
			}},
		{
			PLAYER_KILL_SOUNDS, new string[]{
			"player_male_killcomment1"
			,"player_male_killcomment2"
			,"player_male_killcomment3"
			,"player_male_killcomment4"
			,"player_male_killcomment5"
			}},
		{
			PLAYER_POSITIVE, new string[]{
			"player_male_positive1"
			,"player_male_positive2"
			,"player_male_positive3"
			,"player_male_positive4"
			}},
		{
			PLAYER_HIT_BY_PROJECTILE, new string[]{
			"player_male_hit_shot_1"
			,"player_male_hit_shot_2"
			,"player_male_hit_shot_3"
			,"player_male_hit_shot_4"
			,"player_male_hit_shot_5"
			,"player_male_hit_shot_6"
			,"player_male_hit_shot_7"
			,"player_male_hit_shot_8"
			,"player_male_hit_shot_9"
			,"*Sounds/Player/hit_player_shots1"
			,"*Sounds/Player/hit_player_shots2"
			}},
		{
			PLAYER_HIT_BY_MELEE, new string[]{
			"player_male_hit_punch_1"
			,"player_male_hit_punch_2"
			,"player_male_hit_punch_3"
			,"player_male_hit_punch_4"
			,"player_male_hit_punch_5"
			,"player_male_hit_punch_6"
			,"player_male_hit_punch_7"
			,"player_male_hit_punch_8"
			,"player_male_hit_punch_9"
			,"*Sounds/Player/hit_player_punch1"
			,"*Sounds/Player/hit_player_punch2"
			,"*Sounds/Player/hit_player_punch3"
			}},
		{
			PLAYER_SWITCH_ELEMENT_FIRE, new string[]{
			"Change_Element/jake_Fire_01"
			,"Change_Element/jake_Fire_02"
			,"Change_Element/jake_Fire_03"
			,"Change_Element/jake_Fire_04"
			,"Change_Element/jake_Fire_05"
			}},
		{
			PLAYER_SWITCH_ELEMENT_WATER, new string[]{
			"Change_Element/jake_Water_01"
			,"Change_Element/jake_Water_02"
			,"Change_Element/jake_Water_03"
			,"Change_Element/jake_Water_04"
			,"Change_Element/jake_Water_05"
			}},
		{
			PLAYER_SWITCH_ELEMENT_AIR, new string[]{
			"Change_Element/jake_Air_01"
			,"Change_Element/jake_Air_02"
			,"Change_Element/jake_Air_03"
			,"Change_Element/jake_Air_04"
			,"Change_Element/jake_Air_05"
			}},
		{
			PLAYER_SWITCH_ELEMENT_EARTH, new string[]{
			"Change_Element/jake_Earth_01"
			,"Change_Element/jake_Earth_02"
			,"Change_Element/jake_Earth_03"
			,"Change_Element/jake_Earth_04"
			,"Change_Element/jake_Earth_05"
			}},
		{
			PLAYER_COMBO_NEGATIVE, new string[]{
			"Combo_negative/jake_combo_wasted_01"
			,"Combo_negative/jake_combo_wasted_02"
			,"Combo_negative/jake_combo_wasted_03"
			,"Combo_negative/jake_combo_wasted_04"
			,"Combo_negative/jake_combo_wasted_05"
			}},
		{
			PLAYER_DRAIN_POSITIVE, new string[]{
			"Drain_Positive_Hybrid/jake_didnt_waste_01"
			,"Drain_Positive_Hybrid/jake_didnt_waste_02"
			,"Drain_Positive_Hybrid/jake_didnt_waste_03"
			,"Drain_Positive_Hybrid/jake_didnt_waste_04"
			,"Drain_Positive_Hybrid/jake_didnt_waste_05"
			,"Drain_Positive_Hybrid/jake_down_you_go_01"
			,"Drain_Positive_Hybrid/jake_down_you_go_02"
			,"Drain_Positive_Hybrid/jake_down_you_go_03"
			,"Drain_Positive_Hybrid/jake_down_you_go_04"
			,"Drain_Positive_Hybrid/jake_down_you_go_05"
			,"Drain_Positive_Hybrid/jake_down_you_go_06"
			,"Drain_Positive_Hybrid/jake_down_you_go_07"
			,"Drain_Positive_Hybrid/jake_energy_recharged_01"
			,"Drain_Positive_Hybrid/jake_energy_recharged_02"
			,"Drain_Positive_Hybrid/jake_energy_recharged_03"
			,"Drain_Positive_Hybrid/jake_energy_recharged_04"
			,"Drain_Positive_Hybrid/jake_energy_recharged_05"
			,"Drain_Positive_Hybrid/jake_full_drain_01"
			,"Drain_Positive_Hybrid/jake_full_drain_02"
			,"Drain_Positive_Hybrid/jake_full_drain_03"
			,"Drain_Positive_Hybrid/jake_full_drain_04"
			,"Drain_Positive_Hybrid/jake_full_drain_05"
			,"Drain_Positive_Hybrid/jake_get_some_01"
			,"Drain_Positive_Hybrid/jake_get_some_02"
			,"Drain_Positive_Hybrid/jake_get_some_03"
			,"Drain_Positive_Hybrid/jake_get_some_04"
			,"Drain_Positive_Hybrid/jake_get_some_05"
			,"Drain_Positive_Hybrid/jake_get_some_06"
			,"Drain_Positive_Hybrid/jake_take_that_01"
			,"Drain_Positive_Hybrid/jake_take_that_02"
			,"Drain_Positive_Hybrid/jake_take_that_03"
			,"Drain_Positive_Hybrid/jake_take_that_04"
			,"Drain_Positive_Hybrid/jake_take_that_05"
			,"Drain_Positive_Hybrid/jake_take_that_06"
			}},
		{
			PLAYER_KILL_HYBRID, new string[]{
			"Kill_Hybrid/jake_better_drain_some_01"
			,"Kill_Hybrid/jake_better_drain_some_02"
			,"Kill_Hybrid/jake_better_drain_some_03"
			,"Kill_Hybrid/jake_better_drain_some_04"
			,"Kill_Hybrid/jake_better_drain_some_05"
			,"Kill_Hybrid/jake_nothing_drained_01"
			,"Kill_Hybrid/jake_nothing_drained_02"
			,"Kill_Hybrid/jake_nothing_drained_03"
			,"Kill_Hybrid/jake_nothing_drained_04"
			,"Kill_Hybrid/jake_nothing_drained_05"
			,"Kill_Hybrid/jake_nothing_drained_06"
			}},
		{
			PLAYER_KILL_IN_COMBO, new string[]{
			"Kill_in_Combo/jake_another_one_01"
			,"Kill_in_Combo/jake_another_one_02"
			,"Kill_in_Combo/jake_another_one_03"
			,"Kill_in_Combo/jake_another_one_04"
			,"Kill_in_Combo/jake_another_one_05"
			}},
		{
			PLAYER_NODE_DRAINED, new string[]{
			"Node_Drained/jake_got_it_01"
			,"Node_Drained/jake_got_it_02"
			,"Node_Drained/jake_got_it_03"
			,"Node_Drained/jake_got_it_04"
			,"Node_Drained/jake_got_it_05"
			,"Node_Drained/jake_got_it_06"
			,"Node_Drained/jake_no_for_you_01"
			,"Node_Drained/jake_no_for_you_02"
			,"Node_Drained/jake_no_for_you_03"
			,"Node_Drained/jake_no_for_you_04"
			,"Node_Drained/jake_no_for_you_05"
			,"Node_Drained/jake_recharged_01"
			,"Node_Drained/jake_recharged_02"
			,"Node_Drained/jake_recharged_03"
			,"Node_Drained/jake_recharged_04"
			,"Node_Drained/jake_recharged_05"
			,"Node_Drained/jake_recharged_06"
			}},
		{
			PLAYER_ONE_STARS, new string[]{
			"One_Star/jake_star_for_me_07"
			,"One_Star/jake_star_for_me_06"
			,"One_Star/jake_star_for_me_05"
			,"One_Star/jake_star_for_me_04"
			,"One_Star/jake_star_for_me_03"
			,"One_Star/jake_star_for_me_02"
			,"One_Star/jake_star_for_me_01"
			,"One_Star/jake_shiny_07"
			,"One_Star/jake_shiny_06"
			,"One_Star/jake_shiny_05"
			,"One_Star/jake_shiny_04"
			,"One_Star/jake_shiny_03"
			,"One_Star/jake_shiny_02"
			,"One_Star/jake_shiny_01"
			,"One_Star/jake_go_home_06"
			,"One_Star/jake_go_home_05"
			,"One_Star/jake_go_home_04"
			,"One_Star/jake_go_home_03"
			,"One_Star/jake_go_home_02"
			,"One_Star/jake_go_home_01"
			}},
		{
			PLAYER_TWO_STARS, new string[]{
			"Two_Stars/jake_unstoppable_06"
			,"Two_Stars/jake_unstoppable_05"
			,"Two_Stars/jake_unstoppable_04"
			,"Two_Stars/jake_unstoppable_03"
			,"Two_Stars/jake_unstoppable_02"
			,"Two_Stars/jake_unstoppable_01"
			,"Two_Stars/jake_seeing_stars_06"
			,"Two_Stars/jake_seeing_stars_05"
			,"Two_Stars/jake_seeing_stars_04"
			,"Two_Stars/jake_seeing_stars_03"
			,"Two_Stars/jake_seeing_stars_02"
			,"Two_Stars/jake_seeing_stars_01"
			,"Two_Stars/jake_excellent_06"
			,"Two_Stars/jake_excellent_05"
			,"Two_Stars/jake_excellent_04"
			,"Two_Stars/jake_excellent_03"
			,"Two_Stars/jake_excellent_02"
			,"Two_Stars/jake_excellent_01"
			}},
		{
			PLAYER_THREE_STARS, new string[]{
			"Three_Stars/jake_perfect_04"
			,"Three_Stars/jake_perfect_03"
			,"Three_Stars/jake_perfect_02"
			,"Three_Stars/jake_perfect_01"
			,"Three_Stars/jake_outstanding_05"
			,"Three_Stars/jake_outstanding_04"
			,"Three_Stars/jake_outstanding_03"
			,"Three_Stars/jake_outstanding_02"
			,"Three_Stars/jake_outstanding_01"
			,"Three_Stars/jake_awesome_05"
			,"Three_Stars/jake_awesome_04"
			,"Three_Stars/jake_awesome_03"
			,"Three_Stars/jake_awesome_02"
			,"Three_Stars/jake_awesome_01"
			}},
		{
			PLAYER_OVERPOWER, new string[]{
			"Overpower/jake_watch_it_05"
			,"Overpower/jake_watch_it_04"
			,"Overpower/jake_watch_it_03"
			,"Overpower/jake_watch_it_02"
			,"Overpower/jake_watch_it_01"
			,"Overpower/jake_overpowered_05"
			,"Overpower/jake_overpowered_04"
			,"Overpower/jake_overpowered_03"
			,"Overpower/jake_overpowered_02"
			,"Overpower/jake_overpowered_01"
			,"Overpower/jake_energy_wasted_05"
			,"Overpower/jake_energy_wasted_04"
			,"Overpower/jake_energy_wasted_03"
			,"Overpower/jake_energy_wasted_02"
			,"Overpower/jake_energy_wasted_01"
			,"Overpower/jake_better_drain_05"
			,"Overpower/jake_better_drain_04"
			,"Overpower/jake_better_drain_03"
			,"Overpower/jake_better_drain_02"
			,"Overpower/jake_better_drain_01"
			}},
		{
			PLAYER_READY_TO_DRAIN, new string[]{
			"Ready_to_Drain/jake_now_recharge_06"
			,"Ready_to_Drain/jake_now_recharge_05"
			,"Ready_to_Drain/jake_now_recharge_04"
			,"Ready_to_Drain/jake_now_recharge_03"
			,"Ready_to_Drain/jake_now_recharge_02"
			,"Ready_to_Drain/jake_now_recharge_01"
			,"Ready_to_Drain/jake_lets_drain_05"
			,"Ready_to_Drain/jake_lets_drain_04"
			,"Ready_to_Drain/jake_lets_drain_03"
			,"Ready_to_Drain/jake_lets_drain_02"
			,"Ready_to_Drain/jake_lets_drain_01"
			,"Ready_to_Drain/jake_drain_now_05"
			,"Ready_to_Drain/jake_drain_now_04"
			,"Ready_to_Drain/jake_drain_now_03"
			,"Ready_to_Drain/jake_drain_now_02"
			,"Ready_to_Drain/jake_drain_now_01"
			}}
	};
	
	/// <summary>
	/// This table has the same 19 keys as the male table, but different counts per key. For
	/// example, there are 3 female fire-switch names against 5 male ones, and 7 kill-hybrid names
	/// against 11. Random picks must use this array's own Length.
	/// </summary>
	public static readonly Dictionary<string, string[]> PLAYER_FEMALE_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{ PLAYER_WIN_SOUNDS, new string[]{"player_female_win_1"
			, "player_female_win_2"
			, "player_female_win_3"
			}},
		{
			PLAYER_KILL_SOUNDS, new string[]{
			"player_female_killcomment1"
			,"player_female_killcomment2"
			,"player_female_killcomment3"
			,"player_female_killcomment4"
			,"player_female_killcomment5"
			,"player_female_killcomment6"
			,"player_female_killcomment7"
			,"player_female_killcomment8"
			,"player_female_killcomment9"
			}},
		{
			PLAYER_POSITIVE, new string[]{
			"player_female_positive1"
			,"player_female_positive4"
			,"player_female_positive5"
			,"player_female_positive7"
			}},
		{
			PLAYER_HIT_BY_PROJECTILE, new string[]{
			"player_female_hit_shot_1"
			,"player_female_hit_shot_2"
			,"player_female_hit_shot_3"
			,"player_female_hit_shot_4"
			,"player_female_hit_shot_5"
			,"player_female_hit_shot_6"
			,"player_female_hit_shot_7"
			,"player_female_hit_shot_8"
			,"player_female_hit_shot_9"
			,"*Sounds/Player/hit_player_shots1"
			,"*Sounds/Player/hit_player_shots2"
			}},
		{
			PLAYER_HIT_BY_MELEE, new string[]{
			"player_female_hit_punch_1"
			,"player_female_hit_punch_2"
			,"player_female_hit_punch_3"
			,"player_female_hit_punch_4"
			,"player_female_hit_punch_5"
			,"player_female_hit_punch_6"
			,"player_female_hit_punch_7"
			,"player_female_hit_punch_8"
			,"player_female_hit_punch_9"
			,"*Sounds/Player/hit_player_punch1"
			,"*Sounds/Player/hit_player_punch2"
			,"*Sounds/Player/hit_player_punch3"
			}},
		{
			PLAYER_SWITCH_ELEMENT_FIRE, new string[]{
			"Change_Element/ashley_fire_01"
			,"Change_Element/ashley_fire_02"
			,"Change_Element/ashley_fire_03"
			}},
		{
			PLAYER_SWITCH_ELEMENT_WATER, new string[]{
			"Change_Element/ashley_water_01"
			,"Change_Element/ashley_water_02"
			,"Change_Element/ashley_water_03"
			,"Change_Element/ashley_water_04"
			,"Change_Element/ashley_water_05"
			}},
		{
			PLAYER_SWITCH_ELEMENT_AIR, new string[]{
			"Change_Element/ashley_air_01"
			,"Change_Element/ashley_air_02"
			,"Change_Element/ashley_air_03"
			,"Change_Element/ashley_air_04"
			}},
		{
			PLAYER_SWITCH_ELEMENT_EARTH, new string[]{
			"Change_Element/ashley_earth_01"
			,"Change_Element/ashley_earth_02"
			,"Change_Element/ashley_earth_03"
			,"Change_Element/ashley_earth_04"
			}},
		{
			PLAYER_COMBO_NEGATIVE, new string[]{
			"Combo_negative/ashley_combo_wasted_01"
			,"Combo_negative/ashley_combo_wasted_02"
			,"Combo_negative/ashley_combo_wasted_03"
			,"Combo_negative/ashley_combo_wasted_04"
			,"Combo_negative/ashley_combo_wasted_05"
			}},
		{
			PLAYER_DRAIN_POSITIVE, new string[]{
			"Drain_positive_Hybrid/ashley_didnt_waste_01"
			,"Drain_positive_Hybrid/ashley_didnt_waste_02"
			,"Drain_positive_Hybrid/ashley_didnt_waste_03"
			,"Drain_positive_Hybrid/ashley_didnt_waste_04"
			,"Drain_positive_Hybrid/ashley_didnt_waste_05"
			,"Drain_positive_Hybrid/ashley_down_you_go_01"
			,"Drain_positive_Hybrid/ashley_down_you_go_02"
			,"Drain_positive_Hybrid/ashley_down_you_go_03"
			,"Drain_positive_Hybrid/ashley_down_you_go_04"
			,"Drain_positive_Hybrid/ashley_down_you_go_05"
			,"Drain_positive_Hybrid/ashley_energy_recharged_01"
			,"Drain_positive_Hybrid/ashley_energy_recharged_02"
			,"Drain_positive_Hybrid/ashley_energy_recharged_03"
			,"Drain_positive_Hybrid/ashley_energy_recharged_04"
			,"Drain_positive_Hybrid/ashley_energy_recharged_05"
			,"Drain_positive_Hybrid/ashley_full_drain_01"
			,"Drain_positive_Hybrid/ashley_full_drain_02"
			,"Drain_positive_Hybrid/ashley_full_drain_03"
			,"Drain_positive_Hybrid/ashley_full_drain_04"
			,"Drain_positive_Hybrid/ashley_full_drain_05"
			,"Drain_positive_Hybrid/ashley_get_some_01"
			,"Drain_positive_Hybrid/ashley_get_some_02"
			,"Drain_positive_Hybrid/ashley_get_some_03"
			,"Drain_positive_Hybrid/ashley_get_some_04"
			,"Drain_positive_Hybrid/ashley_get_some_05"
			,"Drain_positive_Hybrid/ashley_take_that_01"
			,"Drain_positive_Hybrid/ashley_take_that_02"
			,"Drain_positive_Hybrid/ashley_take_that_03"
			,"Drain_positive_Hybrid/ashley_take_that_04"
			}},
		{
			PLAYER_KILL_HYBRID, new string[]{
			"Kill_Hybrid/ashley_better_drain_some_02"
			,"Kill_Hybrid/ashley_better_drain_some_03"
			,"Kill_Hybrid/ashley_better_drain_some_04"
			,"Kill_Hybrid/ashley_nothing_drained_01"
			,"Kill_Hybrid/ashley_nothing_drained_02"
			,"Kill_Hybrid/ashley_nothing_drained_03"
			,"Kill_Hybrid/ashley_nothing_drained_04"
			}},
		{
			PLAYER_KILL_IN_COMBO, new string[]{
			"Kill_in_Combo/ashley_another_one_01"
			,"Kill_in_Combo/ashley_another_one_02"
			,"Kill_in_Combo/ashley_another_one_04"
			,"Kill_in_Combo/ashley_another_one_05"
			}},
		{
			PLAYER_NODE_DRAINED, new string[]{
			"Node_drained/ashley_go_home_02"
			,"Node_drained/ashley_go_home_03"
			,"Node_drained/ashley_go_home_04"
			,"Node_drained/ashley_go_home_05"
			,"Node_drained/ashley_got_it_01"
			,"Node_drained/ashley_got_it_02"
			,"Node_drained/ashley_got_it_03"
			,"Node_drained/ashley_got_it_04"
			,"Node_drained/ashley_no_for_you_01"
			,"Node_drained/ashley_no_for_you_02"
			,"Node_drained/ashley_no_for_you_03"
			,"Node_drained/ashley_no_for_you_04"
			,"Node_drained/ashley_no_for_you_05"
			,"Node_drained/ashley_recharged_01"
			,"Node_drained/ashley_recharged_02"
			,"Node_drained/ashley_recharged_03"
			,"Node_drained/ashley_recharged_04"
			,"Node_drained/ashley_recharged_05"
			}},
		{
			PLAYER_ONE_STARS, new string[]{
			"One_Star/ashley_shiny_01"
			,"One_Star/ashley_shiny_02"
			,"One_Star/ashley_shiny_03"
			,"One_Star/ashley_shiny_04"
			,"One_Star/ashley_star_for_me_01"
			,"One_Star/ashley_star_for_me_02"
			,"One_Star/ashley_star_for_me_03"
			,"One_Star/ashley_star_for_me_04"
			}},
		{
			PLAYER_TWO_STARS, new string[]{
			"Two_Stars/ashley_excellent_01"
			,"Two_Stars/ashley_excellent_02"
			,"Two_Stars/ashley_seeing_stars_01"
			,"Two_Stars/ashley_seeing_stars_03"
			,"Two_Stars/ashley_seeing_stars_04"
			,"Two_Stars/ashley_unstoppable_01"
			,"Two_Stars/ashley_unstoppable_02"
			,"Two_Stars/ashley_unstoppable_03"
			,"Two_Stars/ashley_unstoppable_04"
			,"Two_Stars/ashley_unstoppable_05"
			,"Two_Stars/ashley_unstoppable_06"
			,"Two_Stars/ashley_unstoppable_07"
			}},
		{
			PLAYER_THREE_STARS, new string[]{
			"Three_Stars/ashley_awesome_01"
			,"Three_Stars/ashley_awesome_02"
			,"Three_Stars/ashley_awesome_03"
			,"Three_Stars/ashley_outstanding_01"
			,"Three_Stars/ashley_outstanding_02"
			,"Three_Stars/ashley_outstanding_03"
			,"Three_Stars/ashley_outstanding_04"
			,"Three_Stars/ashley_perfect_01"
			,"Three_Stars/ashley_perfect_02"
			,"Three_Stars/ashley_perfect_03"
			,"Three_Stars/ashley_perfect_04"
			}},
		{
			PLAYER_OVERPOWER, new string[]{
			"Overpower/ashley_better_drain_01"
			,"Overpower/ashley_better_drain_03"
			,"Overpower/ashley_better_drain_04"
			,"Overpower/ashley_better_drain_05"
			,"Overpower/ashley_better_drain_06"
			,"Overpower/ashley_energy_wasted_01"
			,"Overpower/ashley_energy_wasted_02"
			,"Overpower/ashley_energy_wasted_03"
			,"Overpower/ashley_energy_wasted_04"
			,"Overpower/ashley_energy_wasted_05"
			,"Overpower/ashley_overpowered_01"
			,"Overpower/ashley_overpowered_02"
			,"Overpower/ashley_overpowered_03"
			,"Overpower/ashley_overpowered_04"
			,"Overpower/ashley_overpowered_05"
			,"Overpower/ashley_watch_it_01"
			,"Overpower/ashley_watch_it_02"
			,"Overpower/ashley_watch_it_03"
			,"Overpower/ashley_watch_it_04"
			,"Overpower/ashley_watch_it_05"
			,"Overpower/ashley_watch_it_06"
			,"Overpower/ashley_watch_it_07"
			,"Overpower/ashley_watch_it_08"
			}},
		{
			PLAYER_READY_TO_DRAIN, new string[]{
			"Ready_to_drain/ashley_drain_now_01"
			,"Ready_to_drain/ashley_drain_now_02"
			,"Ready_to_drain/ashley_drain_now_03"
			,"Ready_to_drain/ashley_drain_now_04"
			,"Ready_to_drain/ashley_drain_now_06"
			,"Ready_to_drain/ashley_drain_now_07"
			,"Ready_to_drain/ashley_lets_drain_01"
			,"Ready_to_drain/ashley_lets_drain_04"
			,"Ready_to_drain/ashley_lets_drain_05"
			,"Ready_to_drain/ashley_now_recharge_01"
			,"Ready_to_drain/ashley_now_recharge_02"
			,"Ready_to_drain/ashley_now_recharge_03"
			,"Ready_to_drain/ashley_now_recharge_04"
			,"Ready_to_drain/ashley_now_recharge_05"
			}}
	};
	#endregion
	
	#region Player weapons constants
	/// <summary>
	/// Both player genders use this table. Some keys hold interchangeable variants, such as four
	/// water shots. Others hold fixed slots that are read through the PLAYER_SHOOT_WIND_* and
	/// PLAYER_DRAIN_*_LOOP index constants, so reordering those arrays changes behaviour.
	/// </summary>
	public static readonly Dictionary<string, string[]> PLAYER_SHOOT_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			PLAYER_SHOOT_CRYSTAL_ORIGINAL, new string[]
			{
				"crystal_shot1"
				, "crystal_shot2"
			} 
		},
		{
			PLAYER_SHOOT_CRYSTAL_ALTERNATIVE, new string[]
			{
				"shot_crystal11"
				,"shot_crystal12"
				,"shot_crystal13"
				,"shot_crystal14"
			}
		},
		{ 
			PLAYER_SHOOT_WATER, new string[]
			{
				"water_shot"
				,"shot_water11"
				,"shot_water12"
				,"shot_water13"
			} 
		},
		{ 
			PLAYER_SHOOT_EARTH, new string[]
			{
				"earth_shot"
				,"shot_earth11"
			} 
		},
		{ 
			PLAYER_SHOOT_FIRE, new string[]
			{
				"shoot-fire-short-random1"
				,"shoot-fire-short-random2"
			} 
		},
		{ 
			PLAYER_SHOOT_WIND, new string[]
			{
				"wind_throw"
				,"wind_lift_loop"
			} 
		},
		{ 
			PLAYER_SHOOT_EARTH_CRACKLE_LOOP, new string[]
			{
				"earth-crackle-loop"
			} 
		},
		{ 
			PLAYER_THRUST, new string[]
			{
				"thrust_movement1"
				,"thrust_movement2"
			}
		},
		{ 
			PLAYER_DRAIN_LOOP, new string[]
			{
				"drain"
				,"drain_combo"
			} 
		},
		{ 
			PLAYER_DRAIN_REPEL, new string[]
			{
				"drain_repel"
			} 
		}
	};
	#endregion
	
	#region Unisex player sounds
	/// <summary>
	/// These arrays are not split by gender. PICKUP_HEALTH and PLAYER_SHIELD_ACTIVATION_STATE hold
	/// ordered pairs, while the rest hold variants or a single name.
	/// </summary>
	public static readonly Dictionary<string, string[]> UNISEX_PLAYER_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			GET_ENERGY_NODE, new string[]{
			"energy_pickup_light"
			,"energy_pickup_mid"
			,"energy_pickup_heavy"
			}},
		{
			TP_PICKUP, new string[]{
			"*Sounds/EnergySounds/tp-pickup"
			} },
		{
			CRYSTAL_PICKUP, new string[]{
			"*Sounds/EnergySounds/crystal-pickup"
			} },
		{
			COMBO_START, new string[]{
			"combo_start"
			}},
		{
			COMBO_INCREASE, new string[]
			{
				"combo-increase"
			}},
		{
			COMBO_SUCCESSFULL, new string[]
			{
				"combo_positive"
			}},
		{
			COMBO_FAIL, new string[]
			{
				"combo_start"
			}},
		{
			PICKUP_HEALTH, new string[]
			{
				"health-pick_up1"
				, "health-pick_up2"
			} 
		},
		{
			PLAYER_HIT_IN_SHIELD, new string[]
			{
				"hit_player_shield1"
				,"hit_player_shield2"
			} 
		},
		{
			PLAYER_COMBO, new string[]
			{ 
				"bonus-combo"
				,"bonus-efficiency"
				,"bonus-highscore"
			} 
		},
		{
			PLAYER_SHIELD_ACTIVATION_STATE, new string[]
			{
				"shield_player_up"
				, "shield_player_down"
			}
		},
		{
			PLAYER_LOW_ENERGY_ALERT, new string[]
			{
				"alert"
			}
		},
		{
			PLAYER_GETS_STUNNED, new string[]
			{
				"hit_player_stun"
			}
		}
	};
	#endregion
	
	#region Interactive objects dictionaries
	/// <summary>
	/// The trailing comma after the only entry is allowed in a C# collection initializer. The key
	/// is the string "GetEnergyNode", through BATTERY_HUM.
	/// </summary>
	public static readonly Dictionary<string, string[]> INTERACTIVE_OBJECTS_BATTERY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{ BATTERY_HUM, new string[]{
			"battery_hum"}
		},
	};
	
	/* Shield generators */
	public static readonly Dictionary<string, string[]> INTERACTIVE_OBJECTS_SHIELD_GENERATOR_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{ SHIELD_GENERATOR_STATE, new string[]{
			"shield_generator_loop",
			"shield_generator_stops"
			}}
	};

	/// <summary>
	/// This table holds two single-name keys: a one-shot connect and a beam loop.
	/// </summary>
	public static readonly Dictionary<string, string[]> INTERACTIVE_OBJECTS_SHIELD_GENERATOR_OVERCHARGER_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{ SHIELD_GENERATOR_OVERCHARGER_CONNECT, new string[]{
			"overcharge_connect"
			}},
		{ SHIELD_GENERATOR_OVERCHARGER_BEAM_LOOP, new string[]{
			"overcharge_beam_loop"
			}}
	};
	
	/// <summary>
	/// This is a one-entry table for the beacon's idle name. It also ends with a permitted trailing
	/// comma.
	/// </summary>
	public static readonly Dictionary<string, string[]> INTERACTIVE_OBJECTS_SHIELD_GENERATOR_BEACON_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{ SHIELD_GENERATOR_BEACON_ACTIVE, new string[]{
			"overcharge_beacon_idle"
			}},
	};
	#endregion
	
	#region Uniform robot sounds dictionaries
	/* Robot 01 - Turret (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_01_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_01_ROTATE, new string[]{
			"turret_turn"
			}},
		{
			ROBOT_GET_HIT, new string[]{
			"tower-hit"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"turretSpottingPlayer_01"
			}
		},
		{
			ROBOT_PROJECTILE_ATTACK, new string[]{
			"shot-turret1"
			,"shot-turret2"
			}
		}
	};

	/* Robot 02 - Collector */
	public static readonly Dictionary<string, string[]> ROBOT_02_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_MELEE_ATTACK, new string[]{
			"collector_attack1"
			,"collector_attack2"
			}},
		{
			ROBOT_STEP, new string[]{
			"collector_step1"
			,"collector_step2"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"collector_being_hit_1"
			,"collector_being_hit_2"
			,"collector_being_hit_3"
			,"collector_being_hit_4"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"Detection/collector_getumyself_01"
			,"Detection/collector_getumyself_02"
			,"Detection/collector_illgetyou_01"
			,"Detection/collector_iseeu_01"
			,"Detection/collector_Iseeu_02"
			,"Detection/collector_Iseeu_03"
			,"Detection/collector_Iseeu_04"
			,"Detection/collector_Iseeu_05"
			,"Detection/collector_Iseeu_06"
			,"Detection/collector_stophim_01"
			,"Detection/collector_stophim_02"
			,"Detection/collector_stophim_03"
			,"Detection/collector_stoprightthere_01"
			,"Detection/collector_stoprightthere_02"
			,"Detection/collector_stoprightthere_03"
			,"Detection/collector_surrender_01"
			,"Detection/collector_surrender_02"
			,"Detection/collector_youremine_01"
			,"Detection/collector_youremine_02"
			}}
	};
	
	/* Robot 03 - Guard */
	public static readonly Dictionary<string, string[]> ROBOT_03_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_MELEE_ATTACK, new string[]{
			"guard_swing"}
		},
		{
			ROBOT_STEP, new string[]{
			"guard_step1"
			,"guard_step2"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"guard_being_hit_1"
			,"guard_being_hit_2"
			,"guard_being_hit_3"
			,"guard_being_hit_4"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"Detection/guard_gethim_01"
			,"Detection/guard_gethim_02"
			,"Detection/guard_gethim_03"
			,"Detection/guard_getumyself_01"
			,"Detection/guard_getumyself_02"
			,"Detection/guard_heyu_01"
			,"Detection/guard_heyu_02"
			,"Detection/guard_stophim_01"
			,"Detection/guard_stoprightthere_01"
			,"Detection/guard_stoprightthere_02"
			,"Detection/guard_stoprightthere_03"
			,"Detection/guard_stoprightthere_04"
			,"Detection/guard_surrender_01"
			,"Detection/guard_surrender_02"
			,"Detection/guard_surrender_03"
			,"Detection/guard_youremine_01"
			}
		},
		{
			ROBOT_PROJECTILE_ATTACK, new string[]{
			"shot-guard1"
			,"*Sounds/Weapons/crystal_shot2"
			}
		}
	};
	
	/* Robot 04 - Scanner Scout (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_04_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_MELEE_ATTACK, new string[]{
			"scout_attack_1",
			"scout_attack_2",
			"scout_attack_3"
			}},
		{
			ROBOT_STEP, new string[]{
			"scoutStep_01",
			"scoutStep_02"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"scoutBeingHitByBeam_01",
			"scoutBeingHitByBeam_02"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"scoutDetectPlayer_01",
			"scoutDetectPlayer_02"
			}
		},
		{
			ROBOT_ON_LOOSE_PLAYER_LOS, new string[]{
			"scoutLostPlayer_01",
			"scoutLostPlayer_02"
			}
		}
	};
	
	/* Robot 05 - OilSeeker (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_05_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_MELEE_ATTACK, new string[]{
			"oilseeker_attack1",
			"oilseeker_attack2"
			}},
		{
			ROBOT_STEP, new string[]{
			"oilseeker_step1",
			"oilseeker_step2"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"oilseeker_being_hit_1",
			"oilseeker_being_hit_2",
			"oilseeker_being_hit_3",
			"oilseeker_being_hit_4"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{ }
		},
		{
			ROBOT_ON_LOOSE_PLAYER_LOS, new string[]{
			"oilseeker_player_lost_1"
			}
		},
		{
			ROBOT_IDLE_SOUND, new string[]{
			"oilseeker_idle_1",
			"oilseeker_idle_2",
			"oilseeker_idle_3",
			"oilseeker_idle_4",
			"oilseeker_idle_5",
			"oilseeker_idle_6"
			}
		}
	};
	
	/* Robot 06 - Scout GUARD (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_06_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_STEP, new string[]{
			"scoutStep_01",
			"scoutStep_02"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"scout-hit"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"scoutDetectPlayer_01",
			"scoutDetectPlayer_02"
			}
		},
		{
			ROBOT_ON_LOOSE_PLAYER_LOS, new string[]{
			"scoutLostPlayer_01",
			"scoutLostPlayer_02"
			}
		}
	};
	
	/* Robot 07 - Ambusher (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_07_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_PROJECTILE_ATTACK, new string[]{
			"ambusher_shot"}
		},
		{
			ROBOT_STEP, new string[]{
			"ambusher_step1",
			"ambusher_step2"
			}
		},
		{
			ROBOT_07_SHOWUP, new string[]{
			"ambush_appear"
			}
		},
		{
			ROBOT_07_HIDE, new string[]{
			"ambusher_cloak"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"ambusher_being_hit_1",
			"ambusher_being_hit_2",
			"ambusher_being_hit_3",
			"ambusher_being_hit_4"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"ambusher_player_spotting_1",
			"ambusher_player_spotting_2",
			"ambusher_player_spotting_3",
			"ambusher_player_spotting_4"
			}
		}
	};
	
	/* Robot 08 - Shield master (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_08_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_STEP, new string[]{
			"shieldmaster_step1",
			"shieldmaster_step2"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"shieldmaster_being_hit_1"
			,"shieldmaster_being_hit_2"
			,"shieldmaster_being_hit_3"
			,"shieldmaster_being_hit_4"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"shieldmaster_spotting_1"
			,"shieldmaster_spotting_2"
			,"shieldmaster_spotting_3"
			,"shieldmaster_spotting_4"
			,"shieldmaster_spotting_5"
			}
		},
		{
			ROBOT_ON_LOOSE_PLAYER_LOS, new string[]{
			"shieldmaster_line_of_sight_1"
			}
		},
		{
			ROBOT_PROJECTILE_ATTACK, new string[]{
			"shieldmaster_attack"
			}
		}
	};
	
	/* Robot 09 - Smasher (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_09_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_09_HITS_GROUND_WITH_FISTS, new string[]{
			"smasher_fist1"
			,"smasher_fist2"
			}},
		{
			ROBOT_09_STONES_FALL_FROM_SKY, new string[]{
			"smasher_stones"
			}},
		{
			ROBOT_09_STONES_HIT_GROUND, new string[]{
			"smasher_stones_floor1"
			,"smasher_stones_floor2"
			}},
		{
			ROBOT_STEP, new string[]{
			"*Sounds/Bigbot/guard_step1",
			"*Sounds/Bigbot/guard_step2"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"smasher_being_hit_1"
			,"smasher_being_hit_2"
			,"smasher_being_hit_3"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"smasher_spotting_1"
			,"smasher_spotting_2"
			,"smasher_spotting_3"
			}
		},
		{
			ROBOT_ON_LOOSE_PLAYER_LOS, new string[]{
			"smasher_line_of_sight_1"
			,"smasher_line_of_sight_2"
			}
		},
		{
			ROBOT_IDLE_SOUND, new string[]{
			"smasher_idle_1"
			,"smasher_idle_2"
			}
		}
	};
	
	/* Robot 10 - Driller (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_10_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_MELEE_ATTACK, new string[]{
			"driller_attack"
			}},
		{
			ROBOT_PROJECTILE_ATTACK, new string[]{
			"driller_shot"
			}
		},
		{
			ROBOT_10_LOOP_SOUNDS, new string[]{
			"driller_loop"
			}},
		{
			ROBOT_STEP, new string[]{
			"driller_step1"
			,"driller_step2"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"driller_being_hit_1"
			,"driller_being_hit_2"
			,"driller_being_hit_3"
			,"driller_being_hit_4"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{
			"driller_spotting_1"
			,"driller_spotting_2"
			,"driller_spotting_3"
			}
		},
		{
			ROBOT_ON_LOOSE_PLAYER_LOS, new string[]{
			"driller_line_of_sight_1"
			,"driller_line_of_sight_2"
			,"driller_line_of_sight_3"
			}
		},
		{
			DRILLER_CAUGHT_PLAYER_IN_WEB, new string[]{
			"driller_player_caught_1"
			,"driller_player_caught_2"
			,"driller_player_caught_3"
			}
		},
		{
			ROBOT_IDLE_SOUND, new string[]{
			"driller_idle_1"
			,"driller_idle_2"
			}
		}
	};
	
	/* Robot 11 - Swarmer (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_11_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_11_SPAWN, new string[]{
			"swarmer_spawn"
			}},
		{
			ROBOT_STEP, new string[]{
			"*Sounds/Bigbot/guard_step1",
			"*Sounds/Bigbot/guard_step2"
			}
		},
		{
			ROBOT_GET_HIT, new string[]{
			"spawner_being_hit_1"
			,"spawner_being_hit_2"
			,"spawner_being_hit_3"
			,"spawner_being_hit_4"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{ }
		},
		{
			ROBOT_IDLE_SOUND, new string[]{
			"spawner_idle_1"
			,"spawner_idle_2"
			,"spawner_idle_3"
			,"spawner_idle_4"
			}
		}
	};
	
	/* Robot 12 - Swarm bots (enemy) */
	public static readonly Dictionary<string, string[]> ROBOT_12_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_ATTACK, new string[]{
			"swarmbots_attack"
			}},
		{
			ROBOT_GET_HIT, new string[]{
			"swarmbots_hit"
			}
		},
		{
			ROBOT_12_MOVE, new string[]{
			"swarmbots_move"
			}
		},
		{
			ROBOT_ON_HOSTILE_SPOT, new string[]{ }
		}
	};
	
	/// <summary>
	/// Three keys map to names under the MineBot folder. ROBOT_DEATH instead holds an asterisk path
	/// into the turret folder.
	/// </summary>
	public static readonly Dictionary<string, string[]> HYBRID_TRAP_DICT = new Dictionary<string, string[]>
	{
		{
			HYBRID_TRAP_ACTIVATE, new string[]{
			"minebot_activate"
			}},
		{
			HYBRID_TRAP_SHOW_UP, new string[]{
			"minebot_showup"
			}
		},
		{
			HYBRID_TRAP_CRAWL, new string[]{
			"minebots_crawl"
			}
		},
		{
			ROBOT_DEATH, new string[]{
			"*Sounds/Turret/destroy-turret"
			}
		}
	};
	#endregion
	
	#region Uniform robot sound dictionaries
	/// <summary>
	/// This table is shared by all robots rather than tied to one number. ROBOT_COMMON_SHOT_SOUND
	/// maps to a zero-length array.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_COMMON_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_COMMON_ELECTRO_SOUND, new string[]{
			"hybrids_electro1"
			, "hybrids_electro2"
			}
		},
		{
			ROBOT_COMMON_GET_HIT_SOUND, new string[]{
			"hybrids_hit1"
			,"hybrids_hit2"
			,"hybrids_hit3"
			,"hybrids_hit4"
			}
		},
		{
			ROBOT_COMMON_GET_HIT_IN_SHIELD_SOUND, new string[]{
			"hybrids_shield_hit1"
			, "hybrids_shield_hit2"
			, "hybrids_shield_hit3"
			}
		},
		{
			ROBOT_COMMON_STUN_SOUND, new string[]{
			"hybrids_stun"
			}},
		{
			ROBOT_COMMON_RESPAWN_SOUND, new string[]{
			"hybrids_awake"
			}},
		{
			ROBOT_COMMON_SHOT_SOUND, new string[]{ }
		},
		{
			ROBOT_COMMON_SHIELD_DOWN_SOUND, new string[]{
			"hybrids_shield_down"
			}},
		{
			ROBOT_COMMON_SHIELD_UP_SOUND, new string[]{
			"hybrids_shield_up"
			}},
		{
			ROBOT_COMMON_WATER_AIR_COMBO, new string[]{
			"hit_water-air-combo"
			}},
		{
			ROBOT_COMMON_SHIELD_OVERPOWER, new string[]{
			"hybrid-shield-overpower"
			}}
	};
	
	/// <summary>
	/// This table holds only the work and step arrays, with four work names and two step names.
	/// </summary>
	public static readonly Dictionary<string, string[]> NPC_DICT = new Dictionary<string, string[]>
	{
		{
			NPC_WORK, new string[]{
			"humans_work1"
			,"humans_work2"
			,"humans_work3"
			,"humans_work4"
			}},
		{
			NPC_STEPS, new string[]{
			"npc_step1"
			,"npc_step2"
			}
		}
	};
	
	/// <summary>
	/// This table has 24 female voice names under one key, listed from the highest group down to
	/// "female01a". A uniform pick uses an index from 0 to 23.
	/// </summary>
	public static readonly Dictionary<string, string[]> NPC_FEMALE_DICT = new Dictionary<string, string[]>
	{
		{
			NPC_FREED_FEMALE_VOICE, new string[]{
			"female5c",
			"female5b",
			"female5a",
			"female4d",
			"female4c",
			"female4b",
			"female4a",
			"female3c",
			"female3b",
			"female3a",
			"female2c",
			"female2b",
			"female2a",
			"female01k",
			"female01j",
			"female01i",
			"female01h",
			"female01g",
			"female01f",
			"female01e",
			"female01d",
			"female01c",
			"female01b",
			"female01a"
			}}
	};
	
	/// <summary>
	/// This table has 50 male voice names under one key, grouped by phrase and listed in descending
	/// number within each group. The free_ group has nine entries, so valid indices run from 0 to
	/// 49.
	/// </summary>
	public static readonly Dictionary<string, string[]> NPC_MALE_DICT = new Dictionary<string, string[]>
	{
		{
			NPC_FREED_MALE_VOICE, new string[]{
			"thanks_07",
			"thanks_06",
			"thanks_05",
			"thanks_04",
			"thanks_03",
			"thanks_02",
			"thanks_01",
			"thank_you_08",
			"thank_you_07",
			"thank_you_06",
			"thank_you_05",
			"thank_you_04",
			"thank_you_03",
			"thank_you_02",
			"thank_you_01",
			"saved_me_12",
			"saved_me_11",
			"saved_me_10",
			"saved_me_09",
			"saved_me_08",
			"saved_me_07",
			"saved_me_06",
			"saved_me_05",
			"saved_me_04",
			"saved_me_03",
			"saved_me_02",
			"saved_me_01",
			"resistance_08",
			"resistance_07",
			"resistance_06",
			"resistance_05",
			"resistance_04",
			"resistance_03",
			"resistance_02",
			"resistance_01",
			"owe_you_06",
			"owe_you_05",
			"owe_you_04",
			"owe_you_03",
			"owe_you_02",
			"owe_you_01",
			"free_10",
			"free_09",
			"free_08",
			"free_07",
			"free_05",
			"free_04",
			"free_03",
			"free_02",
			"free_01"
			}}
	};
	
	/// <summary>
	/// One hit name and two interchangeable loop names make up the generator table.
	/// </summary>
	public static readonly Dictionary<string, string[]> GENERATOR_DICT = new Dictionary<string, string[]>
	{
		{
			GENERATOR_HIT, new string[]{
			"energy_node_hit"
			}},
		{
			GENERATOR_LOOP, new string[]{
			"energy_node_loop1",
			"energy_node_loop2"
			}
		}
	};
	
	/// <summary>
	/// Movable traps get start, stop and move-loop names in addition to the beam loop and warning
	/// shared with stable traps.
	/// </summary>
	public static readonly Dictionary<string, string[]> MOVABLE_TRAP_LOGIC_DICT = new Dictionary<string, string[]>
	{
		{
			TRAP_MOVE_LOOP, new string[]{
			"trap_move_loop"
			}},
		{
			TRAP_BEAM_LOOP, new string[]{
			"trap_beam_loop"
			}},
		{
			TRAP_START_MOVE, new string[]{
			"trap_move_start"
			}},
		{
			TRAP_STOP_MOVE, new string[]{
			"trap_move_stop"
			}},
		{
			TRAP_WARN, new string[]{
			"trap_warn"
			}}
	};
	
	/// <summary>
	/// This table holds only the two keys that stable traps share with movable ones, with identical
	/// names. Looking up a movement key here throws KeyNotFoundException.
	/// </summary>
	public static readonly Dictionary<string, string[]> STABLE_TRAP_LOGIC_DICT = new Dictionary<string, string[]>
	{
		{
			TRAP_BEAM_LOOP, new string[]{
			"trap_beam_loop"
			}},
		{
			TRAP_WARN, new string[]{
			"trap_warn"
			}}
	};
	
	/// <summary>
	/// This is a single-key table for the lift's activation switch.
	/// </summary>
	public static readonly Dictionary<string, string[]> LIFT_ACTIVATION_SWITCH_DICT = new Dictionary<string, string[]>
	{
		{
			LIFT_ACTIVATE, new string[]{
			"activation_switch"
			}}
	};
	#endregion

	#region Device dictionaries
	/// <summary>
	/// The move-start sound is kept apart from the two-slot state array, which the
	/// DEVICE_MOVE_STATE_* constants index.
	/// </summary>
	public static readonly Dictionary<string, string[]> BRIDGE_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			DEVICE_MOVE_START, new string[]{
			"bridge_start"
			}},
		{
			DEVICE_MOVE_STATE, new string[]{
			"bridge_loop", //DEVICE_MOVE_STATE_LOOP = 0
			"bridge_stop"  //DEVICE_MOVE_STATE_STOP = 1
			}}
	};
	
	/// <summary>
	/// This table has the same shape as the bridge table, with the elevator1 names in the same slot
	/// order.
	/// </summary>
	public static readonly Dictionary<string, string[]> ELEVATOR_01_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			DEVICE_MOVE_START, new string[]{
			"elevator1_start"
			}},
		{
			DEVICE_MOVE_STATE, new string[]{
			"elevator1_loop", //DEVICE_MOVE_STATE_LOOP = 0
			"elevator1_stop"  //DEVICE_MOVE_STATE_STOP = 1
			}}
	};
	
	/// <summary>
	/// This table has the same shape again, with the elevator2 names.
	/// </summary>
	public static readonly Dictionary<string, string[]> ELEVATOR_02_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			DEVICE_MOVE_START, new string[]{
			"elevator2_start"
			}},
		{
			DEVICE_MOVE_STATE, new string[]{
			"elevator2_loop", //DEVICE_MOVE_STATE_LOOP = 0
			"elevator2_stop"  //DEVICE_MOVE_STATE_STOP = 1
			}}
	};
	#endregion

	#region Destroy sounds dictionaries
	/// <summary>
	/// Each destroy table in this region holds only the ROBOT_DESTROY key. The turret's table has a
	/// single name.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_01_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"destroy-turret"
			}}
	};
	/// <summary>
	/// The five collector destroy names mix three death clips with two deactivation clips, so any
	/// index from 0 to 4 is valid.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_02_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"collector_death_1"
			, "collector_death_2"
			, "collector_death_3"
			, "priestDeactivation_01"
			, "priestDeactivation_02"
			}}
	};
	public static readonly Dictionary<string, string[]> ROBOT_03_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"guard_death_1"
			, "guard_death_2"
			, "guard_death_3"
			}}
	};
	
	/// <summary>
	/// The dummy guard variant uses a single asterisk path into "Sounds/DestroySounds/" rather than
	/// the guard folder.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_03_DUMMY_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"*Sounds/DestroySounds/destroy-guard"
			}}
	};
	/// <summary>
	/// This table has the same three names as ROBOT_06_DESTROY_SOUNDS_DICT, and both robots share
	/// the Scout folder.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_04_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"destroy-scout",
			"scoutDeactivation_01",
			"scoutDeactivation_02"
			}}
	};
	public static readonly Dictionary<string, string[]> ROBOT_05_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"oilseeker_death_1",
			"oilseeker_death_2",
			"destroy-oilseeker"
			}}
	};
	/// <summary>
	/// This table is identical in content to the robot 04 destroy table.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_06_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"destroy-scout",
			"scoutDeactivation_01",
			"scoutDeactivation_02"
			}}
	};
	public static readonly Dictionary<string, string[]> ROBOT_07_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"ambusher_death_1",
			"ambusher_death_2",
			"ambusher_death_3"
			}}
	};
	public static readonly Dictionary<string, string[]> ROBOT_08_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"shieldmaster_death_1",
			"shieldmaster_death_2",
			"shieldmaster_death_3"
			}}
	};
	public static readonly Dictionary<string, string[]> ROBOT_09_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"smasher_death_1",
			"smasher_death_2",
			"smasher_death_3"
			}}
	};
	public static readonly Dictionary<string, string[]> ROBOT_10_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"driller_death_1",
			"driller_death_2",
			"driller_death_3"}}
	};
	public static readonly Dictionary<string, string[]> ROBOT_11_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"spawner_death_1",
			"spawner_death_2",
			"spawner_death_3"
			}}
	};
	/// <summary>
	/// The only destroy name, "swarmbots_hit", is the same string as robot 12's get-hit sound.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_12_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY, new string[]{
			"swarmbots_hit"
			}}
	};
	/// <summary>
	/// These names are kept apart from the per-robot tables and are selected by whether the drain
	/// was a combo, through two two-name keys.
	/// </summary>
	public static readonly Dictionary<string, string[]> ROBOT_DRAIN_DESTROY_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ROBOT_DESTROY_DRAIN_COMBO, new string[]{
			"destroy_drain-combo1"
			, "destroy_drain-combo2"
			}},
		{
			ROBOT_DESTROY_DRAIN, new string[]{
			"destroy_drain1"
			, "destroy_drain2"
			}}
	};
	/// <summary>
	/// This table is keyed by DESTROY_EXPLOSIVE, not DESTROY_WOOD, so a lookup must use the
	/// explosive key. Its first entry is an asterisk path, and the other three are bare names.
	/// </summary>
	public static readonly Dictionary<string, string[]> DESTROY_WOOD_DICT = new Dictionary<string, string[]>
	{
		{
			DESTROY_EXPLOSIVE, new string[]{
			"*Sounds/ObjectDestory/destroy-wood"
			,"destroy-wood2"
			,"destroy-wood3"
			,"destroy-wood4"
			}}
	};
	/// <summary>
	/// The plastic table is keyed by DESTROY_PLASTIC. It has the same mix of one asterisk path and
	/// three bare names as the wood table.
	/// </summary>
	public static readonly Dictionary<string, string[]> DESTROY_PLASTIC_DICT = new Dictionary<string, string[]>
	{
		{
			DESTROY_PLASTIC, new string[]{
			"*Sounds/ObjectDestory/destroy-plastic"
			,"destroy-plastic2"
			,"destroy-plastic3"
			,"destroy-plastic4"
			}}
	};
	/// <summary>
	/// The heavy-metal table holds one asterisk path whose first folder is "DestoryObjectResources"
	/// rather than a folder under "Sounds/".
	/// </summary>
	public static readonly Dictionary<string, string[]> DESTROY_METAL_DICT = new Dictionary<string, string[]>
	{
		{
			DESTROY_METAL, new string[]{
			"*DestoryObjectResources/metalCrash_02"
			}}
	};
	/// <summary>
	/// This table shares the DESTROY_METAL key with DESTROY_METAL_LIGHT_DICT's sibling and differs
	/// only in its single asterisk path.
	/// </summary>
	public static readonly Dictionary<string, string[]> DESTROY_METAL_LIGHT_DICT = new Dictionary<string, string[]>
	{
		{
			DESTROY_METAL, new string[]{
			"*Sounds/ObjectDestory/destroy-metal-light"
			}}
	};
	/// <summary>
	/// The explosive table holds three interchangeable explosion names under DESTROY_EXPLOSIVE.
	/// </summary>
	public static readonly Dictionary<string, string[]> DESTROY_EXPLOSIVE_DICT = new Dictionary<string, string[]>
	{
		{
			DESTROY_EXPLOSIVE, new string[]{
			"explosion1"
			, "explosion2"
			, "explosion3"
			}}
	};
	/// <summary>
	/// The generator destroy sound is a single asterisk path, keyed by DESTROY_EXPLOSIVE.
	/// </summary>
	public static readonly Dictionary<string, string[]> DESTROY_GENERATOR_DICT = new Dictionary<string, string[]>
	{
		{
			DESTROY_EXPLOSIVE, new string[]{
			"*Sounds/DestroySounds/destroy-generator"
			}}
	};
	/// <summary>
	/// The stone destroy sound is a single asterisk path, also keyed by DESTROY_EXPLOSIVE.
	/// </summary>
	public static readonly Dictionary<string, string[]> DESTROY_STONE_DICT = new Dictionary<string, string[]>
	{
		{
			DESTROY_EXPLOSIVE, new string[]{
			"*Sounds/ObjectDestory/destroy-stone"
			}}
	};
	#endregion

	#region Door sounds
	/// <summary>
	/// DOOR_LOOP_SOUND holds one name. DOOR_ACCESS_STATE holds the open and close pair, which
	/// DOOR_OPEN and DOOR_CLOSED index.
	/// </summary>
	public static readonly Dictionary<string, string[]> DOOR_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			DOOR_LOOP_SOUND, new string[]{
			"doors-active"}},
		{
			DOOR_ACCESS_STATE, new string[]{
			"doors-open"
			, "doors-close"
			}}
	};
	#endregion

	#region Environment Dictionaries
	/// <summary>
	/// The outlands table has 28 ambient one-shots (o1–o6, p1–p14 and r1–r8), so ambient indices
	/// run from 0 to 27. It also has one loop name under EVN_LOOP_SOUND.
	/// </summary>
	public static readonly Dictionary<string, string[]> ENV_OUTLANDS_AMBIENT_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ENV_AMBIENT_SOUND, new string[]
			{
				"atmo-outlands-o1"
				,"atmo-outlands-o2"
				,"atmo-outlands-o3"
				,"atmo-outlands-o4"
				,"atmo-outlands-o5"
				,"atmo-outlands-o6"
				,"atmo-outlands-p1"
				,"atmo-outlands-p2"
				,"atmo-outlands-p3"
				,"atmo-outlands-p4"
				,"atmo-outlands-p5"
				,"atmo-outlands-p6"
				,"atmo-outlands-p7"
				,"atmo-outlands-p8"
				,"atmo-outlands-p9"
				,"atmo-outlands-p10"
				,"atmo-outlands-p11"
				,"atmo-outlands-p12"
				,"atmo-outlands-p13"
				,"atmo-outlands-p14"
				,"atmo-outlands-r1"
				,"atmo-outlands-r2"
				,"atmo-outlands-r3"
				,"atmo-outlands-r4"
				,"atmo-outlands-r5"
				,"atmo-outlands-r6"
				,"atmo-outlands-r7"
				,"atmo-outlands-r8"
			}},
		{
			EVN_LOOP_SOUND, new string[]{
			"atmo-outlands"
			}}
	};
	
	/// <summary>
	/// The dried-ocean table has seven ambient names, indices 0 to 6, plus its own loop.
	/// </summary>
	public static readonly Dictionary<string, string[]> ENV_DRIED_OCEAN_AMBIENT_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ENV_AMBIENT_SOUND, new string[]
			{
				"atmo-driedoceans-p1"
				,"atmo-driedoceans-p2"
				,"atmo-driedoceans-p3"
				,"atmo-driedoceans-p4"
				,"atmo-driedoceans-p5"
				,"atmo-driedoceans-p6"
				,"atmo-driedoceans-p7"
			}},
		{
			EVN_LOOP_SOUND, new string[]{
			"atmo-driedoceans"
			}}
	};
	
	/// <summary>
	/// The snowborder table has three ambient names, indices 0 to 2, plus its loop.
	/// </summary>
	public static readonly Dictionary<string, string[]> ENV_SNOWBORDER_AMBIENT_SOUNDS_DICT = new Dictionary<string, string[]>
	{
		{
			ENV_AMBIENT_SOUND, new string[]
			{
				"atmo_snow_p1"
				,"atmo_snow_p2"
				,"atmo_snow_p3"
			}},
		{
			EVN_LOOP_SOUND, new string[]{
			"atmo_snow"
			}}
	};

	#endregion
	
	#region Utility
	/// <summary>
	/// This maps a weapon mode to the key for the player's element-switch voice line, which both
	/// gendered dictionaries contain. For example, WeaponModes.WATER returns "plSwitchToWater".
	/// </summary>
	public static string parseWeaponTypeToSoundName(WeaponModes pWeaponType) {
		switch (pWeaponType) {
			case WeaponModes.FIRE:
			return PLAYER_SWITCH_ELEMENT_FIRE;
			case WeaponModes.WATER:
			return PLAYER_SWITCH_ELEMENT_WATER;
			case WeaponModes.WIND:
			return PLAYER_SWITCH_ELEMENT_AIR;
			case WeaponModes.EARTH:
			return PLAYER_SWITCH_ELEMENT_EARTH;
			// Any other mode returns "WrongName". No dictionary here has that key, so an indexer
			// lookup with it throws KeyNotFoundException.
			default:
			return "WrongName";
		}
	}
	
	/// <summary>
	/// This turns a zero-based count into a star key, so the key is one above the input. For
	/// example, 1 returns PLAYER_TWO_STARS, "pTwoStars", which resolves in either gendered table.
	/// </summary>
	public static string parseStarsCountToSoundName(int pCount) {
		switch (pCount) {
			case 0:
			return PLAYER_ONE_STARS;
			case 1:
			return PLAYER_TWO_STARS;
			case 2:
			return PLAYER_THREE_STARS;
			// Negative counts, and counts of 3 or more, return "WrongName", which no dictionary
			// holds as a key.
			default:
			return "WrongName";
		}
	}
	#endregion
}
