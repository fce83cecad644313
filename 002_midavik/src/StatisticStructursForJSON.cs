/*
 * Collects per-round gameplay counters for enemies, devices, beacons, round timing, energy,
 * environment, level, game input and drops. getStatisticJSON flattens them into a string-to-string
 * dictionary with dotted keys such as "foe.turret.hit" and serializes it with JsonWriter. initAll,
 * reached through onInit or reInitOnRestart, must run before any counter is touched or exported,
 * because it builds the lists that the fixed indices depend on: 12 enemy entries, 9 device
 * entries, 2 beacons and 12 death counters. A re-init carries some values forward: per-enemy
 * kills, retries, deaths and accumulated round time. Export also reads live values from Main and
 * GameGlobalVariables at the moment it is called.
 */
using System;
using System.Collections.Generic;
using FAssert;
using JsonFx.Json;
using UnityEngine;

public class StatisticStructursForJSON
{
	/// <summary>
	/// Drop counters start at zero through their field initializers, so unlike the other nested
	/// classes this one needs no constructor body.
	/// </summary>
	public class DropJSON
	{
		private sInt _turnamentPoints = (sInt)0;

		private sInt _crystals = (sInt)0;

		private sFloat _energy = (sFloat)0f;

		private sInt _messages = (sInt)0;

		public int turnamentPoints
		{
			get
			{
				return (int)_turnamentPoints;
			}
			set
			{
				_turnamentPoints = value;
			}
		}

		public int crystals
		{
			get
			{
				return (int)_crystals;
			}
			set
			{
				_crystals = value;
			}
		}

		public float energy
		{
			get
			{
				return (float)_energy;
			}
			set
			{
				_energy = value;
			}
		}

		public int messages
		{
			get
			{
				return (int)_messages;
			}
			set
			{
				_messages = value;
			}
		}
	}

	public class SystemJSON
	{
		private sInt _total;

		private sFloat _time;

		public int total
		{
			get
			{
				return (int)_total;
			}
			set
			{
				_total = value;
			}
		}

		public float time
		{
			get
			{
				return (float)_time;
			}
			set
			{
				_time = value;
			}
		}

		public SystemJSON()
		{
			total = 0;
			time = 0f;
		}
	}

	public class GameRelatedJSON
	{
		public int sound;

		public int help_button;

		public int weapon_switch;

		public int clicks;

		public GameRelatedJSON()
		{
			sound = 0;
			help_button = 0;
			weapon_switch = 0;
			clicks = 0;
		}
	}

	public class LevelRelatedJSON
	{
		private sFloat _combo_points;

		private sInt _combo_highest;

		private sInt _combo_rows;

		private sFloat _points;

		private sInt _rescued;

		private sInt _stars;

		private sInt _humans_present;

		public int rescued
		{
			get
			{
				return (int)_rescued;
			}
			set
			{
				_rescued = value;
			}
		}

		public int stars
		{
			get
			{
				return (int)_stars;
			}
			set
			{
				_stars = value;
			}
		}

		public float points
		{
			get
			{
				return (float)_points;
			}
			set
			{
				_points = value;
			}
		}

		public float combo_points
		{
			get
			{
				return (float)_combo_points;
			}
			set
			{
				_combo_points = value;
			}
		}

		public int combo_highest
		{
			get
			{
				return (int)_combo_highest;
			}
			set
			{
				_combo_highest = value;
			}
		}

		public int combo_rows
		{
			get
			{
				return (int)_combo_rows;
			}
			set
			{
				_combo_rows = value;
			}
		}

		public int humans_present
		{
			get
			{
				return (int)_humans_present;
			}
			set
			{
				_humans_present = value;
			}
		}

		public LevelRelatedJSON()
		{
			rescued = 0;
			stars = 0;
			points = 0f;
			combo_points = 0f;
			combo_highest = 0;
			combo_rows = 0;
			humans_present = 0;
		}
	}

	public class MirrorJSON
	{
		public int total;

		public int lifted;

		public int turned;

		public int enemies;

		public int objects;

		public MirrorJSON()
		{
			total = 0;
			lifted = 0;
			turned = 0;
			enemies = 0;
			objects = 0;
		}
	}

