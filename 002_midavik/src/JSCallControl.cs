/*
 * Connects a gameplay scene to the game's data layer, choosing one of three startup paths: a map
 * preloaded in additionalMaps, a round configured from the map and sector the menu cached, or a
 * reload of the current level after a retry. configuration pushes the chosen map's star
 * thresholds, loot bounds, revive cost, lighting and character look into global state, and only
 * then hands the level data to LevelFileDBControl. stopRound clears pools and calls
 * StoreRoundData, which writes the round record, credits crystals and updates achievement
 * statistics and Google Play leaderboards. Static fields such as isRestart, statistics and mapList
 * carry state between scene loads: restart sets isRestart before reloading the scene, and Awake
 * and Start read it. The remaining classes are plain data shapes for JSON, plus a seed-holding
 * wrapper around Encryption.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx.Json;

/// <summary>
/// State that must outlive one scene load is kept in static fields, while instance fields such as
/// skipConfiguration start fresh with each new component created by a scene reload.
/// </summary>
public class JSCallControl : FMonoBehaviour
{
    public static EventDispatcher eventDispatcher = new EventDispatcher();
	public const string ON_COMPLETE_CONFIGURATION = "onCompleteConfiguration";
    public const string ON_COMPLETE_START_ROUND = "onCompleteStartRound";
    public const string ON_COMPLETE_STOP_ROUND = "onCompleteStopRound";
    public const string START_GAME_FROM_FLASH = "start_Game_from_flash";
    public const string ON_JS_PAUSE_EVENT = "on_js_pause_event";
    public const bool USE_ENCRYPTION = true;

    /// <summary>
    /// When true, Awake does no setup, and Start loads the map in additionalMaps whose _id equals
    /// idMapToLoad instead of waiting for configuration.
    /// </summary>
    public static bool omit_communication = false;
    /// <summary>
    /// Set by restart just before the gameplay scene reloads. In the new scene, Awake reinitialises
    /// statistics instead of creating them, configuration returns early, and Start schedules
    /// ReloadLevel and clears the flag.
    /// </summary>
    public static bool isRestart = false;
    public static Maps additionalMaps;
    public static string idMapToLoad;
    /// <summary>
    /// Read in Start's omit_communication branch as the light settings source for the loaded map.
    /// </summary>
    private static string _decString = string.Empty;
    /// <summary>
    /// Starts at 1. configuration sets it from the chosen map, and Start parses it from the
    /// additional map's text, falling back to 1.
    /// </summary>
    public static int currentReviveCost = 1;
	/// <summary>
	/// Passed to Facade.onMinigameStart as the cost when restart begins a retry.
	/// </summary>
	public static int currentRetryCost = 0;
	private static JSCallControl _instance;
	/// <summary>
	/// Once true, every later configuration call on this component returns at once. Start sets it
	/// on a restart, and so does configuration when it runs during one.
	/// </summary>
	private bool skipConfiguration = false;

	[HideInInspector]
	public bool isEverythingLoaded;

    /// <summary>
    /// Looks up and caches the component on the GameObject named "GameCom". Unity objects compare
    /// equal to null once destroyed, so a reference left from a previous scene triggers a fresh
    /// lookup.
    /// </summary>
    public static JSCallControl getInstance()
    {
        if(_instance == null)
        {
            _instance = Main.FindGameObject("GameCom").GetComponent<JSCallControl>();
        }
        return _instance;
    }
	
    // Use this for initialization
    void Awake()
    {
        // In the omit_communication path nothing is set up here: statistics and mapList are not
        // created and the rating handler is not added.
        if(omit_communication)
        {
            return;
        }

		// On a first load, statistics is created if absent and initialised. On a restart the
		// existing object is kept and reset through reInitOnRestart.
		if(!isRestart)
		{
	        if (statistics == null)
			{
	            statistics = new StatisticStructursForJSON();
			}
		    statistics.onInit();
		} else
		if (statistics != null)
        {
            statistics.reInitOnRestart();
        }

		// mapList is created only once, and configuration appends the chosen map to it on each
		// run.
		if(mapList == null)
		{
			mapList = new List<midavik.Map>();
		}

        // OnDestroy removes this handler, so UniRate does not keep calling a destroyed component.
        UniRate.Instance.ShouldUniRatePromptForRating += ShouldUniRatePromptForRating;
    }

    /// <summary>
    /// Records the prompt request in Facade.ShowUniRate and returns false, which tells UniRate not
    /// to show its own prompt.
    /// </summary>
    bool ShouldUniRatePromptForRating()
    {
        Facade.ShowUniRate = true;
        return false;
    }    

    void OnDestroy()
    {
        UniRate.Instance.ShouldUniRatePromptForRating -= ShouldUniRatePromptForRating;
    }

    void Update()
    {
        // Counts each left-button press into the game statistics. The count is skipped while
        // statistics is null, as in the omit_communication path.
        if (Input.GetMouseButtonDown(0))
        {
            if (statistics != null)
            {
                statistics.gameRelatedStatistics.clicks++;
            }
        }
    }


    public static Settings globalSettingsData;
    public static StatisticStructursForJSON statistics;
    public static List<midavik.Map> mapList;

    /// <summary>
    /// Builds a round from the menu's cached screen data and does not read its configDataParam
    /// argument. Steps run in order: settings and drop values, character and briefing, lighting,
    /// clothes, level-stat globals, and finally the level load and the round_start notification.
    /// </summary>
    public void configuration(string configDataParam)
	{
		// During a restart the first call only sets skipConfiguration, so the previous round's
		// globals stay as they are and Start's ReloadLevel supplies the level.
		if(isRestart || skipConfiguration)
		{
			skipConfiguration = true;
			return;
		}

		FacadeDataWrapper dataWrapper = Facade.InstanceFacade.data;
		IDataProvider dataProvider = dataWrapper.dataProvider;

		globalSettingsData = new Settings();
		// The cache keys must match what was stored: "chosenMap" holds a map id string and
		// "choosenSector" holds a Sector object.
		midavik.Map choosenMap = dataProvider.Maps.getByMapId(dataWrapper.cachedScreenData.data["chosenMap"] as string);
		midavik.Sector choosenSector = dataWrapper.cachedScreenData.data["choosenSector"] as midavik.Sector;

        MainSwitchController.erasePerItemEffect();
		mapList.Add(choosenMap);
		// Written to the settings store before the aggregated dictionary is built on the next
		// line.
		dataProvider.Settings.update("drop.crystal_mutliplier", (float)choosenMap.crystal_drops_multiplier);
		globalSettingsData.settings = dataProvider.Settings.getAggregatedDictionary(new List<string> { "05e56d93-be04-ff03-43f3-2a25e9b27cb8" }, dataWrapper.User._id);
		// Overwrites any aggregated drop.crystals entry, so the map's own crystal_drops value
		// wins.
		globalSettingsData.settings["drop.crystals"] = choosenMap.crystal_drops.ToString();

        // A user whose gender equals the male name gets character 0; any other value, including an
        // unset one, gets 1.
        MainSwitchController.getInstance().setCharacter(dataWrapper.User.gender == midavik.Users.GENDER.male.ToString() ? 0 : 1, true);
		Briefing.setLevelDesc(choosenSector.name, choosenMap.name);

		// Builds JSON text of the form {"light":{"<preset>":<config value>}}. The config value is
		// inserted raw, so it must itself be valid JSON or the parse on the next line gets
		// malformed input.
		string lightAndFogData = "{\"light\":{ \""+choosenMap.light_preset+"\":"+dataProvider.Configs.getByKey(choosenMap.light_preset).value+"}}";
		LightSettingsParser.lightSettings = LightSettingsJSON.parseFromString(lightAndFogData, choosenMap.light_preset);

		MainSwitchController.getInstance().setClothes(SQLite.Instance.Items.getForUser(dataWrapper.User._id, true));

		GameGlobalVariables.CONSOLE_ENABLED = false;
		// Index 0, 1 and 2 hold the one, two and three star score thresholds. StoreRoundData reads
		// them back to count stars.
		GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD[0] = choosenMap.threshold_1star;
		GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD[1] = choosenMap.threshold_2star;
		GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD[2] = choosenMap.threshold_3star;
		GameGlobalVariables.LevelStats.MIN_LOOT_TO_FIND = choosenMap.loot_min;
		GameGlobalVariables.LevelStats.MAX_LOOT_TO_FIND = choosenMap.loot_max;
		GameGlobalVariables.LevelStats.LOOT_STILL_NOT_EXPLORED = GameGlobalVariables.LevelStats.LOOT_TO_FIND;
		currentReviveCost = choosenMap.revive_cost;

		LevelFileDBControl lLevelFileDBControl = LevelFileDBControl.getInstance();
        // The level data is handed over only after every global above has been set from the chosen
        // map.
        lLevelFileDBControl.loadLevelByData(choosenMap.data, choosenMap.name);
		if(Facade.onMinigameStart != null)
		{
			// Reports the start of a normal round with a cost of 0, unlike restart, which passes
			// currentRetryCost.
			Facade.onMinigameStart("round_start", 0);
		}
	}

	/// <summary>
	/// Handles three cases: omit_communication loads a map directly, a restart schedules a level
	/// reload, and otherwise nothing happens here and configuration is expected to load the level.
	/// </summary>
	void Start()
	{
		if(omit_communication)
		{
		    string _dataDec = string.Empty;
			string _nameDec = string.Empty;

		    bool found = false;
		    int index = 0;
		    AdditionalMaps additionalMapsCurrent = null;
		    // Linear search by _id; the first match wins.
		    for (int i = 0; i < additionalMaps.maps.Length; i++)
		    {
				if (additionalMaps.maps[i]._id == idMapToLoad)
			    {
			        _dataDec = additionalMaps.maps[i].data;
					additionalMapsCurrent = additionalMaps.maps[i];
											
					int crst = 0;
					// The revive cost arrives as text. For example, "3" gives 3, while "" or "abc"
					// fails TryParse and falls back to 1.
					if(!int.TryParse(additionalMaps.maps[i].revive_cost, out crst))
					{
						crst = 1;
					}
					currentReviveCost = crst;
					
					_nameDec = additionalMaps.maps[i].name;
			        found = true;
			        break;
			    }
		        index++;
		    }

		    // With no match, every known id is logged one per line and isRestart is cleared. No
		    // level is loaded in this case.
		    if (!found)
		    {
		        string additionalMapsDebug = string.Empty;
		        for (int i = 0; i < additionalMaps.maps.Length; i++)
		        {
		            additionalMapsDebug += additionalMaps.maps[i]._id + ",\n";
		        }
		        additionalMapsDebug += "\nCHECK map id in trigger";
		        Debug.LogError(additionalMapsDebug);
		        isRestart = false;
		        return;
		    }

		    LevelFileDBControl lLevelFileDBControl = LevelFileDBControl.getInstance();
			// A map matched the id, so additionalMapsCurrent is set at this point.
			LightSettingsParser.lightSettings = LightSettingsJSON.parseFromString(_decString, additionalMapsCurrent.light_preset);
		    lLevelFileDBControl.loadLevelByData(_dataDec, _nameDec);

			// Cleared so that a later scene load is treated as fresh.
			isRestart = false;
			return;
		}
		if(isRestart)
		{
			// The reload is delayed 0.2 seconds. skipConfiguration makes a configuration call
			// arriving in the meantime do nothing. isRestart can be cleared now because Awake has
			// already read it.
			Invoke("ReloadLevel", 0.2f);
			skipConfiguration = true;
			isRestart = false;
		}
	}

	/// <summary>
	/// Reloads the level LevelFileDBControl last loaded, keeping the globals that configuration set
	/// before the restart.
	/// </summary>
	private void ReloadLevel()
	{
        LevelFileDBControl lLevelFileDBControl = LevelFileDBControl.getInstance();
        lLevelFileDBControl.reLoadCurrentLevel();
	}

    /// <summary>
    /// Call to his function to stop player in level
    /// </summary>
    public void stopRound(bool stopWithAborted = false, Action callback = null, float time = 0, bool pPlayerIsDeath = false, bool pDisableFullScreen = false)
    {
		// Sound and object pools are cleared before the round is stored. The callback runs only
		// after StoreRoundData, so it sees the persisted results.
		SoundsPreloadControl.Clean();
		GameObjectPreloadConfig.cleanAllPools();

		AppReporter.Checkpoint("Map finish");
        StoreRoundData(stopWithAborted);

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// An aborted round writes nothing. A zero-star round stores only a round row. A round with
    /// stars also credits crystals, updates achievement statistics and submits leaderboards.
    /// </summary>
    public void StoreRoundData(bool stopWithAborted)
    {
        if (stopWithAborted)
        {
            return;
        }

        FacadeDataWrapper wrapper = Facade.InstanceFacade.data;
        int starsCount = 0;

		// Checks thresholds from the highest down and takes the first one the points reach. With
		// thresholds 100, 200 and 300, 250 points fails at i=2 and passes at i=1, giving 2 stars;
		// 50 points passes none and stays at 0.
		for (int i = 2; i > -1; i--) {
			if(GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD[i] <= (int)statistics.levelRelatedStatistics.points)
			{
				starsCount = i+1;
				break;
			}
		}

        string user_Id = wrapper.User._id;
		DataRow user = wrapper.dataProvider.Users.getUserAttributes(user_Id);
        string map_id = wrapper.cachedScreenData.data["chosenMap"] as string;
        string sector_id = (wrapper.cachedScreenData.data["choosenSector"] as midavik.Sector)._id;
        int _revives = statistics.roundStatistics.revives;
        int _roundtime =(int)GameGlobalVariables.TIME_FROM_BEGIN_TO_THE_END_OF_GAME;
        int _points = (int)statistics.levelRelatedStatistics.points;
		
		// The sum of every enemy's overcharged count is recorded as the rehumanized figure for the
		// round.
		int ovrCnt = 0;
		foreach(StatisticStructursForJSON.EnemyJSON enemy in statistics.enemiesStatistic)
		{
			ovrCnt += enemy.overcharged;
		}
		
        int _combo_score = Mathf.FloorToInt(GameGlobalVariables.LevelStats.HIGHEST_DRAIN_COMBO_SCORE);
        int _combo_multiplier = GameGlobalVariables.LevelStats.HIGHEST_DRAIN_COMBO_MULTIPLIER;
        int _rescued = statistics.levelRelatedStatistics.rescued;
        int _rehumanized = ovrCnt;
		int _loot_found = GameGlobalVariables.LevelStats.LOOT_FOUND;
		int _loot_collected = statistics.dropStastistics.crystals;

        // A zero-star round is stored with loot found and loot collected as 0, credits no
        // crystals, and returns before any achievement or leaderboard update.
        if (starsCount == 0)
        {
            wrapper.dataProvider.Rounds.insert(user_Id, map_id, sector_id, _revives, _roundtime, _points, starsCount, _combo_score, _combo_multiplier, _rescued, _rehumanized, 0, 0);
            return;
        }

        // Crystals are credited to the user only when some were collected, and before the round
        // row is inserted.
        if (statistics.dropStastistics.crystals != 0)
        {
            wrapper.dataProvider.Users.alterCrystals(user_Id, statistics.dropStastistics.crystals);
        }
        wrapper.dataProvider.Rounds.insert(user_Id, map_id, sector_id, _revives, _roundtime, _points, starsCount, _combo_score, _combo_multiplier, _rescued, _rehumanized, _loot_found, _loot_collected);
		
        int totalNumberOfEnemies = GameGlobalVariables.LevelStats.MAX_ROBOT_NUMBER;
        // All robots count as destroyed only when the overcharged total equals MAX_ROBOT_NUMBER
        // exactly.
        bool allRobotDestroyed = totalNumberOfEnemies == _rehumanized;


		int playerMaxHp = (int)user[midavik.Items.ATTRIBUTES.health.ToString()];
		int playerShield = (int)user[midavik.Items.ATTRIBUTES.shield.ToString()];
		bool playerHasBeenDamaged = statistics.playerHasBeenDamaged;

		// Device statistics are read by fixed position, so devicesStatistic must hold at least
		// eight entries (indexes up to 7).
		int destroyedByBeams = statistics.devicesStatistic[1].times;
		int destroyedByBulldozers = statistics.devicesStatistic[3].times;
		int destroyedByChargers = statistics.devicesStatistic[5].times;
		int destroyedByScouts = statistics.devicesStatistic[2].times;
		int destroyedByScoutsAdv = statistics.devicesStatistic[4].times;
		int exploding_box = statistics.environmentStatistics.exploding_box;
		int destroyedByExplosives = statistics.devicesStatistic[7].times;
		int allDestroyed = destroyedByBulldozers + destroyedByChargers + destroyedByScouts + destroyedByScoutsAdv; 
		int Drained = (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_POWER_RELEASE];
		int Released = (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_THROWING];

		// Sums stars across every sector. A sector counts as perfect only when its total is
		// exactly 15.
		int totalStars = 0;
		int maxPossiblePerfectSectors = 0;
		foreach(midavik.Sector curSector in wrapper.dataProvider.Sectors.getAll())
		{
			int sectorStars = wrapper.dataProvider.Sectors.getTotalStarsOnSector(curSector._id);
			if(sectorStars == 15) maxPossiblePerfectSectors++;
			totalStars += sectorStars;
		}

		// Counts sectors in which every map already has a nonzero best star count. A sector with
		// no maps also counts, since abandonedMaps stays 0.
		int fullyAbandonedSectorsNumby = 0;
		foreach(midavik.Sector curSector in wrapper.dataProvider.Sectors.getAll())
		{
			int abandonedMaps = 0;
			foreach(midavik.Map map in wrapper.dataProvider.Maps.getBySectorId(curSector._id))
			{
				if(wrapper.dataProvider.Rounds.getBestStarsBefore(map._id).stars == 0)
				{
					abandonedMaps ++;
				}
			}
			if(abandonedMaps == 0)
			{
				fullyAbandonedSectorsNumby ++;
			}
		}
		
		// Yes/no results are stored as 1 or 0 through SetValueIfMore, which can raise a stored
		// value but never lower it. Running totals go through IncValue. These first two flags need
		// all robots overcharged, and every one of them dying by throwing or by power release
		// respectively.
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.error_free_levels,map_id,user_Id,allRobotDestroyed && Released == totalNumberOfEnemies ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.error_free_levels_on_level,map_id,user_Id,allRobotDestroyed && Drained == totalNumberOfEnemies ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.combo_multiplier,map_id,user_Id,_combo_multiplier);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.combo_score,map_id,user_Id,_combo_score);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_with_full_health,map_id,user_Id, statistics.energyStatistics.remaining == playerMaxHp ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_with_full_health_and_shield,map_id,user_Id,statistics.energyStatistics.remaining == playerMaxHp && GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER == playerShield ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_beams,map_id,user_Id, destroyedByBulldozers == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_beamtraps,map_id,user_Id, statistics.damage_beamtraps == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_quest_failed,map_id,user_Id, destroyedByBeams == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_damage,map_id,user_Id, !playerHasBeenDamaged ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_chargers,map_id,user_Id, destroyedByChargers == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_bulldozers,map_id,user_Id, allDestroyed == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_scout_advanced,map_id,user_Id, destroyedByScouts == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_scouts,map_id,user_Id, exploding_box == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_explosive_boxes,map_id,user_Id, destroyedByExplosives == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.completed_without_explosives,map_id,user_Id, destroyedByScoutsAdv == 0 ? 1 : 0);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.crystals_collected,map_id,user_Id, statistics.dropStastistics.crystals);
		// Records 1 when the shortest life after a revive lasted under 15 seconds.
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.die_after_revive,map_id,user_Id, statistics.shortest_rebirth_lifespan < 15f ? 1 : 0);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.die_by_acid,map_id,user_Id, statistics.death_acid);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.die_by_beamtrap,map_id,user_Id, statistics.death_beam_trap);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.die_by_explosion,map_id,user_Id, statistics.death_explosion);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.die_by_thrust_into_explosive,map_id,user_Id, statistics.death_thrust_explosive);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.humans_rescued,map_id,user_Id, statistics.levelRelatedStatistics.rescued);
		
		// Recomputes the same overcharged sum as ovrCnt above.
		int totalPowerUp = 0;
		foreach(StatisticStructursForJSON.EnemyJSON curEnemy in statistics.enemiesStatistic)
		{
			totalPowerUp += curEnemy.overcharged;
		}
		
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled,map_id,user_Id, totalPowerUp);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_air,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_AIR_CANNON]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_crystal,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_CRYSTAL_RELEASE]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_earth,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_EARTH_RELEASED]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_fire,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_FIRE_RELEASED]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_special_object,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_PUSH_BARREL]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_throwing,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_THROWING]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_thrust,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_POWER_RELEASE]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_disabled_by_water,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_WATER_RELEASED]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.hybrids_drained,map_id,user_Id, (int)statistics.enemiesDeathStatistics[(int)EnemyBase.ENEMY_DEATH_REASON.BY_DRAINED]);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.objects_destroyed_attack,map_id,user_Id, statistics.destroyed_attack);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.objects_destroyed_by_thrust,map_id,user_Id, statistics.destroyed_thrust);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.objects_destroyed_total,map_id,user_Id, statistics.environmentStatistics.light_objects);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.perfect_sectors_total,map_id,user_Id,maxPossiblePerfectSectors);
		wrapper.dataProvider.Statistics.IncValue(midavik.Achievements.TASKTYPES.revive_after_death,map_id,user_Id, _revives);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.revives_mission,map_id,user_Id, _revives);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.sectors_complete,map_id,user_Id, fullyAbandonedSectorsNumby);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.stars_mission,map_id,user_Id, starsCount);
		wrapper.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.stars_total,map_id,user_Id, totalStars);

		// Runs only while connected to Google Play. The energy score is the stored
		// "contributed_energy_<userId>" config value (default "0") plus the rounds sum, so "120"
		// and 30 submit 150. long.Parse throws if the stored value is not numeric.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayManager.ActionSoreSubmited += OnScoreSubmited;
			long contributedEnergy = long.Parse(wrapper.dataProvider.Configs.getByKey("contributed_energy_" + user_Id, "0").value);
			long roundsEnergy = wrapper.dataProvider.Rounds.resultInSum(user_Id, 0);
			GooglePlayManager.instance.submitScore("leaderboard_recharged_energy", contributedEnergy + roundsEnergy);
			GooglePlayManager.instance.submitScore("leaderboard_combo_score", _combo_score);
		}
    }

    /// <summary>
    /// Removes itself on the first result it receives, then logs the leaderboard id and message.
    /// </summary>
    private void OnScoreSubmited(GP_GamesResult result)
    {
        GooglePlayManager.ActionSoreSubmited -= OnScoreSubmited;
        string leaderboardId = result.leaderboardId;
        string message = result.message;
        Debug.Log("Score Submit Result for leaderboard " + leaderboardId + " :" + message);
    }

    /// <summary>
    /// isRestart must be set before the scene loads so that the new scene's Awake, configuration
    /// and Start take the restart path. Static state is cleaned through Main before the gameplay
    /// scene is loaded.
    /// </summary>
    public void restart()
    {
		isRestart = true;
		if(Facade.onMinigameStart != null)
		{
			Facade.onMinigameStart("retry_start", currentRetryCost);
		}
		Main.showLoading = true;
		Main.getInstance().CleanStatic();
	    Application.LoadLevel(Scenes.SCENE_GAMEPLAY_WEB);

    }

    /// <summary>
    /// Explicit data wins and is passed on even if its settings dictionary is null. Without data,
    /// the stored globalSettingsData is used, and the method does nothing when that or its
    /// dictionary is missing.
    /// </summary>
    public void setGlobalSettings(Settings data = null)
    {
        GlobalSettingsParser globalSettings = new GlobalSettingsParser();
        if (data != null)
        {
            globalSettings.setGlobalSettingsFromData(data.settings);
        }
        else
        {
            if (globalSettingsData == null || globalSettingsData.settings == null)
            {
                return;
            }
            globalSettings.setGlobalSettingsFromData(globalSettingsData.settings);
        }

    }

    /// <summary>
    /// Returns the parsed object, or default(T) (null for class types) when JsonReader throws.
    /// </summary>
    public T deserializeJSON<T>(string pJsonData, string pError = "")
    {
        T result = default(T);
        try
        {
            result = JsonReader.Deserialize<T>(pJsonData);
        }
        catch
        {
            Error error = JsonReader.Deserialize<Error>(pJsonData);
        }
        return result;
    }
}

/// <summary>
/// JSON shape of one preloaded map. Every value is a string, so numbers such as revive_cost arrive
/// as text and are parsed in Start.
/// </summary>
public class AdditionalMaps
{
    public string _id;
    public string type;
    public string status;
    public string order;
    public string crystal_cost;

	public string revive_cost;
    
	public string created;
    public string data;
    public string description;
    public string image;
    public Meta meta;
    public string name;
    public string notes;
    public string sector_id;
    public string slug;
    public string subtitle;
    public string title;
    public string updated;
    public string light_preset;
    public Messages messages;
}

public class Messages
{
  public string once;
  public string success;
  public string failed;
}

public class Meta
{
  public string width;
  public string height;
  public string energy;
  public string humans;
  public string hybrids;
  public string generators;
  public string size;
}


public class ConfigData
{
    public string baseurl;
    public string hash;
    public string round_id;
    public string provider_id;
    public string provider_token;
    public string encryption_key;
    public string api;
}

/// <summary>
/// Flat key-to-value map, filled by configuration or by deserialization and handed to
/// GlobalSettingsParser by setGlobalSettings.
/// </summary>
public class Settings
{
    public Dictionary<string, string> settings;
}
public class Error
{
  public string status;
  public string message;
  public string error;
}
public class Map
{
  public Dictionary<string, string> map;
}
public class Player
{
   public Dictionary<string, string> player;
}
public class Revive
{
  public int revive_cost;
}
public class Score
{
  public Dictionary<string, string> score;
}
public class Loot
{
   public Dictionary<string, object> loot;
}

public class SectorJSON
{
    public Dictionary<string, string> sector;
}
public class LightJson
{
    public Hashtable light;
}
public class LightInternalJson
{
  public Dictionary<string, string> light;
}

/// <summary>
/// Start searches this maps array by _id in the omit_communication path, so it must be set and
/// non-null there.
/// </summary>
public class Maps
{
    public AdditionalMaps[] maps;
}

/// <summary>
/// Both seeds are passed to Encryption by ref, so each call may change them and later results can
/// depend on the order of earlier calls. generateSeed derives both seeds from hash.
/// </summary>
public class EncryptionConfig
{
    public double encryptionSeed;
    public double decryptionSeed;
    public string hash;

    public string decryptString(string pString)
    {
        string lEncryptedString = pString;
        string lDecryptedString;

        lDecryptedString = Encryption.Decrypt(ref encryptionSeed, lEncryptedString);
        return lDecryptedString;
    }
    public string encryptString(string pString)
    {
        string lEncryptedString;

        lEncryptedString = Encryption.Encrypt(ref decryptionSeed, pString);
        return lEncryptedString;
    }
    public void generateSeed()
    {
        Encryption.GenerateSeed(ref encryptionSeed, ref decryptionSeed, hash);
    }
}

public class DataFriendsJSON
{
    public string url;
}

public class PictureJSON
{
    public DataFriendsJSON data;
}

public class FriendJSON
{
    public string name;
    public string id;
    public PictureJSON picture;
}

/// <summary>
/// Both fields default to empty strings rather than null, whichever constructor is used.
/// </summary>
public class DressingRoomModelDataJSON
{
    public string texture = string.Empty;
    public string model = string.Empty;

    public DressingRoomModelDataJSON()
    {
        this.texture = string.Empty;
        this.model = string.Empty;
    }

    public DressingRoomModelDataJSON(string pTexture, string pModel)
    {
        texture = pTexture;
        model = pModel;
    }
}

public class DressingRoomJSON
{
    public DressingRoomModelDataJSON[] model;
}
