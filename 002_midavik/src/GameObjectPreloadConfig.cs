/*
 * Registers a fixed list of prefabs with GameObjectFactory. Each registration pairs a PrefabEnum
 * with two counts, two flags and an optional chain of pooler-method decorators built by nesting
 * constructors. Some first counts are multiplied by a 0-or-1 coefficient read from a dictionary of
 * IDs that callers fill through appendEntryAboutExistanceOfGivenID, so those pools can start empty
 * when none of their source IDs were appended. Entries must be appended before preloading, because
 * preloading discards the dictionary at its end. cleanAllPools also discards the dictionary and
 * empties the factory's pools. The ID lists used for lookup can name inclusive ranges by placing
 * -1 between two bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Provides preload for factory.
/// </summary>

public static class GameObjectPreloadConfig
{
	/// <summary>
	/// Maps an appended ID to how many times it was appended, though lookups only test whether a
	/// key is present. It is null before the first append and again after a preload or
	/// cleanAllPools.
	/// </summary>
	private static Dictionary<int, int> _objectsExistanceDict;

	/// <summary>
	/// Drops the recorded IDs as well as the pools, so a later preload needs fresh appends for its
	/// coefficients.
	/// </summary>
	public static void cleanAllPools()
	{
		if (_objectsExistanceDict != null)
			_objectsExistanceDict.Clear();
		_objectsExistanceDict = null;

		GameObjectFactory.cleanAllPools();
	}
	/// <summary>
	/// Preloads game objects using pooler.
	/// </summary>
	public static void preloadGameObjectsWithPooler()
	{
		preloadPrefabsWithPooler();
	}

	private static void preloadPrefabsWithPooler()
	{
		// Every call passes a prefab, two counts, a decorator chain or null, and the same false,
		// true flag pair. Each call builds new decorator instances, so no two pools share one.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.TURRET_BULLET_PREFAB_1_ID, 24, 48, new ProjectilePoolerMethods(), false, true);
		// Decorators nest by constructor: ProjectilePoolerMethods wraps a TrailPoolerMethods built
		// with 1f, 1f, so this pool gets both behaviours from one object.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.FX_BULLET_01, 8, 16, new ProjectilePoolerMethods(new TrailPoolerMethods(1f, 1f)), false, true);
		// Passing null supplies no decorator chain for this prefab.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PROJECTILE_START_01, 8, 16, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PROJECTILE_START_02, 8, 16, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PROJECTILE_START_01_A, 8, 16, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PROJECTILE_START_01_B, 8, 16, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PROJECTILE_START_02_B, 8, 16, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PROJECTILE_EXPLO_01, 16, 24, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.CRYSTAL_FIRE, 6, 12, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.CRYSTAL, 6, 12, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.GLOWING_PLANE, 4, 8, null, false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.FIRE_TRAIL, 4, 8, new FlyThereAndDestroyPoolerMethods(new ParticlesPoolerMethods()), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.FIRE_SPARKS, 4, 8, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.SPHERE_FIRE_EFFECT, 4, 8, null, false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DROP_ITEM_TOURNAMENT_POINT, 6, 12, new DropItemPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ROBOT_LOOT, 4, 8, new DropItemPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DROP_ITEM_TABLETS, 6, 12, new DropItemPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DROP_ITEM_CRYSTAL_POINT, 6, 12, new DropItemPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DESTROY_EXPLOSION_02, 8, 16, new DetonatorPoolerMethods(2f), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.BUGMINE, 4, 8, new DefaultPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.EXPLO_SOUND, 2, 4, new ExploSoundPoolerMethods(), false, true);


		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.BULLET_CRYSTAL_01, 6, 12, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.BULLET_CRYSTAL_02, 6, 12, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.BULLET_CRYSTAL_03, 6, 12, new ProjectilePoolerMethods(new TrailPoolerMethods(1f, 1f)), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.NEW_CRYSTAL_04, 6, 12, new ProjectilePoolerMethods(), false, true);

		// A three-level chain: particles, then projectile, then trail.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.BULLET_WATER, 2, 4, new ParticlesPoolerMethods(new ProjectilePoolerMethods(new TrailPoolerMethods(1f, 1f))), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.BULLET_WATER_2, 2, 4, new ProjectilePoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.BULLET_WIND, 4, 8, new ProjectilePoolerMethods(new ParticlesPoolerMethods()), false, true);

		// The coefficient is 0 or 1, so the first count is 16 or 0 while the second stays 32. For
		// example, if none of the valve or barrel IDs were appended, this call passes 0 and 32.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.OIL, 16 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.OIL), 32, null, false, true);

		// Four-level chain whose innermost ComponentAttacherPoolerMethods receives a one-element
		// Type array holding OilFireControl.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.OIL_FIRE, 16 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.OIL_FIRE), 32, new OilFireControlPoolerMethods(new ParticlesPoolerMethods(new ComponentAttacherPoolerMethods(new Type[] { typeof(OilFireControl) }))), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ACID, 16, 32, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.WEAPON_EARTH_1, 2, 2, new ProjectilePoolerMethods(), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.WEAPON_EARTH_2, 2, 2, new ProjectilePoolerMethods(new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods())), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.WEAPON_EARTH_3, 2, 2, new ProjectilePoolerMethods(), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.WEAPON_EARTH_BLAST, 1, 2, null, false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.FIRE_SMALL, 24, 48, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.GENERATOR_FLASH, 2, 4, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ENERGY_BALL_LOW, 3, 6, new DropItemPoolerMethods(), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ENERGY_BALL_MED, 3, 6, new DropItemPoolerMethods(), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ENERGY_BALL_HIGH, 3, 6, new DropItemPoolerMethods(), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ENERGY_ENERGY_CONTAINER, 2, 6, new DropItemPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ROBOTS_STUN, 3, 6, new StunPoolerMethods(), false, true);

		// The first count is 32 when any trap or movable-trap ID was appended, otherwise 0, and
		// the second is 64.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.TRAP_LOADING, 32 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.TRAP_LOADING), 64, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);

		// CheckPoolerMethods sits inside ParticlesPoolerMethods here, so its scale snapshot is
		// taken per this pool only.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.FOCUS_FOCUS_WATER, 2, 4, new ParticlesPoolerMethods(new CheckPoolerMethods()), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.EARTH_START_CRACK, 2, 4, new ProjectilePoolerMethods(), false, true);

		// The dynamic sound pools each get a sound dictionary, a resource folder path and a flag,
		// with first counts scaled by a coefficient where one is applied.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD, 12 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD), 24, new DynamicSoundPoolerMethods(SoundNames.DESTROY_WOOD_DICT, "Sounds/DestroySounds/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_METAL, 6 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD),12, new DynamicSoundPoolerMethods(SoundNames.DESTROY_METAL_DICT, "Sounds/DestroySounds/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_METAL_LIGHT, 6 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD), 12, new DynamicSoundPoolerMethods(SoundNames.DESTROY_METAL_LIGHT_DICT, "Sounds/DestroySounds/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_PLASTIC, 6 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD), 12, new DynamicSoundPoolerMethods(SoundNames.DESTROY_PLASTIC_DICT, "Sounds/DestroySounds/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_GENERATOR,  2 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_DESTROY_GENERATOR), 12, new DynamicSoundPoolerMethods(SoundNames.DESTROY_GENERATOR_DICT, "Sounds/DestroySounds/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_DUMMY, 1 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_DUMMY), 2, new DynamicSoundPoolerMethods(SoundNames.ROBOT_03_DUMMY_DESTROY_SOUNDS_DICT, "Sounds/DestroySounds/", true), false, true);
		// No coefficient here, so this pool always starts from 12.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_EXPLOSIVE, 12, 24, new DynamicSoundPoolerMethods(SoundNames.DESTROY_EXPLOSIVE_DICT, "Sounds/DestroySounds/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_STONE, 2 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD), 4, new DynamicSoundPoolerMethods(SoundNames.DESTROY_STONE_DICT, "Sounds/DestroySounds/", true), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DESTROY_EXPLO_AND_SMOKE, 16, 32, new ParticlesPoolerMethods(), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DESTROY_SPARKS_EFFECT, 8, 16, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.EARTH_CRACK_PROJECTILE, 14, 40, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ENERGY_DESTROY, 16 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.ENERGY_DESTROY), 32, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ENERGY_STUN_DESTROY, 16 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.ENERGY_STUN_DESTROY), 32, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ROBOT_SLOW, 14, 40, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_01, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_01_DESTROY_SOUNDS_DICT, "Sounds/Turret/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_02, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_02_DESTROY_SOUNDS_DICT, "Sounds/Priest/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_03, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_03_DESTROY_SOUNDS_DICT, "Sounds/Bigbot/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_04, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_04_DESTROY_SOUNDS_DICT, "Sounds/Scout/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_05, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_05_DESTROY_SOUNDS_DICT, "Sounds/OilOverseer/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_06, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_06_DESTROY_SOUNDS_DICT, "Sounds/Scout/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_07, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_07_DESTROY_SOUNDS_DICT, "Sounds/Ambusher/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_08, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_08_DESTROY_SOUNDS_DICT, "Sounds/Shieldmaster/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_09, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_09_DESTROY_SOUNDS_DICT, "Sounds/Smasher/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_10, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_10_DESTROY_SOUNDS_DICT, "Sounds/Driller/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_11, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_11_DESTROY_SOUNDS_DICT, "Sounds/Swarmer/", true), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_12, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_12_DESTROY_SOUNDS_DICT, "Sounds/SwarmBot/", true), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_DESTROY_WITH_DRAIN, 4, 4, new DynamicSoundPoolerMethods(SoundNames.ROBOT_DRAIN_DESTROY_SOUNDS_DICT, "Sounds/Hybrids/", false), false, true);

		// With a coefficient of 1 both counts are 4; with 0 the pool starts empty but keeps the
		// second count of 4.
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_NPC_FEMALE, 4 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_NPC_FEMALE), 4, new DynamicSoundPoolerMethods(SoundNames.NPC_FEMALE_DICT, "Sounds/NPCs/Humans_Female/", false), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.DYNAMIC_SOUND_NPC_MALE, 4 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.DYNAMIC_SOUND_NPC_MALE), 4, new DynamicSoundPoolerMethods(SoundNames.NPC_MALE_DICT, "Sounds/NPCs/Humans_Male/", false), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PLAYER_EFFECT_ON_COLLECT_CRYSTAL, 2, 10, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.PLAYER_EFFECT_ON_COLLECT_REPLICATOR, 2, 10, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.ON_GROUND_DRAIN_EFFECT, 3, 15, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.SMASHER_STONE, 2, 4, new ProjectilePoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.SMASHER_STONES_ON_HIT_GROUND, 2, 4, new ParticlesPoolerMethods(), false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.EMP, 4 * getCoeffOfExistanceForGivenPrefabID(PrefabEnum.EMP), 8, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);

		// Exactly one of the two prefabs is preloaded: KNOT_FLOWERS on devices not detected as
		// low-end, GRASS_PLANE otherwise.
		if (!DeviceDetector.isLowEndDevice())
			GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.KNOT_FLOWERS, 1, 4, new ParticlesPoolerMethods(new ParticlesDeactivatorPoolerMethods()), false, true);
		else
			GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.GRASS_PLANE, 1, 2, null, false, true);

		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.EXPLOSION_BLAST, 2, 4, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.SOUNDS_ENEMY, 1, 2, null, false, true);
		GameObjectFactory.preloadGameObjectWithPooler(PrefabEnum.WIND_MARKS, 3, 6, null, false, true);

		// The prefab is fetched by path and the returned value is not kept.
		PrefabRetriever.GetPrefab("newEffects/DestoryingRobots/hair_texture1654", false);
		// Discarding the dictionary here means a second preload without new appends finds it null,
		// logs an error for each coefficient lookup, and uses 1 for all of them.
		if (_objectsExistanceDict != null)
			_objectsExistanceDict.Clear();
		_objectsExistanceDict = null;
	}

	/// <summary>
	/// Adds one occurrence of pID, creating the dictionary on first use.
	/// </summary>
	public static void appendEntryAboutExistanceOfGivenID(int pID)
	{
		if (_objectsExistanceDict == null)
		{
			_objectsExistanceDict = new Dictionary<int, int>();
		}
		// The increment runs first, so by the time of the second check the key exists and is not
		// added again. A new ID gets a single Add with 1 and a repeated ID only increments, so
		// appending the same ID twice leaves a count of 2.
		if (_objectsExistanceDict.ContainsKey(pID))
		{
			_objectsExistanceDict[pID]++;
		}
		if (!_objectsExistanceDict.ContainsKey(pID))
		{
			_objectsExistanceDict.Add(pID, 1);
		}
	}
	/// <summary>
	/// Returns 1 when any ID tied to the prefab was appended and 0 otherwise. Prefabs without a
	/// case return 1 from default without reading the dictionary.
	/// </summary>
	private static int getCoeffOfExistanceForGivenPrefabID(PrefabEnum pPrefabEnum)
	{
		int[] lIDs;
		switch (pPrefabEnum)
		{
			case PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD:
				// The -1 entries mark inclusive ranges. This list matches 1, any ID from 257
				// through 264, and any ID from 266 through 268.
				lIDs = new int[] { 1, 257, -1, 264, 266, -1,268 };
				break;
			case PrefabEnum.DYNAMIC_SOUND_DESTROY_PLASTIC:
				lIDs = new int[] { 276, -1, 626, -1,629, 631, -1,634 };
				break;
			case PrefabEnum.DYNAMIC_SOUND_DESTROY_METAL_LIGHT:
				lIDs = new int[] { 255, -1, 256 };
				break;
			case PrefabEnum.DYNAMIC_SOUND_DESTROY_STONE:
				lIDs = new int[] { 702, -1, 709, 733,-1,735 };
				break;
			case PrefabEnum.DYNAMIC_SOUND_DESTROY_METAL:
				// An empty list makes the lookup loop run zero times, so this case yields 0
				// whenever the dictionary exists.
				lIDs = new int[] { };
				break;
			case PrefabEnum.TRAP_LOADING:
				// Both PropertiesController lists are joined into one new array, so a hit in
				// either one counts.
				lIDs = concatenateArrays(PropertiesController.IDS_TRAPS, PropertiesController.IDS_MOVABLE_TRAPS);
				break;
			case PrefabEnum.OIL:
				lIDs = concatenateArrays(PropertiesController.IDS_VALVES_ONLY_FOR_LAYERS, PropertiesController.IDS_OIL_BARRELS);
				break;
			case PrefabEnum.OIL_FIRE:
				lIDs = concatenateArrays(PropertiesController.IDS_VALVES_ONLY_FOR_LAYERS, PropertiesController.IDS_OIL_BARRELS);
				break;
			case PrefabEnum.DYNAMIC_SOUND_DESTROY_GENERATOR:
				lIDs = concatenateArrays(PropertiesController.IDS_ENERGY_KNOTS, new int[] { 683 });
				break;
			case PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_DUMMY:
				lIDs = new int[] { 682 };
				break;
			case PrefabEnum.ENERGY_DESTROY:
				lIDs = new int[] { 1061 };
				break;
			case PrefabEnum.ENERGY_STUN_DESTROY:
				lIDs = new int[] { 1061 };
				break;
			case PrefabEnum.DYNAMIC_SOUND_NPC_FEMALE:
				// The PropertiesController array is used as is rather than copied. The lookup only
				// reads it.
				lIDs = PropertiesController.IDS_FEMALE_NPC;
				break;
			case PrefabEnum.DYNAMIC_SOUND_NPC_MALE:
				lIDs = PropertiesController.IDS_MALE_NPC;
				break;
			case PrefabEnum.EMP:
				lIDs = new int[] { 1062 };
				break;
			default:
				return 1;
		}
		// Converts the boolean hit into a coefficient: true becomes 1 and false becomes 0.
		return doTheseIDsExistInObjectExistanceDict(lIDs) ? 1 : 0;
	}

	/// <summary>
	/// Copies pArray1 followed by pArray2 into a new array. For example, lengths 2 and 3 give a
	/// length-5 array in which indexes 2 to 4 take pArray2[0] to pArray2[2].
	/// </summary>
	private static int[] concatenateArrays(int[] pArray1, int[] pArray2)
	{
		int lLength = pArray1.Length + pArray2.Length;
		int[] lArray = new int[lLength];
		for (int i = 0; i < lArray.Length; i++)
		{
			if (i < pArray1.Length)
			{
				lArray[i] = pArray1[i];
			}
			else
			{
				// Subtracting pArray1.Length shifts i back to the start of the second array.
				lArray[i] = pArray2[i - pArray1.Length];
			}
		}
		return lArray;
	}
	/// <summary>
	/// Returns true on the first matching key or range member and false if nothing matches. A null
	/// dictionary logs an error and returns true, which keeps the coefficient at 1.
	/// </summary>
	private static bool doTheseIDsExistInObjectExistanceDict(int[] pIDArray)
	{
		if (_objectsExistanceDict == null)
		{
			Debug.LogError("This dict shouldn't be null!");
			return true;
		}
		int lCount = pIDArray.Length;
		for (int i = 0; i < lCount; i++)
		{
			int lID = pIDArray[i];
			// Each element, a -1 marker included, is looked up as a key before the range check.
			if (_objectsExistanceDict.ContainsKey(lID))
			{
				return true;
			}
			if (lID == -1)
			{
				// Range bounds come from the neighbouring elements, so a -1 has to sit between two
				// real IDs.
				int lStart = pIDArray[i - 1];
				int lEnd = pIDArray[i + 1];
				// Both bounds are inclusive. If lStart exceeds lEnd the loop runs zero times.
				for (int j = lStart; j <= lEnd; j++)
				{
					if (_objectsExistanceDict.ContainsKey(j))
					{
						return true;
					}
				}
			}
		}
		// No element or range matched, so the coefficient will be 0.
		return false;
	}

}