	/// <summary>
	/// addEnvironment emits these values under "rnd." keys, and two of them use hyphens: energy-box
	/// and exploding-box.
	/// </summary>
	public class EnvironmentJSON
	{
		private sInt _light_objects;

		private sInt _walked;

		private sInt _doors;

		private sInt _lifted;

		private sInt _generator;

		private sInt _wooden_box;

		private sInt _energy_box;

		private sInt _exploding_box;

		public int light_objects
		{
			get
			{
				return (int)_light_objects;
			}
			set
			{
				_light_objects = value;
			}
		}

		public int walked
		{
			get
			{
				return (int)_walked;
			}
			set
			{
				_walked = value;
			}
		}

		public int doors
		{
			get
			{
				return (int)_doors;
			}
			set
			{
				_doors = value;
			}
		}

		public int lifted
		{
			get
			{
				return (int)_lifted;
			}
			set
			{
				_lifted = value;
			}
		}

		public int generator
		{
			get
			{
				return (int)_generator;
			}
			set
			{
				_generator = value;
			}
		}

		public int wooden_box
		{
			get
			{
				return (int)_wooden_box;
			}
			set
			{
				_wooden_box = value;
			}
		}

		public int energy_box
		{
			get
			{
				return (int)_energy_box;
			}
			set
			{
				_energy_box = value;
			}
		}

		public int exploding_box
		{
			get
			{
				return (int)_exploding_box;
			}
			set
			{
				_exploding_box = value;
			}
		}

		public EnvironmentJSON()
		{
			walked = 0;
			doors = 0;
			lifted = 0;
			generator = 0;
			wooden_box = 0;
			energy_box = 0;
			exploding_box = 0;
			light_objects = 0;
		}
	}

	/// <summary>
	/// addEnergyRelated exports each value under an "eng." key.
	/// </summary>
	public class EnergyJSON
	{
		private sFloat _init;

		private sFloat _collected;

		private sFloat _remaining;

		private sFloat _deducted;

		private sFloat _used;

		public float init
		{
			get
			{
				return (float)_init;
			}
			set
			{
				_init = value;
			}
		}

		public float collected
		{
			get
			{
				return (float)_collected;
			}
			set
			{
				_collected = value;
			}
		}

		public float remaining
		{
			get
			{
				return (float)_remaining;
			}
			set
			{
				_remaining = value;
			}
		}

		public float deducted
		{
			get
			{
				return (float)_deducted;
			}
			set
			{
				_deducted = value;
			}
		}

		public float used
		{
			get
			{
				return (float)_used;
			}
			set
			{
				_used = value;
			}
		}

		public EnergyJSON()
		{
			init = 0f;
			collected = 0f;
			remaining = 0f;
			deducted = 0f;
			used = 0f;
		}
	}

	/// <summary>
	/// On re-init, initAll folds the finished round's time into time_total. For example, a
	/// time_total of 30 and a time of 45 become a new time_total of 75, with time back at 0. The
	/// timebous fields are exported under the keys rnd.timebonus and rnd.timebonus_total.
	/// </summary>
	public class RoundLevelJSON
	{
		private sFloat _time;

		private sFloat _time_total;

		private sInt _retries;

		private sFloat _timebous;

		private sFloat _timebous_total;

		private sInt _revives;

		private sInt _deaths;

		public int deaths
		{
			get
			{
				return (int)_deaths;
			}
			set
			{
				_deaths = value;
			}
		}

		public float time
		{
			get
			{
				return (float)_time;
			}
			set
			{
				_time = value;
			}
		}

		public float time_total
		{
			get
			{
				return (float)_time_total;
			}
			set
			{
				_time_total = value;
			}
		}

		public int retries
		{
			get
			{
				return (int)_retries;
			}
			set
			{
				_retries = value;
			}
		}

		public float timebous
		{
			get
			{
				return (float)_timebous;
			}
			set
			{
				_timebous = value;
			}
		}

		public float timebous_total
		{
			get
			{
				return (float)_timebous_total;
			}
			set
			{
				_timebous_total = value;
			}
		}

