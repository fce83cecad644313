/*
 * Holds game-wide mutable state as static fields, grouped into nested static classes for menus,
 * sound, shield, level stats, weapons, colors and shaders. Many properties carry side effects:
 * their setters fire named events through GameGlobalEventDispatcher.Instance, and the energy and
 * shield setters also refresh BulletMaker and GameStatsManager displays. LevelStats ties damage,
 * drain combos and score together, and shield power absorbs a hit before energy does.
 * resetAllStaticVariables restores the per-level flags and either keeps, rolls back or zeroes the
 * score, depending on JSCallControl.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



public static partial class GameGlobalVariables {
	public static readonly bool STATIC_STUN_ANIM_DURATION=true;
	public static bool SWITCH_CAM=false;
	public static bool CACHE_ENABLED = false;
	public static bool CONSOLE_ENABLED = false;
	
	public const float Y_FOR_CHEAKING_OBSTACLES = 0.18f;
	/// <summary>
	/// Holds one of the EnviroEffects integer codes and starts at NOTHING (0).
	/// </summary>
	public static int TYPE_OF_LIGHT = EnviroEffects.NOTHING;
	
	public static bool IS_PRO_VERSION = false;


	/// <summary>
	/// Starts as the literal text "__NULL__", not as a null reference.
	/// </summary>
	public static string LAST_LOADED_LEVELNAME = "__NULL__";
	public static float DAMAGE_COUNT_CLOUD = 1f;
	public static float PROTECTION_SYSTEM_ACTION_COUNT_TIME = 0.2f;
	
	public const int RESERVED_TILES_ARRAY_LENGTH = 10;
	public static string DEV_LEVELNAME = "gf_testers_are_cool";
	
	/// <summary>
	/// Lower and upper bounds of the random ambience delay range, 10 to 20.
	/// </summary>
	public const float MINIMUM_RANODM_AMBIENCE_DELAY = 10f;
	public const float MAXIMUM_RANODM_AMBIENCE_DELAY = 20f;
	public static string CURRENT_SECTOR_NAME_FOR_GUI_INFO = string.Empty;
	public static string CURRENT_LEVEL_NAME_FOR_GUI_INFO = string.Empty;
	
	/// <summary>
	/// Maps four exact, case-sensitive name strings to environment states. NONE has no key, so a
	/// lookup here can never produce it.
	/// </summary>
	public static Dictionary<string, EnvironmentState> mapEnvStates = new Dictionary<string, EnvironmentState> {
		{"Basecamp", EnvironmentState.BASECAMP},
		{"Outlands", EnvironmentState.OUTLANDS},
		{"Dried Oceans", EnvironmentState.DRIED_OCEAN},
		{"Snowed Border", EnvironmentState.SNOWBORDER}
	};
	
	public static EnvironmentState ENVIRONMENT_STATE = EnvironmentState.NONE;

	/// <summary>
	/// Has no field of its own. Reads and writes go straight to Facade.InstanceFacade.data, so that
	/// facade and its data must exist before this property is touched.
	/// </summary>
	public static PlayerControlLayout CONTROL_LAYOUT_TYPE {
		get { return Facade.InstanceFacade.data.ControllLayout; }
		set { Facade.InstanceFacade.data.ControllLayout = value; }
	}
	
	public enum PlayerControlType {
		ONE_BUTTON,
		TWO_BUTTONS
	}
	
	public enum PlayerControlLayout {
		LEFT,
		CENTER,
		RIGHT
	}
	
	public enum EnvironmentState {
		NONE,
		BASECAMP,
		OUTLANDS,
		DRIED_OCEAN,
		SNOWBORDER
	}
	
	public static PlayerControlType MOUSE_CONTROL_TYPE = PlayerControlType.ONE_BUTTON;
	

	
	public static bool _FREEZED_MOUSE_CURSOR = false;

	public static bool ON_EXIT_FULLSCREEN = true;
	
	/// <summary>
	/// A plain pass-through to _FREEZED_MOUSE_CURSOR. That field is public too, so writes to either
	/// one are seen through both.
	/// </summary>
	public static bool FREEZED_MOUSE_CURSOR {
		get{
			return _FREEZED_MOUSE_CURSOR;
		}
		set {
			_FREEZED_MOUSE_CURSOR = value;
		}
	}
	
	
	
	public static int NUMBER_OF_STARS = 0;	
	public static int HIGHEST_COMBO_MULTIPLIER = 1;
	public static float ERROR_LOOP_FREQUENCY_NOTIFICATION_TIME = 2.30f;
	public static float GUI_TWEEN_DURATION = 0.4f;

	public static float SECONDS_BEFORE_TRASH_DISAPEARE = 4.5f;
	public static string RESPONSE_FROM_BACKEND_LEVEL_DATA_STRING = string.Empty;
	public static string CONSOLE_COMMUNICAT = string.Empty;
	

	
	public static int FETCHING_ASSETS_PROGRESS_PERCTAGE=0;
	public static bool SHOW_FPS = false;
	public static int CURRENT_FPS = 0;
	public static bool SHOW_FLOATING_NUMBERS = true;
	
	public static bool DUMP_PROTECTION_ARRAYS = false;
	public static bool MAY_PLAY=false;
	public static bool MAY_PLAY_BUTTON_LOCK = false;
	public static bool STOP_THE_GAME = false;
	public static bool GAME_OVER = false;
	public static int PLAYER_AUTO_MOVE_AREA = 15;
	
	public static float CURRENT_OBJECT_WIND_USAGE_SPEED = 1f;
	
	public static float ASSETS_LOADING_TIME = 0f;
	public static float TIME_FROM_BEGIN_TO_THE_END_OF_GAME = 0f;
	public static float TIME_FROM_APPLICATION_START_TO_GAME_BEGIN = 0f;
	public static float WATER_MINE_RANGE_ADD = -0.45f;
	public static bool UI_SET_TO_NEW_RESOLUTION = false;
	
	public static bool PLAYER_IS_ON_TILE_CENTER= true;
	public static bool PLAYER_IS_IN_WEB_MODE = false;
	
	public static bool PAUSE_IS_ON = false;
	public static bool PLAY_CLICKED = true;
	public static bool IS_IN_DRAG_MODE = false;
	public static bool PLAYER_IS_THROWING_OBJECT_OFF = false;
	
	public static bool PLAYER_IS_PERFORMING_SINGLE_SHOOT = false;
	
	
	public static bool PLAYER_IS_AIMING = false;
	public static bool BUTTONS_ARE_ON = false;
	public static bool LOADINGLEVEL = false;
	public static bool AFTER_PREPARE_POPUP = false;
	
	/// <summary>
	/// Starts as CRYSTAL. isActiveElementalWeapon and ActiveWeapons read it to decide whether an
	/// elemental weapon is in use and which weapon to fall back to.
	/// </summary>
	public static WeaponModes WEAPON_MODE = WeaponModes.CRYSTAL;
	public static bool PLAYER_IS_FIRING = false;

	public static bool ZOOM_IN_OR_OUT_FINISHED = true;
	
	
	public static float WAIT_TIME_AFTER_ANIMATION_OF_VICTORY_IS_RELEASED = 4f;
	public static float SHOW_LOSE_AFTER_SEC = 3.5f;

	

	public static float ADD_Y_ON_WIND_DRAG = 1.5f;
	public static float ADD_Y_FOR_EXPLOSIONS = 1f;
	public static int MAXIMUM_LIGHTING_DISTANCE = 6;
	
	
	/// <summary>
	/// Restores per-level state before a level is played again. It writes through several property
	/// setters, so energy, zoom and score events can fire during the reset. It also calls into
	/// GridControl.getInstance() and Robot10BulletMaker, so those must be reachable when it runs.
	/// </summary>
	public static void resetAllStaticVariables() {
		IRobotControl.PatrolControl.allRobotControlsInPatrolGroup = null;
		
		DestroyRobotMangaExplosion.reset();
		SHOW_FPS = false;
		Shield.PLAYER_HAS_SHIELD = false;
		
		// Goes through the ENERGY setter, so the energy refresh and event fire when the integer
		// part changes. While Cheats.GOD_MODE is set, 100 is stored instead of 800.
		LevelStats.ENERGY = 800f;
		// Chooses how the score carries over. With omit_communication, INIT_SCORE takes the
		// current score, so the points are kept and become the new restart point. On a restart,
		// SCORE rolls back to INIT_SCORE. Otherwise resetScore zeroes every score and drain
		// counter.
		if(JSCallControl.omit_communication) {
			GameGlobalVariables.LevelStats.INIT_SCORE = GameGlobalVariables.LevelStats.SCORE = GameGlobalVariables.LevelStats.SCORE;
		} else {
			if(JSCallControl.isRestart) {
				GameGlobalVariables.LevelStats.SCORE = GameGlobalVariables.LevelStats.INIT_SCORE;
			} else {
				GameGlobalVariables.LevelStats.resetScore();
			}
		}
		
		// The ZOOM_IS_ON setter fires gameplayZoomWasChanged only when zoom was on; the other menu
		// flags are plain fields and fire nothing.
		MenuElements.ZOOM_IS_ON = false;
		
		MenuElements.HELP_IS_ON = false;
		
		MenuElements.TRIGGER_WINDOW_IS_ON = false;
		
		MenuElements.RESTARTPOPUP_IS_ON = false;
		
		MenuElements.SETTINGS_MENU_IS_ON = false;


		
		
		IS_IN_DRAG_MODE = false;
		PLAYER_IS_THROWING_OBJECT_OFF = false;
		PLAYER_IS_ON_TILE_CENTER = true;
		PLAYER_IS_AIMING = false;
		PLAYER_IS_IN_WEB_MODE = false;
		PAUSE_IS_ON = false;
		Robot10BulletMaker.DestroyEnergyNet();
		
		GridControl.getInstance().destroyWeb();

		STOP_THE_GAME = false;
		GAME_OVER = false;
		MAY_PLAY = false;
		AFTER_PREPARE_POPUP = false;
		BUTTONS_ARE_ON = false;
		ASSETS_LOADING_TIME = 0f;
		TIME_FROM_APPLICATION_START_TO_GAME_BEGIN = 0f;
		ZOOM_IN_OR_OUT_FINISHED = true;
        
		// All four element devices are re-enabled here. ActiveWeapons.update later overwrites them
		// from DevicesLevelValues.
		ActiveWeapons.EARTH_IS_ACTIVE_FOR_GAMEPLAY = true;
		ActiveWeapons.FIRE_IS_ACTIVE_FOR_GAMEPLAY = true;
		ActiveWeapons.WATER_IS_ACTIVE_FOR_GAMEPLAY = true;
		ActiveWeapons.WIND_IS_ACTIVE_FOR_GAMEPLAY = true;
		
		Cheats.GOD_MODE_REVIVE = false;
	}
	
	/// <summary>
	/// Returns true for every mode except NO_WEAPON, CRYSTAL and DRAIN. Unlike
	/// ActiveWeapons.isElementalWeaponActive, NO_WEAPON also gives false here.
	/// </summary>
	public static bool isActiveElementalWeapon() {
		if(WEAPON_MODE == WeaponModes.NO_WEAPON || WEAPON_MODE == WeaponModes.CRYSTAL || WEAPON_MODE == WeaponModes.DRAIN) {
			return false;
		}
		return true;
	}
	
	public static class DailyMissionSettings {
		public static int WIN_AFTER_TIME_SEC = 10;
		public static bool WIN_AFTER_TIME = false;
		public static bool WIN_CONDITION_KILL_ROBOTS = false;
		public static bool WIN_CONDITION_SAVE_HUMANS = false;
		public static bool WIN_CONDITION_DESTROY_ENERGY_KNOTS = false;
		public static bool WIN_CONDITION_NO_GOAL = false;
	}

	public static class Tutorial {
		public static bool BLOCK_ZOOM_OUT = false;
	}

	public static class EnviroLights {
		public static float SUN_LIGHT_INTENSITY = 0.55f;
	}
	
	public static class Regen {
		public static bool HP_REGEN_ENABLED;
		public static bool SHIELD_REGEN_ENABLED;
		
		public static float HP_REGEN_PER_SECOND = 3f;
		public static float HP_MAX_REGEN = 1000f;
		
		public static float SHIELD_REGEN_PER_SECOND = 3f;
		public static float SHIELD_REGEN_EFFICIENCY = 3f;
		public static float SHIELD_MAX_REGEN = 300f;
		
		public static void reset() {
		}
	}
	
	public static class MenuElements {
		public const string ZOOM_MENU_NAME = "menuZoom";
		public const string HELP_MENU_NAME = "menuHelp";
		public const string SETTINGS_MENU_NAME = "settingsQuitMenu";
		public const string TRIGGER_WINDOW_MENU_NAME = "menuTriggerWindow";
		public const string RESTARTPOPUP_MENU_NAME = "menuResrtarPopup";
		public const string ANY_MENU = "anyMenu";
		
		private static bool _ZOOM_IS_ON = false;
		/// <summary>
		/// Dispatches gameplayZoomWasChanged only on an actual change, so setting the same value
		/// twice fires a single event.
		/// </summary>
		public static bool ZOOM_IS_ON {
			get {
				return _ZOOM_IS_ON;
			}
			set {
				if(_ZOOM_IS_ON != value) {
					_ZOOM_IS_ON = value;
					GameGlobalEventDispatcher.Instance.dispatchEvent(
						"gameplayZoomWasChanged"
					);
				}
			}
		}
		public static bool HELP_IS_ON = false;
		
		public static bool SETTINGS_MENU_IS_ON = false;
		
		public static bool TRIGGER_WINDOW_IS_ON = false;
		
		public static bool RESTARTPOPUP_IS_ON = false;
		
		/// <summary>
		/// Tells whether any menu other than the named one is open. For example, with
		/// HELP_MENU_NAME while only help is open, the result is false; if zoom is also on, it is
		/// true. A name that matches no case falls through and returns false.
		/// </summary>
		public static bool cheakIfOtherMenuElementIsOn(string menuElementNameToBeExcluded = ANY_MENU) {
			switch(menuElementNameToBeExcluded) {
			case ZOOM_MENU_NAME:
				if(SETTINGS_MENU_IS_ON || RESTARTPOPUP_IS_ON || HELP_IS_ON || TRIGGER_WINDOW_IS_ON) {
					return true;
				} else {
					return false;	
				}
			
			case HELP_MENU_NAME:
				if(SETTINGS_MENU_IS_ON || RESTARTPOPUP_IS_ON ||  ZOOM_IS_ON || TRIGGER_WINDOW_IS_ON) {
					return true;
				} else {
					return false;	
				}
			
			
			case TRIGGER_WINDOW_MENU_NAME:
				if(SETTINGS_MENU_IS_ON || RESTARTPOPUP_IS_ON || HELP_IS_ON || ZOOM_IS_ON) {
					return true;
				} else {
					return false;	
				}
			
			case RESTARTPOPUP_MENU_NAME:
				if(SETTINGS_MENU_IS_ON || HELP_IS_ON  || ZOOM_IS_ON || TRIGGER_WINDOW_IS_ON) {
					return true;
				} else {
					return false;	
				}
			
			case SETTINGS_MENU_NAME:
				if(RESTARTPOPUP_IS_ON || HELP_IS_ON  || ZOOM_IS_ON || TRIGGER_WINDOW_IS_ON) {
					return true;
				} else {
					return false;	
				}
			
			case ANY_MENU:
				// The default ANY_MENU case also counts the time before the prepare popup has
				// finished (AFTER_PREPARE_POPUP still false) and a game-over state as blocking.
				if(!AFTER_PREPARE_POPUP || SETTINGS_MENU_IS_ON  || GAME_OVER || RESTARTPOPUP_IS_ON ||  HELP_IS_ON  || ZOOM_IS_ON || TRIGGER_WINDOW_IS_ON) {
					return true;
				} else {
					return false;	
				}
			}
			return false;
		}
	}
	
	public static class Projectile {
		public static bool PROJECTILE_LOGIC_UNBLOCKED = true;
		
		public static float PROJECTILE_LIFE_TIME = 6F;
		public static float PROJECTILE_STONE_LIFE_TIME = 12F;
		
		public static bool HYBRIDS_MAY_DESTORY_OTHER_OBJECTS = false;
	}
	
	
	
	public static class EarthBeacons {
		public static bool EARTH_UNBLOCKED = true;
	}
	
	public static class Quality {
		public static bool DYNAMIC_LIGHTS_ON;
		public static bool SSAO;
		public static bool BLOOM;
		
		public static float BLOOM_TRESHHOLD = 0.73f;
		public static float BLOOM_BLUR = 8.93f;
		public static float BLOOM_INTENSITY = 3.05f;
		
		public static float MINIMUM_FPS_ALOWED = 24f; 
		public static float MAXIMUM_FPS_ALOWED = 128f; 
		public static float COUNT_LOW_FPS_PERIOD = 7f;
		public static bool V_SYNC = true;
	}
	
	public static class TypeOfWeapon {
		public static int FIRE_TYPE = 1;
		public static int WATER_TYPE = 2;
		public static int EARTH_TYPE = 2;
		public static int CRYSTAL_TYPE = 1;
		public static int WIND_TYPE = 1;
	}
	
	public static class Sounds {
		public static Action updateGameplaySettings;
		
		private static bool _SOUNDS_ARE_ON = true;
		/// <summary>
		/// Calls SoundControllerAlt.switchAudioListener on every assignment, even when the value
		/// does not change.
		/// </summary>
		public static bool SOUNDS_ARE_ON {
			get { return _SOUNDS_ARE_ON; }
			set {
				_SOUNDS_ARE_ON = value;
				SoundControllerAlt.switchAudioListener(_SOUNDS_ARE_ON);
			}
		}
		
		
		private static bool _MUSIC_IS_ON = true;
		/// <summary>
		/// diff is taken before the store. As a result, music_switch_event, which carries the new
		/// bool, fires only when the value really flips.
		/// </summary>
		public static bool MUSIC_IS_ON {
			get { return _MUSIC_IS_ON; }
			set {
				bool diff = (_MUSIC_IS_ON != value);
				_MUSIC_IS_ON = value;
				if(diff) {
					CustomEvent evt = new CustomEvent("music_switch_event");
					evt.addData(_MUSIC_IS_ON);
					GameGlobalEventDispatcher.Instance.dispatchEvent(evt);
				}
			}
		}
		
		public static float DELAY = 2f;
		public static float SHIELD_ACTIVATION_DELAY = 1.5f;
		
		
		public static class Random {
			public static float CHANCE = 1f;
		}
	}
	
	public static class Cheats {
		public static bool CHEAT_MODE = false;
		public static bool SHOW_LOS;
		
		private static bool _GOD_MODE;
		/// <summary>
		/// Every assignment, whether it turns the mode on or off, sets ENERGY to 100. While the
		/// flag is true, the ENERGY setter also pins any later write to 100.
		/// </summary>
		public static bool GOD_MODE {
			get { return _GOD_MODE; }
			set {
				_GOD_MODE = value;
				GameGlobalVariables.LevelStats.ENERGY = 100f;
			}
		}
		
		/// <summary>
		/// While true, TakeDamage returns false at once and the player takes no damage.
		/// resetAllStaticVariables clears it.
		/// </summary>
		public static bool GOD_MODE_REVIVE;
	}
	
	public static class EasterEggs {
		public const string UNBLOCK_EASTER_PASS = "JPWASGREAT";
		public static bool EASTER_UNLOCKED = false;
		public static string EASTER_NAME = string.Empty;
		
		public static string[] EASTER_NAMES = new string[] {
			"PINKMUCHA",
			"SMURFS",
			"DEVRAIN",
			"PAPER"
		};
		
		public static string[] EASTER_PASSES = new string[] {
			"JPISGREAT"
		};
		
		public static bool ENEMY_PAPER = false;
	}
	
		
	public static class Shield {
		public static bool PLAYER_HAS_SHIELD_ON_START = false;
		public static bool PLAYER_HAS_SHIELD = false;
		
		private static float _PLAYERS_CURRENT_SHIELD_POWER = 0;
		/// <summary>
		/// Only the integer part of the power decides whether the floating info refreshes, the
		/// energy info shows and playerShieldWasChanged fires. For example, 10.4 to 10.9 stores
		/// silently, while 10.9 to 9.9 triggers all three. setShieldValue runs on every assignment,
		/// with sound.
		/// </summary>
		public static float PLAYERS_CURRENT_SHIELD_POWER {
			get{
				return _PLAYERS_CURRENT_SHIELD_POWER;
			}
			set{
				bool shieldPowerIsDifferent =  (((int)_PLAYERS_CURRENT_SHIELD_POWER) != ((int)value));
				if(shieldPowerIsDifferent) {
					BulletMaker.getInstance ().updateCurrentFloatingInfo();
				}
				setShieldValue(value);
				
				if(shieldPowerIsDifferent) {
					BulletMaker.getInstance ().checkAndShowEnergyInfo(true, true);
				}
				if(shieldPowerIsDifferent) {
					GameGlobalEventDispatcher.Instance.dispatchEvent("playerShieldWasChanged");
				}
			}
		}
		
		private static sFloat _MAX_SHIELD = 0f;
		/// <summary>
		/// The event fires only when the integer part changes, so 300.2 to 300.8 is stored
		/// silently.
		/// </summary>
		public static float MAX_SHIELD {
			get {
				return _MAX_SHIELD;
			}
			set {
				bool differ = (((int)(float)_MAX_SHIELD) != ((int)value));
				_MAX_SHIELD = value;
				if(differ) {
					GameGlobalEventDispatcher.Instance.dispatchEvent("playerMaxShieldWasChanged");
				}
			}
		}
		
		/// <summary>
		/// Sets the power through setShieldValue without sound, then sets the maximum. It skips the
		/// public setter, so no BulletMaker refresh and no playerShieldWasChanged event fire.
		/// </summary>
		public static void initialize(float val) {
			setShieldValue(val, false);
			MAX_SHIELD = val;
		}
		
		/// <summary>
		/// A shield counts as present only at 1 or more, so a remaining power of 0.5 gives
		/// PLAYER_HAS_SHIELD false. The power itself is still stored as 0.5. GameStatsManager is
		/// updated on every call.
		/// </summary>
		private static void setShieldValue(float val, bool playSound = true) {
			PLAYER_HAS_SHIELD = val >= 1f;
			_PLAYERS_CURRENT_SHIELD_POWER = val;
			GameStatsManager.getInstance().updateInGameResources(PLAYER_HAS_SHIELD, true);
			GameStatsManager.getInstance().setTheShield(PLAYER_HAS_SHIELD, playSound, true);
		}
	}
	
	public static class EnviroColorAndLight {
		public static Color AMBIENT_COLOR_FULL_INTENSITY = new Color(0.73f, 0.83f, 0.93f);
		
		public static float MIN_SUN_INTENSITY = 0.4f;
		public static float MAX_SUN_INTENSITY = 1.2f;
		
		public static float MIN_AMBIENT_INTENSITY = 1f;
		public static float MAX_AMBIENT_INTENSITY = 2f;
		
		public static float GODRAYS_TWEEN_SPEED_FADIN_ON_START = 3.5f;
	}
	
	/// <summary>
	/// Integer codes stored in TYPE_OF_LIGHT.
	/// </summary>
	public static class EnviroEffects {
		public const int NOTHING = 0;
		public const int DUST = 1;
		public const int DUST_WITH_SPARKS = 2;
		public const int SNOW = 3;
		public const int SNOW_WITH_WIND = 4;
	}
	
	public static class EnvironmentSettings {
		public const int OUTLAND_01 = 0;
		public const int DRIED_OCEAN_01 = 1;
		
		public const int OUTLAND_COLOR_HARMONY = 2;
		public const int OUTLAND_DARKER_MOOD = 3;
		public const int OUTLAND_DARK_MOOD = 4;
		public const int OUTLAND_NIGHT = 5;
	}
	
	public static class GUIPopups {
		public const float ALPHA_SPEED = 0.015f;
	}
	
	/// <summary>
	/// Per-level energy, score, drain-combo and loot counters. Most backing fields are sFloat or
	/// sInt and are read through conversion to float or int. Several setters dispatch events only
	/// when the integer part changes.
	/// </summary>
	public static class LevelStats {
		
		private static sFloat _ENERGY = 50f;
		private static sFloat _MAX_ENERGY = 900f;
		
		public static int MAX_ROBOT_NUMBER = 0;
		
		public static float ENERGY_LOW_LEVEL_ALARM = 25f;
		public static int LOOT_STILL_NOT_EXPLORED = 5;
		
		private static sFloat _BONUS_SCORE = 9000f;
		private static sFloat _BONUS_DECREASE_VALUE = 500f;
		
		public static float BONUS_TIME_UNIT = 1f;
		public static bool BONUS_ENABLED = true;
		

		
		/// <summary>
		/// Each read draws a new random value between MIN_LOOT_TO_FIND and MAX_LOOT_TO_FIND. A
		/// caller that needs one stable amount must read it once and keep it.
		/// </summary>
		public static int LOOT_TO_FIND {
			get {
				return NGUITools.RandomRange(MIN_LOOT_TO_FIND, MAX_LOOT_TO_FIND); 
			}
		}
		

		public static bool PLAYER_USE_DRAIN = false;
		
		public static int MAX_LOOT_TO_FIND = 0;
		public static int MIN_LOOT_TO_FIND = 0;
		public static int LOOT_FOUND = 0;
		
		
		private static bool _DRAIN_COMBO_ACTIVE = false;
		/// <summary>
		/// On a real change, this stores the flag and fires playerDrainModeWasChanged. It then
		/// moves any positive DRAIN_SCORE_WITHOUT_COMBO into SCORE and reports that amount. For
		/// example, with 120 pending, SCORE grows by 120 and drainWithoutComobFinished carries 120.
		/// If the dispatcher is null, the flag is still stored but the pending score stays where it
		/// is.
		/// </summary>
		public static bool DRAIN_COMBO_ACTIVE {
			get {
				return _DRAIN_COMBO_ACTIVE;
			}
			private set {
				if(_DRAIN_COMBO_ACTIVE != value) {
					_DRAIN_COMBO_ACTIVE = value;
					GameGlobalEventDispatcher eventDispatcher = GameGlobalEventDispatcher.Instance;
					if(eventDispatcher == null) {
						return;
					}
					
					eventDispatcher.dispatchEvent("playerDrainModeWasChanged");
					
					float scoreWithoutCombo = DRAIN_SCORE_WITHOUT_COMBO;
					if(scoreWithoutCombo > 0) {
						SCORE += scoreWithoutCombo;
						DRAIN_SCORE_WITHOUT_COMBO = 0;
						
						CustomEvent evt = new CustomEvent("drainWithoutComobFinished");
						evt.addData(scoreWithoutCombo);
						eventDispatcher.dispatchEvent(evt);
					}
				}
			}
		}
		
		private static sInt _DRAIN_COMBO_MULTIPLIER = 0;
		public static int DRAIN_COMBO_MULTIPLIER {
			get {
				return _DRAIN_COMBO_MULTIPLIER;
			}
		}
		
		private static sFloat _HIGHEST_DRAIN_SCORE = 0;
		public static float HIGHEST_DRAIN_COMBO_SCORE {
			get {
				return _HIGHEST_DRAIN_SCORE;
			}
		}
		
		private static sInt _HIGHEST_DRAIN_COMBO_MULTIPLIER = 0;
		public static int HIGHEST_DRAIN_COMBO_MULTIPLIER {
			get {
				return _HIGHEST_DRAIN_COMBO_MULTIPLIER;
			}
		}
		
		private static sFloat _TOTAL_DRAIN_SCORE = 0;
		public static float TOTAL_DRAIN_SCORE {
			get {
				return _TOTAL_DRAIN_SCORE;
			}
		}
		
		public static float DRAIN_TIME = 0;
		public static float DRAIN_TIME_DELAY = 0;
		
		/// <summary>
		/// Writes the backing fields directly, so none of the individual setters' events or the
		/// drain flush run. It then fires the three score events once each, using the dispatcher
		/// without a null check.
		/// </summary>
		public static void resetScore() {
			_INIT_SCORE = 0;
			_SCORE = 0;
			_DRAIN_SCORE = 0;
			_DRAIN_SCORE_WITHOUT_COMBO = 0;
			PLAYER_USE_DRAIN = false;
			_DRAIN_COMBO_ACTIVE = false;
			_DRAIN_COMBO_MULTIPLIER = GamePlay.Score.DRAIN_COMBO_MULTIPLIER_INIT_VALUE;
			_HIGHEST_DRAIN_SCORE = 0;
			_HIGHEST_DRAIN_COMBO_MULTIPLIER = 0;
			_TOTAL_DRAIN_SCORE = 0;
			LOOT_FOUND = 0;
			MAX_ROBOT_NUMBER = 0;
			
			GameGlobalEventDispatcher eventDispatcher = GameGlobalEventDispatcher.Instance;
			eventDispatcher.dispatchEvent("playerScoreWasChanged");
			eventDispatcher.dispatchEvent("playerScoreForDrainWasChanged");
			eventDispatcher.dispatchEvent("playerDrainComboMultiplierWasChanged");
		}
		
		/// <summary>
		/// differ compares the old integer part with the requested value, not with the stored one,
		/// and is computed before the store. For example, 50.7 set to 50.2 is stored, but no
		/// refresh or event fires. Under GOD_MODE, 100 is stored whatever is passed.
		/// </summary>
		public static float ENERGY {
			get {
				return _ENERGY;
			}
			set {
				bool differ = (((int)(float)_ENERGY) != ((int)value));
				_ENERGY = (GameGlobalVariables.Cheats.GOD_MODE ? 100f : value);
				if(differ) {
					BulletMaker.getInstance ().updateCurrentFloatingInfo();
					BulletMaker.getInstance ().checkAndShowEnergyInfo(true, false);
					GameStatsManager.getInstance().updateInGameResources(Shield.PLAYER_HAS_SHIELD, true);
					GameGlobalEventDispatcher.Instance.dispatchEvent("playerEnergyWasChanged");
				}
			}
		}
		
		/// <summary>
		/// Truncates toward zero, so 0.9 energy already counts as none.
		/// </summary>
		public static bool playerHas0Energy() {
			return (((int)ENERGY) < 1);
		}
		
		
		/// <summary>
		/// Unlike ENERGY, this fires playerMaxEnergyWasChanged on every assignment.
		/// </summary>
		public static float MAX_ENERGY {
			get {
				return _MAX_ENERGY;
			}
			set {
				_MAX_ENERGY = value;
				GameGlobalEventDispatcher.Instance.dispatchEvent("playerMaxEnergyWasChanged");
			}
		}
		
		/// <summary>
		/// Restarts both combo timers on every call and returns true only when a new combo starts.
		/// While a combo is active, the multiplier grows by the increment and is clamped to the
		/// maximum. For example, if the increment were 2 and the maximum 5, a multiplier of 4 would
		/// become 6 and then 5. At the maximum, nothing changes and no event fires.
		/// </summary>
		public static bool IncreaseDrainComboMultiplier() {
			
			DRAIN_TIME = GamePlay.Score.DRAIN_COMBO_TIMER;
			DRAIN_TIME_DELAY = GamePlay.Score.DRAIN_COMBO_TIMER_DELAY;
			if(_DRAIN_COMBO_ACTIVE) {
				int drainComboMultiplier = _DRAIN_COMBO_MULTIPLIER;
				if(drainComboMultiplier < GamePlay.Score.DRAIN_COMBO_MULTIPLIER_MAX_VALUE) {
					drainComboMultiplier += GamePlay.Score.DRAIN_COMBO_MULTIPLIER_VALUE_INCREMENT;
					if(drainComboMultiplier > GamePlay.Score.DRAIN_COMBO_MULTIPLIER_MAX_VALUE) {
						drainComboMultiplier = GamePlay.Score.DRAIN_COMBO_MULTIPLIER_MAX_VALUE;
					}
					_DRAIN_COMBO_MULTIPLIER = drainComboMultiplier;
					GameGlobalEventDispatcher.Instance.dispatchEvent("playerDrainComboMultiplierWasChanged");
				}
				return false;
			} else {
				_DRAIN_COMBO_MULTIPLIER = GamePlay.Score.DRAIN_COMBO_MULTIPLIER_INIT_VALUE;
				// Starting the combo through the property fires the drain-mode event and flushes
				// any pending non-combo drain score into SCORE.
				DRAIN_COMBO_ACTIVE = true;
				GameGlobalEventDispatcher.Instance.dispatchEvent("playerDrainComboMultiplierWasChanged");
				return true;
			}
		}
		
		/// <summary>
		/// Adds the percentage share of the kill score, rounded up and never negative. For example,
		/// if the percentage were 0.1, a kill score of 253 would give 25.3, which becomes 26. It
		/// goes through the DRAIN_SCORE setter, so playerScoreForDrainWasChanged fires.
		/// </summary>
		public static void AddDrainScoreForKill(float score) {
			DRAIN_SCORE += Mathf.Max(0, Mathf.Ceil(score * GamePlay.Score.PERCENT_OF_KILL_SCORE_TO_ADD_TO_COMBO_SCORE_FOR_COMBO_BEGINING));
		}
		
		/// <summary>
		/// Multiplies the accumulated drain score by the current multiplier, records new highs,
		/// clears both and adds the result to SCORE. For example, a drain score of 40 with
		/// multiplier 3 gives 120. Clearing the combo through DRAIN_COMBO_ACTIVE also flushes the
		/// non-combo drain score. Without an active combo, it returns 0 and changes nothing.
		/// </summary>
		public static float FinalizeDrainComboAndGetFinalComboScore() {
			if(_DRAIN_COMBO_ACTIVE) {
				int drainComboMultiplier = _DRAIN_COMBO_MULTIPLIER;
				float finalScore = ((float)_DRAIN_SCORE * drainComboMultiplier);
				if(((float)_HIGHEST_DRAIN_SCORE) < finalScore) {
					_HIGHEST_DRAIN_SCORE = finalScore;
				}
				if(((int)_HIGHEST_DRAIN_COMBO_MULTIPLIER) < drainComboMultiplier) {
					_HIGHEST_DRAIN_COMBO_MULTIPLIER = drainComboMultiplier;
				}
				// The DRAIN_SCORE setter adds any decrease to _TOTAL_DRAIN_SCORE, so zeroing here
				// adds the drain score before it was multiplied, 40 in the example, to the total.
				DRAIN_SCORE = 0;
				// Set to 0 rather than the initial value. The next IncreaseDrainComboMultiplier
				// finds the combo inactive and restores the initial value.
				_DRAIN_COMBO_MULTIPLIER = 0;
				SCORE += finalScore;
				DRAIN_COMBO_ACTIVE = false;
				
				if(finalScore > 0) {
					CustomEvent evt = new CustomEvent("drainComboFinished");
					evt.addData(finalScore);
					if(GameGlobalEventDispatcher.Instance != null) {
						GameGlobalEventDispatcher.Instance.dispatchEvent(evt);
					}
				}
				return finalScore;
			} else {
				return 0;
			}
		}
		
		
		private static sFloat _SCORE = 0;
		/// <summary>
		/// Fires playerScoreWasChanged on every assignment, when the dispatcher exists.
		/// </summary>
		public static float SCORE {
			get {
				return _SCORE;
			}
			set {
				_SCORE = value;
				if(GameGlobalEventDispatcher.Instance != null) {
					GameGlobalEventDispatcher.Instance.dispatchEvent("playerScoreWasChanged");
				}
			}
		}

		private static sFloat _INIT_SCORE = 0;
		/// <summary>
		/// Fires no event. resetAllStaticVariables rolls SCORE back to this value on a restart.
		/// </summary>
		public static float INIT_SCORE {
			get {
				return _INIT_SCORE;
			}
			set {
				_INIT_SCORE = value;
			}
		}
		
		private static sFloat _DRAIN_SCORE = 0;
		/// <summary>
		/// Any decrease, including zeroing, is added to _TOTAL_DRAIN_SCORE. Increases are not
		/// counted. The change event fires on every assignment.
		/// </summary>
		public static float DRAIN_SCORE {
			get {
				return _DRAIN_SCORE;
			}
			set {
				float diff = ((float)_DRAIN_SCORE - value);
				_DRAIN_SCORE = value;
				
				if(diff > 0) {
					_TOTAL_DRAIN_SCORE += diff;
				}
				if(GameGlobalEventDispatcher.Instance != null) {
					GameGlobalEventDispatcher.Instance.dispatchEvent("playerScoreForDrainWasChanged");
				}
			}
		}
		
		private static sFloat _DRAIN_SCORE_WITHOUT_COMBO = 0;
		/// <summary>
		/// Fires no event. The stored amount moves into SCORE the next time DRAIN_COMBO_ACTIVE
		/// changes.
		/// </summary>
		public static float DRAIN_SCORE_WITHOUT_COMBO {
			get {
				return _DRAIN_SCORE_WITHOUT_COMBO;
			}
			set {
				_DRAIN_SCORE_WITHOUT_COMBO = value;
			}
		}
		
		
		/// <summary>
		/// Returns true only when this hit takes the player's energy from above zero to death.
		/// Shield power absorbs damage first, then melee or ranged protection reduces it, then
		/// energy pays the rest. Example: 7.6 points become 7. A shield of 3.5 has a fraction, so
		/// the hit becomes 8, and the shield falls to 0 leaving 4.5. Melee protection of 2 leaves
		/// 2.5, and 10 energy becomes 7.5, so the result is false.
		/// </summary>
		public static bool TakeDamage(float points, bool meele = false, bool ranged = false, bool pExactPointsValue = false) {
			if(GameGlobalVariables.Cheats.GOD_MODE_REVIVE) {
				return false;
			}
			
			// Unless the exact value is requested, damage is floored and raised to at least 1, so
			// 0.3 still costs 1.
			if(!pExactPointsValue) {
				points = Mathf.Floor(points);
				if(points < 1) {
					points = 1;
				}
			}
			
			float playerShieldPower = GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER;
			if(playerShieldPower > 0) {
				// A fractional shield adds one point to the hit, so partial shield power cannot
				// absorb a hit on its own fraction.
				if(((playerShieldPower % 1) > 0) && !pExactPointsValue) {
					points += 1;
				}
				// A shield strictly larger than the hit absorbs all of it and ends the call. An
				// equal shield is drained to 0, and the damage left over is 0.
				if(playerShieldPower > points) {
					GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER = (playerShieldPower - points);
					return false;
				} else {
					points -= playerShieldPower;
					GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER = 0;
				}
			}
			
			// Protection applies only to hits above 1 point and never lowers them below 1. Both
			// reductions can apply to the same hit.
			if(meele && points > 1) {
				points -= DevicesLevelValues.PROTECTION_POWER_MELEE;
				if(points < 1) {
					points = 1;
				}
			}
			
			if(ranged && points > 1) {
				points -= DevicesLevelValues.PROTECTION_POWER_RANGED;
				if(points < 1) {
					points = 1;
				}
			}
			
			// Reached with 0 when the shield exactly matched an exact-value hit; no energy is lost
			// then.
			if(points <= 0) {
				return false;
			}
			
			float energy = ENERGY;
			// With energy already at 0 or below, nothing is recorded and false is returned, so a
			// dead player is not killed a second time.
			if(energy > 0) {
				JSCallControl.statistics.playerHasBeenDamaged = true;
				energy -= points;
				
				// Truncation decides death. For example, 0.6 energy left counts as dead, ENERGY is
				// set to 0 and the death statistic is recorded.
				if(((int)energy) > 0) {
					ENERGY = energy;
					return false;
				} else {
					ENERGY = 0;
					JSCallControl.statistics.playerHasDied();
					
					return true;
				}
			}
			
			return false;
		}
		
		public static float BONUS_SCORE {
			get {
				return _BONUS_SCORE;
			}
			set {
				_BONUS_SCORE = value;
			}
		}
		
		public static float BONUS_DECREASE_VALUE {
			get {
				return _BONUS_DECREASE_VALUE;
			}
			set {
				_BONUS_DECREASE_VALUE =  value;
			}
		}
		
		/// <summary>
		/// Must stay in ascending order, because ACHIVED_STARS stops at the first threshold not yet
		/// reached.
		/// </summary>
		public static readonly float[] STARS_SCORE_THRESHOLD = new float[] {
			5000f,
			10000f,
			50000f
		};
		
		/// <summary>
		/// Counts the thresholds the score has reached. For example, 12000 stops at index 2 and
		/// gives 2 stars. 50000 or more passes all three and gives 3, and below 5000 gives 0.
		/// </summary>
		public static int ACHIVED_STARS {
			get {
				float score = _SCORE;
				for(int i = 0, n = STARS_SCORE_THRESHOLD.Length; i < n; ++i) {
					if(score < STARS_SCORE_THRESHOLD[i]) {
						return i;
					}
				}
				return STARS_SCORE_THRESHOLD.Length;
			}
		}
	}
	
	public static class GUIVariables {

		/// <summary>
		/// Loaded by Resources.Load when GUIVariables is first used, and null if no asset exists at
		/// that path.
		/// </summary>
		public static GUISkin CUSTOM_GUI_SKIN = (GUISkin)Resources.Load( "GUI/Skins/Amiga500GUISkin");

		public static float SHOW_ENERGY_TEXTURE_TIME = 0.7f;
		public static float START_ENERGY_BAR_X = -163;
		public static float END_ENERGY_BAR_X = 128;
		
		public static float SCORE_TEXT_FADE_OUT_SPEED = 1.6f;
		public static float SCORE_TEXT_GO_UP_SPEED = 0.7f;
		public static float SCORE_TEXT_LIFE_TIME = 3f;
		
	}
	
	public static class WaterMines {
		public static float GENERAL_TILE_DISTANCE_MULTIPLIER_FOR_WATERMINES_CIRCLE = 18;
		
		public static Color MINUS_COLOR_ALPHA_FOR_WATER_SPHERE = new Color(0f, 0f, 0f, 0.62f);
	}
	
	public static class ActiveWeapons {
		
		public static bool EARTH_IS_ACTIVE_FOR_GAMEPLAY = true;
		public static bool FIRE_IS_ACTIVE_FOR_GAMEPLAY = true;
		public static bool WATER_IS_ACTIVE_FOR_GAMEPLAY = true;
		public static bool WIND_IS_ACTIVE_FOR_GAMEPLAY = true;
		
		/// <summary>
		/// Only DRAIN and CRYSTAL give false, so NO_WEAPON counts as elemental here.
		/// </summary>
		public static bool isElementalWeaponActive
		{
			get {
				return !(GameGlobalVariables.WEAPON_MODE == WeaponModes.DRAIN || GameGlobalVariables.WEAPON_MODE == WeaponModes.CRYSTAL);
			}
		}
		
		/// <summary>
		/// Any mode not listed, including NO_WEAPON, throws instead of returning false.
		/// </summary>
		public static bool isWeaponAvailable(WeaponModes weaponMode) {
			switch(weaponMode) {
			case WeaponModes.EARTH:
				return EARTH_IS_ACTIVE_FOR_GAMEPLAY;
				
			case WeaponModes.FIRE:
				return FIRE_IS_ACTIVE_FOR_GAMEPLAY;
				
			case WeaponModes.WATER:
				return WATER_IS_ACTIVE_FOR_GAMEPLAY;
				
			case WeaponModes.WIND:
				return WIND_IS_ACTIVE_FOR_GAMEPLAY;
			
			case WeaponModes.CRYSTAL:
				return true;
				
			case WeaponModes.DRAIN:
				return true;
			}
			throw new Exception("Not supported weapon mode.");
		}
		
		/// <summary>
		/// Copies all four switches from DevicesLevelValues before a single
		/// activeWeaponGlobalWasChanged event.
		/// </summary>
		public static void update() {
			FIRE_IS_ACTIVE_FOR_GAMEPLAY = DevicesLevelValues.FIRE_SWITCH;
			WIND_IS_ACTIVE_FOR_GAMEPLAY = DevicesLevelValues.WIND_SWITCH;
			WATER_IS_ACTIVE_FOR_GAMEPLAY = DevicesLevelValues.WATER_SWITCH;
			EARTH_IS_ACTIVE_FOR_GAMEPLAY = DevicesLevelValues.EARTH_SWITCH;
			
			GameGlobalEventDispatcher.Instance.dispatchEvent("activeWeaponGlobalWasChanged");
		}
		
		/// <summary>
		/// Chooses the weapon to use under the current device switches. It keeps WEAPON_MODE when
		/// that weapon is still enabled, and otherwise falls back in the order FIRE, WIND, WATER,
		/// EARTH. For example, with fire off, wind on and current mode WATER enabled, it returns
		/// WATER, while current mode CRYSTAL gives WIND. With all four off, it returns NO_WEAPON.
		/// </summary>
		public static WeaponModes cheakIfNoDeivceActiveAndReturnWeaponID() {
			
			if(!FIRE_IS_ACTIVE_FOR_GAMEPLAY && !WIND_IS_ACTIVE_FOR_GAMEPLAY && !WATER_IS_ACTIVE_FOR_GAMEPLAY && !EARTH_IS_ACTIVE_FOR_GAMEPLAY) {
				return WeaponModes.NO_WEAPON;
				
			} else {
				
				if(!FIRE_IS_ACTIVE_FOR_GAMEPLAY) {
					if(!WIND_IS_ACTIVE_FOR_GAMEPLAY) {
						if(!WATER_IS_ACTIVE_FOR_GAMEPLAY) {
							if(!EARTH_IS_ACTIVE_FOR_GAMEPLAY) {
								return WeaponModes.NO_WEAPON;
							} else {
								return WeaponModes.EARTH;
							}
						} else {
							if(GameGlobalVariables.WEAPON_MODE == WeaponModes.EARTH && EARTH_IS_ACTIVE_FOR_GAMEPLAY) {
								return WeaponModes.EARTH;
							} else {
								return WeaponModes.WATER;
							}
						}
					} else {
						if(GameGlobalVariables.WEAPON_MODE == WeaponModes.WATER && WATER_IS_ACTIVE_FOR_GAMEPLAY) {
							return WeaponModes.WATER;
						} else {
							if(GameGlobalVariables.WEAPON_MODE == WeaponModes.EARTH && EARTH_IS_ACTIVE_FOR_GAMEPLAY) {
								return WeaponModes.EARTH;
							} else {
								return WeaponModes.WIND;
							}
						}
					}
				} else {
					// With fire enabled, a current WIND, WATER or EARTH that is also enabled is
					// kept. Any other mode, such as CRYSTAL or DRAIN, falls back to FIRE.
					if(GameGlobalVariables.WEAPON_MODE == WeaponModes.WIND && WIND_IS_ACTIVE_FOR_GAMEPLAY) {
						return WeaponModes.WIND;
					} else {
						if(GameGlobalVariables.WEAPON_MODE == WeaponModes.WATER && WATER_IS_ACTIVE_FOR_GAMEPLAY) {
							return WeaponModes.WATER;
						} else {
							if(GameGlobalVariables.WEAPON_MODE == WeaponModes.EARTH && EARTH_IS_ACTIVE_FOR_GAMEPLAY) {
								return WeaponModes.EARTH;
							} else {
								return WeaponModes.FIRE;
							}
						}
					}
				}
			}
			
		}
		
	}
	
	public static class Colors {
		public const string COLOR_PROPERTY_NAME = "_OutlineColor";
		public static Color LIGHT_BLUE_COLOR = new Color(0f, 0.5f, 1f, 1f);
		public static Color RED_COLOR = new Color(1f, 0.2f, 0.2f, 1f);
		public static Color PINKY_COLOR = new Color(1f, 0.5f, 0.5f, 1f);
		
		public static Color GENERATOR_IDLE = new Color(0.65f, 0.65f, 0.65f, 1f);
		public static Color ROBOT_IDLE = new Color(0.66f, 0.13f, 0f, 0.63f);
		public static Color OBJECTS_IDLE = new Color(1f, 1f, 1f, 1f);
		
		public static Color LINE_OF_SIGHT_IDLE = new Color(0.2f, 1f, 0f, 0f);
		public static Color LINE_OF_SIGHT_ENEMY = new Color(1f, 0.2f, 0.1f, 0f);
		public static Color LINE_OF_SIGHT_SEEKING = new Color(1f, 0.7f, 0.1f, 0f);
		public static Color LINE_OF_SIGHT_OIL = new Color(0.5f, 0.5f, 0.5f, 0f);
		
		public static Color PROGRESS_BAR_IDLE = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public static Color PROGRESS_BAR_ALARM = new Color(1f, 0.1f, 0.1f, 0.5f);
		
		public static Color GRID_LIGHT_WALK = new Color(1f, 1f, 1f, 0.5f);
		public static Color GRID_LIGHT_NO_SIGN = new Color(0f, 0f, 0f, 0f);
		
		public static Color OIL_DESELECTED = new Color(1f, 1f, 1f, 1f);
		public static Color OIL_SELECTED = new Color(1f, 1f, 1f, 1f);
    }
	
	/// <summary>
	/// Shader.Find runs when Shaders is first used and yields null for a shader that is not
	/// available in the build. Both SHADER_ON_MOUSE_OVER and GLOW_WHEN_OBJECT_IS_LIFTED_BY_WIND
	/// look up the same shader name.
	/// </summary>
	public static class Shaders {
		public static Shader SHADER_ON_MOUSE_OVER = Shader.Find("ToonSelectedObject");
		public static Shader SHADER_IDLE = Shader.Find("Mobile/Diffuse");
		public static Shader SHADER_IDLE_ROBOTS = Shader.Find("Custom/RobotShieldImplosion_alt");
		public static Shader SHADER_LOS_TRANSPARENT_TILE = Shader.Find("Transparent/Diffuse");
		public static Shader SHADER_DISOLVE = Shader.Find("Custom/Dissolve");

		public static Shader GLOW_WHEN_OBJECT_IS_LIFTED_BY_WIND = Shader.Find("ToonSelectedObject");
	}
	
	public static class CameraValues {
		/// <summary>
		/// Left at Vector3.zero until something assigns it.
		/// </summary>
		public static Vector3 DISTANCE;
		public static float DEBUG_DISTANCE = 4f;
    }
}