		public int revives
		{
			get
			{
				return (int)_revives;
			}
			set
			{
				_revives = value;
			}
		}

		public RoundLevelJSON()
		{
			time = 0f;
			time_total = 0f;
			retries = 0;
			timebous = 0f;
			timebous_total = 0f;
			revives = 0;
			deaths = 0;
		}
	}

	/// <summary>
	/// The times and energy values are overwritten on every export from device slots 4 and 5, so
	/// counts written here directly are replaced.
	/// </summary>
	public class BeaconJSON
	{
		public string typeBeacon;

		private sInt _times;

		private sFloat _energy;

		public int times
		{
			get
			{
				return (int)_times;
			}
			set
			{
				_times = value;
			}
		}

		public float energy
		{
			get
			{
				return (float)_energy;
			}
			set
			{
				_energy = value;
			}
		}

		public BeaconJSON()
		{
			times = 0;
			energy = 0f;
		}
	}

	/// <summary>
	/// typeDevice becomes the middle segment of the export keys, so "fire" yields dev.fire.times
	/// and dev.fire.energy.
	/// </summary>
	public class DeviceJSON
	{
		public string typeDevice;

		private sInt _times;

		private sFloat _energy;

		public int times
		{
			get
			{
				return (int)_times;
			}
			set
			{
				_times = value;
			}
		}

		public float energy
		{
			get
			{
				// The getter keeps fractional energy: 2.7 reads as 2.7,
				// and the device totals use these values too.
				return (float)_energy;
			}
			set
			{
				_energy = value;
			}
		}

		public DeviceJSON()
		{
			times = 0;
			energy = 0f;
		}

		/// <summary>
		/// This constructor sets only the type name, unlike the parameterless one, so times and
		/// energy keep their field defaults. initAll builds every device through this constructor.
		/// </summary>
		public DeviceJSON(string pTypeDevice)
		{
			typeDevice = pTypeDevice;
		}
	}

	/// <summary>
	/// typeEnemy becomes the middle segment of the "foe." keys, and overcharged is exported under
	/// the name "term". Each typeEnemy must be unique, because Dictionary.Add throws on a duplicate
	/// key.
	/// </summary>
	public class EnemyJSON
	{
		public string typeEnemy;

		private sInt _hit;

		private sInt _overcharged;

		private sInt _detected_player;

		private sFloat _energy_drained;

		private sInt _killed;

		private sInt _present;

		private sInt _bonus;

		public int hit
		{
			get
			{
				return (int)_hit;
			}
			set
			{
				_hit = value;
			}
		}

		public int overcharged
		{
			get
			{
				return (int)_overcharged;
			}
			set
			{
				_overcharged = value;
			}
		}

		public int detected_player
		{
			get
			{
				return (int)_detected_player;
			}
			set
			{
				_detected_player = value;
			}
		}

		public float energy_drained
		{
			get
			{
				return (float)_energy_drained;
			}
			set
			{
				_energy_drained = value;
			}
		}

		public int killed
		{
			get
			{
				return (int)_killed;
			}
			set
			{
				_killed = value;
			}
		}

		public int present
		{
			get
			{
				return (int)_present;
			}
			set
			{
				_present = value;
			}
		}

		public int bonus
		{
			get
			{
				return (int)_bonus;
			}
			set
			{
				_bonus = value;
			}
		}

		public EnemyJSON()
		{
			hit = 0;
			overcharged = 0;
			detected_player = 0;
			energy_drained = 0f;
			killed = 0;
			present = 0;
			bonus = 0;
		}
	}

	[ObsoleteAttribute("It was implemneted on webplayer version but never used")]
	public class CheatProtectionSystem
	{
	}

	/// <summary>
	/// These values match the slot order that initAll gives enemiesStatistic, from priest at 0 to
	/// taskmaster at 11, so they can be used directly as list indices.
	/// </summary>
	public const int HYBRID_PRIEST = 0;

	public const int HYBRID_BIGBOT = 1;

	public const int HYBRID_TURRET = 2;

	public const int HYBRID_SCOUT = 3;

	public const int HYBRID_BUGMINE = 4;

	public const int HYBRID_OVERSEER = 5;

	public const int HYBRID_AMBUSHER = 6;

	public const int HYBRID_DRILLER = 7;

	public const int HYBRID_SPAWNER = 8;

	public const int HYBRID_CRAB = 9;

	public const int HYBRID_SMASHER = 10;

	public const int HYBRID_TASK_MASTER = 11;

	/// <summary>
	/// These values match the indices of devicesStatistic, so they start at 1. Slot 0 is the "null"
	/// placeholder that initAll adds first.
	/// </summary>
	public const int DEVICE_CRYSTAL = 1;

	public const int DEVICE_FIRE = 2;

	public const int DEVICE_WIND = 3;

	public const int DEVICE_WATER = 4;

	public const int DEVICE_EARTH = 5;

	public const int DEVICE_DRAIN = 6;

	public const int DEVICE_THRUST = 7;

	public const int DEVICE_WIND_THROW = 8;

	/// <summary>
	/// Holds one counter per DecreaseHealthType value, indexed by the enum cast to int. initAll
	/// creates 12 of them, so any enum value of 12 or more would fall outside the list.
	/// </summary>
	public List<sInt> enemiesDeathStatistics;

	public float damage_beamTrap;

	public float damage_beamtraps;

	public int death_acid;

	public int death_explosion;

	public int death_thrust_explosive;

	public int death_beam_trap;

	public int destroyed_thrust;

	public bool playerHasBeenDamaged;

	public List<EnemyJSON> enemiesStatistic;

	public List<DeviceJSON> devicesStatistic;

	public List<BeaconJSON> beaconsStatistic;

	public RoundLevelJSON roundStatistics;

	public EnergyJSON energyStatistics;

	public EnvironmentJSON environmentStatistics;

	public MirrorJSON mirrorStatistics;

	public LevelRelatedJSON levelRelatedStatistics;

	public GameRelatedJSON gameRelatedStatistics;

	public SystemJSON systemStatistics;

	public DropJSON dropStastistics;

	/// <summary>
	/// The starting value of 3600 seconds is a ceiling that playerHasDied can only lower. initAll
	/// restores it on every re-init.
	/// </summary>
	public float shortest_rebirth_lifespan = 3600f;

	/// <summary>
	/// Starts at 1, and destroyAttack keeps only the running maximum, so reported counts of 0 or 1
	/// leave it at 1.
	/// </summary>
	public int destroyed_attack = 1;

	/// <summary>
	/// A value of -1 means no death has been recorded yet. initAll does not reset it, so the first
	/// interval after a restart is measured from the last death of the previous run.
	/// </summary>
	private float _lastPlayersDied = -1f;

	/// <summary>
	/// The order matters here. Per-item entries and totals are added first. Then the beacon figures
	/// are copied from the devices. Then the round time is refreshed before the round keys are
	/// written. Export requires initAll to have run, and Dictionary.Add throws if any two sections
	/// produce the same key.
	/// </summary>
	public string getStatisticJSON(bool pAsJson = true)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (EnemyJSON item in enemiesStatistic)
		{
			addEnemiesStatistic(dictionary, item);
		}
		addGeneralEnemiesStatistic(dictionary);
		foreach (DeviceJSON item2 in devicesStatistic)
		{
			addDevicesStatistic(dictionary, item2);
		}
		addGeneralDevicesStatistic(dictionary);
		// Copies the water (index 4) and earth (index 5) device figures into the two beacons,
		// which initAll creates in the same order: water first, then earth.
		beaconsStatistic[0].energy = devicesStatistic[4].energy;
		beaconsStatistic[0].times = devicesStatistic[4].times;
		beaconsStatistic[1].energy = devicesStatistic[5].energy;
		beaconsStatistic[1].times = devicesStatistic[5].times;
		foreach (BeaconJSON item3 in beaconsStatistic)
		{
			addBeaconsStatistic(dictionary, item3);
		}
		addGeneralBeaconsStatistic(dictionary);
		// The round time always comes from the global value at export, which overrides anything
		// assigned to roundStatistics.time during play.
		roundStatistics.time = GameGlobalVariables.TIME_FROM_BEGIN_TO_THE_END_OF_GAME;
		addRoundRelated(dictionary, roundStatistics);
		addEnergyRelated(dictionary, energyStatistics);
		addEnvironment(dictionary, environmentStatistics);
		addLevelRelated(dictionary, levelRelatedStatistics);
		addGameRelated(dictionary, gameRelatedStatistics);
		addSystemRelated(dictionary, systemStatistics);
		addDropRelated(dictionary, dropStastistics);
		return JsonWriter.Serialize(dictionary);
	}

	/// <summary>
	/// Keeps the largest count reported. For example, reports of 3, 7 and 5 leave destroyed_thrust
	/// at 7.
	/// </summary>
	public void updateObjectDestroyedByThrust(int pObjectsCount)
	{
		if (destroyed_thrust < pObjectsCount)
		{
			destroyed_thrust = pObjectsCount;
		}
	}

	public void destroyAttack(int pAmountOfKilledObjectsByAttack)
	{
		if (destroyed_attack < pAmountOfKilledObjectsByAttack)
		{
			destroyed_attack = pAmountOfKilledObjectsByAttack;
		}
	}

	/// <summary>
	/// The first death only records a timestamp. After that, each death measures the seconds since
	/// the previous one and keeps the minimum. For example, deaths at 10 s, 40 s and 55 s give
	/// intervals of 30 and 15, so the result is 15.
	/// </summary>
	public void playerHasDied()
	{
		if (_lastPlayersDied < 0f)
		{
			_lastPlayersDied = Time.time;
			return;
		}
		float a = Time.time - _lastPlayersDied;
		_lastPlayersDied = Time.time;
		if (a < shortest_rebirth_lifespan)
		{
			shortest_rebirth_lifespan = a;
		}
	}

	/// <summary>
	/// Must run once before any counter method or getStatisticJSON, since those index into the
	/// lists that initAll creates.
	/// </summary>
	public void onInit()
	{
		initAll();
	}

	public void reInitOnRestart()
	{
		dropStastistics = new DropJSON();
		initAll();
	}

	/// <summary>
	/// A GAS_BOTTLE_THROW death is counted twice: once under SPECIAL_CASE and once under THROW. The
	/// GAS_BOTTLE_THROW slot itself is never incremented.
	/// </summary>
	public void increaseEnemiesDeath(DecreaseHealthType pDecreaseHeatlType)
	{
		if (pDecreaseHeatlType == DecreaseHealthType.GAS_BOTTLE_THROW)
		{
			pDecreaseHeatlType = DecreaseHealthType.SPECIAL_CASE;
			enemiesDeathStatistics[(int)pDecreaseHeatlType] = (int)enemiesDeathStatistics[(int)pDecreaseHeatlType] + 1;
			pDecreaseHeatlType = DecreaseHealthType.THROW;
		}
		enemiesDeathStatistics[(int)pDecreaseHeatlType] = (int)enemiesDeathStatistics[(int)pDecreaseHeatlType] + 1;
	}

	/// <summary>
	/// Rebuilds every statistics object from scratch, except for values deliberately carried over
	/// from the previous objects: per-enemy killed counts, round retries and deaths, and the
	/// accumulated round time.
	/// </summary>
	private void initAll()
	{
		playerHasBeenDamaged = false;
		// Keeps a reference to the previous enemy list so that its killed counts can be copied by
		// index. That copy relies on the old list having 12 entries, which this method always
		// produces.
		List<EnemyJSON> list = null;
		if (enemiesStatistic != null)
		{
			list = enemiesStatistic;
		}
		enemiesStatistic = new List<EnemyJSON>();
		for (int i = 0; i < 12; i++)
		{
			enemiesStatistic.Add(new EnemyJSON());
			switch (i)
			{
			case 0:
				enemiesStatistic[i].typeEnemy = "priest";
				break;
			case 1:
				enemiesStatistic[i].typeEnemy = "bigbot";
				break;
			case 2:
				enemiesStatistic[i].typeEnemy = "turret";
				break;
			case 3:
				enemiesStatistic[i].typeEnemy = "scout";
				break;
			case 4:
				enemiesStatistic[i].typeEnemy = "bugmine";
				break;
			case 5:
				enemiesStatistic[i].typeEnemy = "overseer";
				break;
			case 6:
				enemiesStatistic[i].typeEnemy = "ambusher";
				break;
			case 7:
				enemiesStatistic[i].typeEnemy = "driller";
				break;
			case 8:
				enemiesStatistic[i].typeEnemy = "spawner";
				break;
			case 9:
				enemiesStatistic[i].typeEnemy = "crab";
				break;
			case 10:
				enemiesStatistic[i].typeEnemy = "smasher";
				break;
			case 11:
				enemiesStatistic[i].typeEnemy = "taskmaster";
				break;
			}
			// Only the killed count survives a re-init. Hits, drains and presence start again at
			// zero.
			if (list != null)
			{
				enemiesStatistic[i].killed = list[i].killed;
			}
		}
		// The "null" entry fills index 0 so that the DEVICE_ constants index this list directly.
		devicesStatistic = new List<DeviceJSON>();
		devicesStatistic.Add(new DeviceJSON("null"));
		devicesStatistic.Add(new DeviceJSON("crystal"));
		devicesStatistic.Add(new DeviceJSON("fire"));
		devicesStatistic.Add(new DeviceJSON("wind"));
		devicesStatistic.Add(new DeviceJSON("water"));
		devicesStatistic.Add(new DeviceJSON("earth"));
		devicesStatistic.Add(new DeviceJSON("drain"));
		devicesStatistic.Add(new DeviceJSON("thrust"));
		devicesStatistic.Add(new DeviceJSON("wind_throw"));
		enemiesDeathStatistics = new List<sInt>();
		for (int j = 0; j < 12; j++)
		{
			enemiesDeathStatistics.Add(new sInt(0));
		}
		damage_beamTrap = 0f;
		damage_beamtraps = 0f;
		death_acid = 0;
		death_explosion = 0;
		death_beam_trap = 0;
		shortest_rebirth_lifespan = 3600f;
		destroyed_attack = 1;
		death_thrust_explosive = 0;
		destroyed_thrust = 0;
		beaconsStatistic = new List<BeaconJSON>();
		BeaconJSON beaconJSON = new BeaconJSON();
		beaconJSON.typeBeacon = "water";
		beaconsStatistic.Add(beaconJSON);
		beaconJSON = new BeaconJSON();
		beaconJSON.typeBeacon = "earth";
		beaconsStatistic.Add(beaconJSON);
		// Saves the old round object before replacing it, so that its totals can be carried into
		// the new one.
		RoundLevelJSON roundLevelJSON = roundStatistics;
		roundStatistics = new RoundLevelJSON();
		if (roundLevelJSON != null)
		{
			roundStatistics.time_total = roundLevelJSON.time_total + roundLevelJSON.time;
			roundStatistics.retries = roundLevelJSON.retries;
			roundStatistics.deaths = roundLevelJSON.deaths;
		}
		energyStatistics = new EnergyJSON();
		environmentStatistics = new EnvironmentJSON();
		mirrorStatistics = new MirrorJSON();
		levelRelatedStatistics = new LevelRelatedJSON();
		gameRelatedStatistics = new GameRelatedJSON();
		systemStatistics = new SystemJSON();
		dropStastistics = new DropJSON();
	}

	private void addEnemiesStatistic(Dictionary<string, string> refDictionary, EnemyJSON enemyParam)
	{
		refDictionary.Add("foe." + enemyParam.typeEnemy + ".hit", enemyParam.hit.ToString());
		refDictionary.Add("foe." + enemyParam.typeEnemy + ".term", enemyParam.overcharged.ToString());
		refDictionary.Add("foe." + enemyParam.typeEnemy + ".drained", enemyParam.energy_drained.ToString());
		refDictionary.Add("foe." + enemyParam.typeEnemy + ".killed", enemyParam.killed.ToString());
		refDictionary.Add("foe." + enemyParam.typeEnemy + ".present", enemyParam.present.ToString());
	}

	/// <summary>
	/// The total "term" and "present" values do not come from the per-enemy counters. They come
	/// from Main: term is the maximum robot number minus the real number of robots, and present is
	/// the maximum itself. For example, a maximum of 20 with 14 real robots gives term 6 and
	/// present 20. Only hit, drained and killed are summed.
	/// </summary>
	private void addGeneralEnemiesStatistic(Dictionary<string, string> refDictionary)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		float num4 = 0f;
		int num5 = 0;
		int num6 = 0;
		foreach (EnemyJSON item in enemiesStatistic)
		{
			num += item.hit;
			num3 += item.detected_player;
			num4 += item.energy_drained;
			num5 += item.killed;
		}
		Main main = Main.getInstance();
		int maxRobotNumber = main.getMaxRobotNumber();
		num2 = maxRobotNumber - main.getRealNumberOfRobots();
		num6 = maxRobotNumber;
		refDictionary.Add("foe.total.hit", num.ToString());
		refDictionary.Add("foe.total.term", num2.ToString());
		refDictionary.Add("foe.total.drained", num4.ToString());
		refDictionary.Add("foe.total.killed", num5.ToString());
		refDictionary.Add("foe.total.present", num6.ToString());
	}

	private void addDevicesStatistic(Dictionary<string, string> refDictionary, DeviceJSON deviceParam)
	{
		refDictionary.Add("dev." + deviceParam.typeDevice + ".times", deviceParam.times.ToString());
		refDictionary.Add("dev." + deviceParam.typeDevice + ".energy", deviceParam.energy.ToString());
	}

	/// <summary>
	/// The sums include the "null" slot at index 0, so anything recorded there also counts toward
	/// the totals.
	/// </summary>
	private void addGeneralDevicesStatistic(Dictionary<string, string> refDictionary)
	{
		int num = 0;
		float num2 = 0f;
		foreach (DeviceJSON item in devicesStatistic)
		{
			num += item.times;
			num2 += item.energy;
		}
		refDictionary.Add("dev.total.times", num.ToString());
		refDictionary.Add("dev.total.energy", num2.ToString());
	}

	private void addBeaconsStatistic(Dictionary<string, string> refDictionary, BeaconJSON beaconParam)
	{
	}

	private void addGeneralBeaconsStatistic(Dictionary<string, string> refDictionary)
	{
		int num = 0;
		float num2 = 0f;
		foreach (BeaconJSON item in beaconsStatistic)
		{
			num += item.times;
			num2 += item.energy;
		}
	}

	private void addRoundRelated(Dictionary<string, string> refDictionary, RoundLevelJSON roundParam)
	{
		refDictionary.Add("rnd.time", roundParam.time.ToString());
		refDictionary.Add("rnd.time_total", roundParam.time_total.ToString());
		refDictionary.Add("rnd.retries", roundParam.retries.ToString());
		refDictionary.Add("rnd.timebonus", roundParam.timebous.ToString());
		refDictionary.Add("rnd.timebonus_total", roundParam.timebous_total.ToString());
		refDictionary.Add("rnd.revives", roundParam.revives.ToString());
		refDictionary.Add("rnd.deaths", roundParam.deaths.ToString());
	}

	private void addEnergyRelated(Dictionary<string, string> refDictionary, EnergyJSON energyParam)
	{
		refDictionary.Add("eng.init", energyParam.init.ToString());
		refDictionary.Add("eng.collected", energyParam.collected.ToString());
		refDictionary.Add("eng.remaining", energyParam.remaining.ToString());
		refDictionary.Add("eng.deducted", energyParam.deducted.ToString());
		refDictionary.Add("eng.used", energyParam.used.ToString());
	}

	private void addEnvironment(Dictionary<string, string> refDictionary, EnvironmentJSON environmentParam)
	{
		refDictionary.Add("rnd.walked", environmentParam.walked.ToString());
		refDictionary.Add("rnd.doors", environmentParam.doors.ToString());
		refDictionary.Add("rnd.lifted", environmentParam.lifted.ToString());
		refDictionary.Add("rnd.generator", environmentParam.generator.ToString());
		refDictionary.Add("rnd.energy-box", environmentParam.energy_box.ToString());
		refDictionary.Add("rnd.exploding-box", environmentParam.exploding_box.ToString());
		refDictionary.Add("rnd.light_objects", environmentParam.light_objects.ToString());
	}

	private void addEnvironmentDestroyed(Dictionary<string, string> refDictionary, string type, string valueParam)
	{
		refDictionary.Add("rnd." + type, valueParam.ToString());
	}

	/// <summary>
	/// rnd.present is read from Main.initHumansOnLevel at export time, not from
	/// levelParam.humans_present.
	/// </summary>
	private void addLevelRelated(Dictionary<string, string> refDictionary, LevelRelatedJSON levelParam)
	{
		refDictionary.Add("rnd.rescued", levelParam.rescued.ToString());
		refDictionary.Add("rnd.present", Main.getInstance().initHumansOnLevel.ToString());
		refDictionary.Add("rnd.points", levelParam.points.ToString());
		refDictionary.Add("rnd.combo_points", levelParam.combo_points.ToString());
		refDictionary.Add("rnd.combo_highest", levelParam.combo_highest.ToString());
		refDictionary.Add("rnd.combo_rows", levelParam.combo_rows.ToString());
	}

	private void addGameRelated(Dictionary<string, string> refDictionary, GameRelatedJSON gameRelatedParam)
	{
		refDictionary.Add("rnd.help-button", gameRelatedParam.help_button.ToString());
		refDictionary.Add("rnd.weapon-switch", gameRelatedParam.weapon_switch.ToString());
		refDictionary.Add("rnd.clicks", gameRelatedParam.clicks.ToString());
	}

	private void addSystemRelated(Dictionary<string, string> refDictionary, SystemJSON systemParam)
	{
	}

	private void addDropRelated(Dictionary<string, string> refDictionary, DropJSON dropParam)
	{
		refDictionary.Add("drop.tournament_points", dropParam.turnamentPoints.ToString());
		refDictionary.Add("drop.crystals", dropParam.crystals.ToString());
		refDictionary.Add("drop.energy", dropParam.energy.ToString());
		refDictionary.Add("drop.messages", dropParam.messages.ToString());
	}

	/// <summary>
	/// Maps a placed object's robot type ID, as resolved by GameElements.getRobotTypeID, to an
	/// enemy slot and increments that slot's present count. Two IDs map to the same slot in two
	/// cases: 2 and 1015 both go to slot 2 (turret), and 280 and 502 both go to slot 3 (scout).
	/// </summary>
	public void addPlacedStatistic(int objectIDParam)
	{
		objectIDParam = GameElements.getRobotTypeID(objectIDParam);
		if (objectIDParam == 2)
		{
			enemiesStatistic[2].present++;
			return;
		}
		if (objectIDParam == 85)
		{
			enemiesStatistic[0].present++;
			return;
		}
		if (objectIDParam == 19)
		{
			enemiesStatistic[1].present++;
			return;
		}
		if (objectIDParam == 280)
		{
			enemiesStatistic[3].present++;
			return;
		}
		if (objectIDParam == 499)
		{
			enemiesStatistic[5].present++;
			return;
		}
		if (objectIDParam == 502)
		{
			enemiesStatistic[3].present++;
			return;
		}
		if (objectIDParam == 930)
		{
			enemiesStatistic[6].present++;
			return;
		}
		if (objectIDParam == 938)
		{
			enemiesStatistic[11].present++;
			return;
		}
		if (objectIDParam == 1010)
		{
			enemiesStatistic[10].present++;
			return;
		}
		if (objectIDParam == 1014)
		{
			enemiesStatistic[7].present++;
			return;
		}
		if (objectIDParam == 1015)
		{
			enemiesStatistic[2].present++;
			return;
		}
		if (objectIDParam == 1031)
		{
			enemiesStatistic[8].present++;
			return;
		}
		if (objectIDParam == 10001)
		{
			enemiesStatistic[9].present++;
			return;
		}
		// The ID 7777 and negative IDs are ignored without any effect. Any other unmapped ID fails
		// the assertion.
		if (objectIDParam != 7777 && objectIDParam > -1)
		{
			Assert.isTrue(false);
		}
	}
}
