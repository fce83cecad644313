/*
 * Builds a playable level from a level dictionary keyed by Int2 cells, and keeps the per-level
 * occupancy grids that gameplay queries afterwards. loadLevelRemote collects the asset and texture
 * IDs the level needs and asks ExternalAssetsController to fetch the missing ones. Once they
 * exist, loadLevelAssetsAlreadyExist applies the general-settings row at (-1, -1), sizes the
 * GroundLevel list and creates every grid object through readAndCreateObject and createObject.
 * iStartGame then places decoration, and startGame binds triggers, builds A* data and handles the
 * briefing. The GroundLevel list, the static prefabs and many GameGlobalVariables fields are
 * shared state, so these steps must run in this order before the tile queries at the end give
 * meaningful answers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using FAssert;
using System.Linq;

public class LevelGridControl : FMonoBehaviour {
	/// <summary>
	/// Static prefabs loaded in Awake and set to null in OnDestroy, so they can only be used while
	/// this component is alive; being static, every reader sees the same reference.
	/// </summary>
	public static UnityEngine.GameObject soundsPrefab;
	public static UnityEngine.GameObject hitZonePrefab;
	
	/// <summary>
	/// Scratch rotation. Awake sets it to the quaternion (0, 1, 0, 0), a half turn about Y, and
	/// createObject overwrites it with each prefab's rotation just before instantiating.
	/// </summary>
	private UnityEngine.Quaternion _startRotation;
	
	public UnityEngine.GameObject[] gameElements;
	
	public ExternalAssetsController externalAssetsController = new ExternalAssetsController();
	
	public static readonly string[] BROKEN_SHADER_NAMES = {
		"Particles/Additive", "Particles/Alpha Blended", "Transparent/Cutout/Soft Edge Unlit"
	};
	
	public const string INTERACTIVE_OBJECTS_ADDED_TO_MAP_EVENT = "interactive_objects_added_to_map_event";
	
	/// <summary>
	/// One GroundLevel per vertical level, where the list index is the level number passed to
	/// getGroundLevel. initLevelGrid creates the list and OnDestroy releases it.
	/// </summary>
	private List<GroundLevel> _groundLevels;
	
	/// <summary>
	/// World-space height between stacked levels: an object on level 2 sits 2 * 5 = 10 units above
	/// its level-0 height in createObject and in revivePlayerAtPostion.
	/// </summary>
	public const float OFFSET_BETWEEN_LEVELS = 5.0f;
	public static float CURRENT_LEVEL_ADD_Y = 0.1f;
	
	private GridControl gridControl;
	
	private UnityEngine.Transform _player;
	public LevelFileDBControl levelFileDBControl;
	public List<SoundFxAndVolume> audiosFx;
	
	public string levelName;
	
	private static LevelGridControl _meInstance;
	
	/// <summary>
	/// Resolves the component from the main game object on the first call and caches it; returns
	/// null while Main.GetMainGameObject() yields nothing.
	/// </summary>
	public static LevelGridControl getInstance() {
		if (_meInstance == null && Main.GetMainGameObject()) {
			_meInstance = Main.GetMainGameObject().GetComponent<LevelGridControl>();
		}
		return _meInstance;
	}
	
	private AsyncEnemyCallsController _asyncEnemyCallsController;
	
	/// <summary>
	/// Lets each ground level release its contents through onDestroy and skips null entries. The
	/// list itself is kept, so getGroundLevels still returns the same levels afterwards.
	/// </summary>
	public void destroyObjects() {
		if (_groundLevels == null) {
			return;
		}
		
		foreach (GroundLevel groundLevel in _groundLevels) {
			if (groundLevel != null) {
				groundLevel.onDestroy();
			}
		}
	}
	
	/// <summary>
	/// Resources are loaded here, before any level is built, because loadDecoObjects reads
	/// _fireSoundsPrefab and _fireLoopSounds. The player transform is cached now, so
	/// Main.GetPlayer() must already return the player when this component wakes.
	/// </summary>
	private void Awake() {
		externalAssetsController.initUrlToPrefabsAccordingToEnvironment();
		gridControl = GridControl.getInstance();
		_fireSoundsPrefab = UnityEngine.Resources.Load("Sounds/SoundsFire") as UnityEngine.GameObject;
		// Three loop clips; loadDecoObjects picks one of them at random for each fire object it
		// places.
		_fireLoopSounds = new UnityEngine.AudioClip[3];
		_fireLoopSounds[0] = UnityEngine.Resources.Load("Sounds/Fire/fire-loop") as UnityEngine.AudioClip;
		_fireLoopSounds[1] = UnityEngine.Resources.Load("Sounds/Fire/fire-loop2") as UnityEngine.AudioClip;
		_fireLoopSounds[2] = UnityEngine.Resources.Load("Sounds/Fire/fire-loop3") as UnityEngine.AudioClip;
		
		_asyncEnemyCallsController = AsyncEnemyCallsController.getInstance();
		soundsPrefab = UnityEngine.Resources.Load("Sounds/WindReactAndPushSounds/Sounds") as UnityEngine.GameObject;
		hitZonePrefab = UnityEngine.Resources.Load("HitZone/HitZone") as UnityEngine.GameObject;
		
		_startRotation = new UnityEngine.Quaternion(0, 1, 0, 0);
		
		_player = Main.GetPlayer().transform;
	}
		
	/// <summary>
	/// Sorts the caller's array in place, then appends each value followed by ", ". For example [3,
	/// 1] becomes "1, 3, " with a trailing separator, and an empty array gives an empty string.
	/// </summary>
	private string sortAndDisplayNewArray(int[] pArray) {
		Array.Sort(pArray);
		string lOutstring = string.Empty;
		for (int i = 0;i < pArray.Length; ++i) {
			lOutstring = lOutstring + pArray[i] + ", ";
		}
		return lOutstring;
	}
	
	/// <summary>
	/// Drops references to loaded resources and lists. The static prefabs are cleared too, so any
	/// code reading soundsPrefab or hitZonePrefab afterwards sees null until another Awake runs.
	/// </summary>
	private void OnDestroy() {
		_fireSoundsPrefab = null;
		_fireSoundsInstant = null;
		_fireLoopSounds = null;
		soundsPrefab = null;
		hitZonePrefab = null;
		
		if (audiosFx != null) {
			audiosFx.Clear();
		}
		
		if (_groundLevels != null) {
			_groundLevels.Clear();
		}
		_groundLevels = null;
		
		gameElements = null;
		gridControl = null;
		_asyncEnemyCallsController = null;
	}
	
	public List<GroundLevel> getGroundLevels() {
		return _groundLevels;
	}
	
	/// <summary>
	/// Returns null for an index outside 0..Count-1. With three levels, 0 to 2 return a GroundLevel
	/// and 3 or -1 return null, so callers that dereference the result must pass a valid level.
	/// </summary>
	public GroundLevel getGroundLevel(int pLevel) {
		if (!valueIsInRangeOfLevels(pLevel))
			return null;
		
		return _groundLevels[pLevel];
	}
	
	public bool valueIsInRangeOfLevels(int pLevel) {
		if (_groundLevels == null) {
			return true;
		}
		return pLevel > -1 && pLevel < _groundLevels.Count;
	}
	
	/// <summary>
	/// Finds the grid cells an object covers. An object without MBInteractiveObject counts as one
	/// cell at its rounded x and z on the player's current level, e.g. position (3.6, y, 7.2) gives
	/// x 4 and z 7. Otherwise the GroundLevel of the object's own level computes the footprint.
	/// </summary>
	public Int3[] getAllTakenFields(UnityEngine.GameObject gObjectParam) {
		MBInteractiveObject mbInteractiveObject = gObjectParam.GetComponent<MBInteractiveObject>();
		if (mbInteractiveObject == null) {
			Int3 pos = new Int3(UnityEngine.Mathf.RoundToInt(gObjectParam.transform.position.x),
				this.gridControl.playerPosition[2], UnityEngine.Mathf.RoundToInt(gObjectParam.transform.position.z));
			Int3[] lIn3array1 = { pos };
			return lIn3array1;
		}
		int lLevel = mbInteractiveObject.getLevel();
		return getGroundLevel(lLevel).getAllTakenFields(gObjectParam);
	}
	
	/// <summary>
	/// Gives the same footprint as getAllTakenFields, but as int arrays ordered [x, z, y] from each
	/// Int3, so the last two components are swapped relative to the Int3 fields. The object must
	/// carry MBInteractiveObject, because its component is read without a null check.
	/// </summary>
	public int[][] getAllTakenFieldsIntArray(UnityEngine.GameObject gObjectParam) {
		int lLevel = gObjectParam.GetComponent<MBInteractiveObject>().getLevel();
		Int3[] pTakenFields = getGroundLevel(lLevel).getAllTakenFields(gObjectParam);
		
		List<int[]> lInt2TakenFields = new List<int[]>();
		for (int i = 0; i < pTakenFields.Length; i++) {
			lInt2TakenFields.Add(new int[3]);
			lInt2TakenFields[i][0] = pTakenFields[i].x;
			lInt2TakenFields[i][1] = pTakenFields[i].z;
			lInt2TakenFields[i][2] = pTakenFields[i].y;
		}
		
		return lInt2TakenFields.ToArray();
	}
	
	/// <summary>
	/// Sets the global bounds that isTileInsideLevel checks. Then it replaces the level list with
	/// pDepth new GroundLevels of width by length, each numbered by its index; the old list is
	/// dropped without calling destroyObjects.
	/// </summary>
	public void initLevelGrid(int width, int length, int pDepth) {
		GamePlay.Levels.LEVEL_01_X = width;
		GamePlay.Levels.LEVEL_01_Y = length;
		
		_groundLevels = new List<GroundLevel>(pDepth);
			
		Int2 lGridSize = new Int2(width, length);
		for (int i = 0; i < pDepth; i++) {
			_groundLevels.Add(new GroundLevel(lGridSize, i));
		}
	}
	
	/// <summary>
	/// Delegates entirely to LevelFileDBControl, which loads the level from its configuration.
	/// </summary>
	public void loadLevel(string fileName) {
		LevelFileDBControl.getInstance().loadFromDBWithConfigFile();
	}
	
	/// <summary>
	/// Entry point for a level dictionary. Returns true when assets must be downloaded first, in
	/// which case building continues from onCompleteAssetsLoading; returns false when the build
	/// coroutine has already been started. Key layout: (-1, -1) holds general settings, (-3, y)
	/// triggers, (-2, y) decoration, and grid objects sit either at (x, z) cells or, when GridY is
	/// present, in consecutive rows at (0, y).
	/// </summary>
	public bool loadLevelRemote(Dictionary<Int2, Dictionary<string, string>> data, bool isLoadedExternally = true) {
		// for offline play we do not use assets array, which includes external ids
		if (!isLoadedExternally) {
			StartCoroutine(loadLevelAssetsAlreadyExist(data, true));
			return false;
		}
		
		Dictionary<string, string> lGeneralInfo = data[new Int2(-1, -1)];
		
		// A GridY key marks a multi-level layout; the collection loops below and
		// loadLevelAssetsAlreadyExist both branch on it.
		bool lMultilevelingIsEnabled = lGeneralInfo.ContainsKey("GridY");
		
		bool lShouldCreateBriefing = false;
		
		int lCameraTutorial;
		// The setting is a bit mask decoded by PropertiesController.intToByteArray. A clear second
		// flag enables the briefing, and a missing or unparsable key leaves the briefing off.
		if (lGeneralInfo.ContainsKey("tutorial_camera_zoom_out_enable") && int.TryParse(lGeneralInfo["tutorial_camera_zoom_out_enable"], out lCameraTutorial)) {
			bool[] lFlags = PropertiesController.intToByteArray(lCameraTutorial);
			// inverted value!!!
			lShouldCreateBriefing = !lFlags[1];
		}
		
		int lMaxX = int.Parse(lGeneralInfo["GridX"]);
		int lMaxY = int.Parse(lGeneralInfo["GridZ"]);
		
		// Stored globally because startGame reads Briefing.BRIEFING_IS_ENABLED later to choose
		// between creating the briefing and releasing its lock.
		Briefing.BRIEFING_IS_ENABLED = lShouldCreateBriefing;
		
		// Rows (-3, y) hold the triggers, one a row, with the fields GameObjectDecoder names for
		// category 10; their avatars are queued with the textures below.
		List<Dictionary<string, string>> lTriggers = new List<Dictionary<string, string>>();
		// Stops at the first missing row index, so trigger rows must be numbered from 0 without
		// gaps.
		for (Int2 lTriggerRow = new Int2(-3, 0); data.ContainsKey(lTriggerRow); lTriggerRow.y++) {
			lTriggers.Add(data[lTriggerRow]);
		}
		TriggerController.getInstance().initTriggerController(lTriggers, lMultilevelingIsEnabled);
		
		// Try To Preload Model
		int objectID;
		// Asset IDs to download. Each ID is added at most once, and only when
		// ExternalAssetRepository does not already hold it.
		List<int> assetIdsToLoad = new List<int>();
		Int2 lCurrGridPos = new Int2(0, 0);
		
		// Single-level layouts store one cell per (x, z) inside GridX by GridZ, and every such key
		// is read directly, so the dictionary must contain all of them. Cells with IDs 9, 27, 29
		// or 1032 are skipped and never queued.
		if (!lMultilevelingIsEnabled) {
			for (int i = 0; i < lMaxX; i++) {
				lCurrGridPos.x = i;
				for(int j = 0; j < lMaxY; j++) {
					lCurrGridPos.y = j;
					
					lGeneralInfo = data[lCurrGridPos];
					
					if (lGeneralInfo == null || !lGeneralInfo.ContainsKey("ID")) {
						continue;
					}
					
					objectID = int.Parse(lGeneralInfo["ID"]);
					if (objectID == 9 || objectID == 27 || objectID == 29 || objectID == 1032) {
						continue;
					}
					
					// Here the TTL refresh comes before the duplicate check, so an ID used by
					// several cells is refreshed once per cell; -1 marks an empty cell.
					if (objectID != -1) {
						externalAssetsController.updateTTLForAsset(objectID);
					}
					
					if (objectID == -1 || assetIdsToLoad.Contains(objectID) || ExternalAssetRepository.contains(objectID)) {
						continue;
					}
					
					assetIdsToLoad.Add(objectID);
				}
			}
		} else {
			// Multi-level rows run (0, 0), (0, 1), ... up to the first missing index. y is
			// advanced before any continue, so skipped rows cannot stall the loop.
			while (data.ContainsKey(lCurrGridPos)) {
				lGeneralInfo = data[lCurrGridPos];
				lCurrGridPos.y++;
				
				if (lGeneralInfo == null || !lGeneralInfo.ContainsKey("ID")) {
					continue;
				}
				
				objectID = int.Parse(lGeneralInfo["ID"]);
				
				if (objectID == 9 || objectID == 27 || objectID == 29) {
					continue;
				}
				// Wave-of-hybrids objects queue the hybrid IDs listed in their second additional
				// parameter rather than their own ID.
				if (objectID == 1073)
				{
					List<int> hybridsId = InteractiveWaveOfHybrids.getIdsToLoadExternally(lGeneralInfo["simple_element_additional_parameter_02"]);
					foreach (int id in hybridsId) {
						if (assetIdsToLoad.Contains(id)) {
							continue;
						}
						externalAssetsController.updateTTLForAsset(id);
						if (ExternalAssetRepository.contains(id)) {
							continue;
						}
						appendAdditionalObjectForID(objectID, assetIdsToLoad);
						assetIdsToLoad.Add(id);
					}
				}
				else {
					appendAdditionalObjectForID(objectID, assetIdsToLoad);
					// Ambush objects likewise queue the hybrid IDs parsed from ambush_hybrids
					// instead of their own ID.
					if (objectID == PropertiesController.id_ambush) {
						int[] hybridsId = InteractiveAmbush.parseHybrids(lGeneralInfo["ambush_hybrids"], false);
						for (int i = 0; i < hybridsId.Length; i++) {
							if (assetIdsToLoad.Contains(hybridsId[i])) {
								continue;
							}
							externalAssetsController.updateTTLForAsset(hybridsId[i]);
							if (ExternalAssetRepository.contains(hybridsId[i])) {
								continue;
							}
							appendAdditionalObjectForID(objectID, assetIdsToLoad);
							assetIdsToLoad.Add(hybridsId[i]);
						}
					} else {
						// Unlike the single-level loop, the -1 and duplicate checks run before the
						// TTL refresh, so each ID is refreshed once.
						if (objectID == -1 || assetIdsToLoad.Contains(objectID)) {
							continue;
						}
						externalAssetsController.updateTTLForAsset(objectID);
						if (ExternalAssetRepository.contains(objectID)) {
							continue;
						}
						
						assetIdsToLoad.Add(objectID);
					}
				}
			}
		}
		
		// The level name keys the SpecificChanges lookups below, and iStartGame reads it outside
		// the bootstrapper flow.
		levelName = data[new Int2(-1, -1)]["level_name"];
		// Adding light map to main level pack
		string currentSlug = string.Empty;
		
		// The map slug is only looked up when the game started from the bootstrapper; otherwise it
		// stays empty.
		if (BootstrapperFlow.hasGameStartedFromBootstrapper) {
			midavik.Map map = Facade.InstanceFacade.data.dataProvider.Maps.getByMapId(Facade.InstanceFacade.data.cachedScreenData.data["chosenMap"] as string);
			currentSlug = map.slug;
		}
		
		// containsLightmaps returns false for any slug, so decoration rows at (-2, y) are scanned
		// here and their prefabs queued. Rows with fewer than four keys are skipped, and y is
		// advanced on every path.
		if (!containsLightmaps(currentSlug)) {
			lCurrGridPos = new Int2(-2, 0);
			while (data.ContainsKey(lCurrGridPos)) {
				lGeneralInfo = data[lCurrGridPos];
				if (lGeneralInfo == null || lGeneralInfo.Keys.Count < 4) {
					lCurrGridPos.y++;
					continue;
				}
				
				objectID = int.Parse(lGeneralInfo["ID"]);
				lCurrGridPos.y++;
				
				if (objectID == 27 || objectID == 29) { // exlude trap_unwakable
					continue;
				}
				
				if (objectID == -1 || assetIdsToLoad.Contains(objectID)) {
					continue;
				}
				
				externalAssetsController.updateTTLForAsset(objectID);
				
				if (ExternalAssetRepository.contains(objectID)) {
					continue;
				}
				assetIdsToLoad.Add(objectID);
			}
		}
		
		// Objects and textures that SpecificChanges lists for this level name are added on top of
		// those found in the grid.
		int[] lObjectsIdsToLoad = SpecificChanges.getListOfObjectsIdsRequiredToPlay(levelName);
		
		List<string> lTexturesIds = new List<string>();
		string[] texturesIds = SpecificChanges.getListOfTexturesIdsRequiredToPlay(levelName);
		// Textures already cached as trigger popup textures, or already listed, are skipped, so
		// each texture ID is requested at most once.
		foreach(string texturesId in texturesIds) {
			if (ExternalAssetRepository.getTriggerPopupTexture(texturesId) != null) {
				continue;
			}
			if (lTexturesIds.Contains(texturesId)) {
				continue;
			}
			lTexturesIds.Add(texturesId);
		}
		// avatarTexturesToLoad is filled by initTriggerController above, so that call must run
		// before this read.
		List<string> avatarTexturesToLoad = TriggerController.getInstance().avatarTexturesToLoad;
		foreach(string id in avatarTexturesToLoad) {
			if (ExternalAssetRepository.getTriggerPopupTexture(id) != null) {
				continue;
			}
			if (lTexturesIds.Contains(id)) {
				continue;
			}
			lTexturesIds.Add(id);
		}
		
		// Every required object gets its TTL refreshed, even when it is already queued or cached.
		foreach (int lObjectIdsToLoad in lObjectsIdsToLoad) {
			externalAssetsController.updateTTLForAsset(lObjectIdsToLoad);
			if (assetIdsToLoad.Contains(lObjectIdsToLoad) || ExternalAssetRepository.contains(lObjectIdsToLoad)) {
				continue;
			}
			assetIdsToLoad.Add(lObjectIdsToLoad);
		}
		
		// Listeners left from an earlier call are removed, so only the handler added below reacts
		// to this load's completion event.
		externalAssetsController.removeEventListeners();
		// Nothing to download: the build starts at once, the completion event is still dispatched
		// for other listeners, and JSCallControl is told everything is loaded.
		if (assetIdsToLoad.Count == 0 && lTexturesIds.Count == 0) {
			StartCoroutine(loadLevelAssetsAlreadyExist(data, true));
			externalAssetsController.dispatchEvent("on_assets_complete_loading");
			JSCallControl.getInstance().isEverythingLoaded = true;
			return false;
		}

		// onCompleteAssetsLoading removes itself when it fires, so it runs once per load.
		externalAssetsController.addEventListener("on_assets_complete_loading", onCompleteAssetsLoading);
		externalAssetsController.loadAssets(assetIdsToLoad, lTexturesIds, true);
		return true;
	}
	
	private bool containsLightmaps(string pSlug) {
		return false;
	}
	
	/// <summary>
	/// Adds extra asset IDs that an object ID depends on: ID 1031 pulls in 10001, added only if not
	/// already present. Other IDs add nothing.
	/// </summary>
	private void appendAdditionalObjectForID(int pID, List<int> pIdObjects) {
		switch (pID) {
		case 1031:
			if (!pIdObjects.Contains(10001)) {
				pIdObjects.Add(10001);
			}
			break;
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Unsubscribes first so the handler runs once. It then builds from
	/// LevelFileDBControl.loadedLevel rather than from the dictionary given to loadLevelRemote, so
	/// both must describe the same level.
	/// </summary>
	private void onCompleteAssetsLoading(CustomEvent e) {
		externalAssetsController.removeEventListener("on_assets_complete_loading", onCompleteAssetsLoading);
		StartCoroutine(loadLevelAssetsAlreadyExist(LevelFileDBControl.loadedLevel, true));
		return;
	}

	/// <summary>
	/// Coroutine that turns the level dictionary into the running scene. Object pools are cleared
	/// and one frame is yielded before anything is created. The general-settings row then
	/// configures character, light, camera, win conditions, bonus, zoom, weapons and checkpoints;
	/// afterwards every grid row is created and iStartGame is started.
	/// </summary>
	public IEnumerator loadLevelAssetsAlreadyExist(Dictionary<Int2, Dictionary<string, string>> data, bool isLoadedExternally) {
		// delete all previously allocated objects to prevent diproportion usage of Grid mechanics.
		GameObjectPreloadConfig.cleanAllPools();

		yield return null;

		// if game is loaded via bootstrapper, select default character
		if (BootstrapperFlow.hasGameStartedFromBootstrapper) {
			if (Facade.InstanceFacade.data != null) {
				// A gender of "male" picks character 0 and anything else picks 1. Without data, or
				// outside the bootstrapper flow, character 0 is used.
				MainSwitchController.getInstance().setCharacter((Facade.InstanceFacade.data.User.gender == "male") ? 0 : 1, true);
			} else {
				MainSwitchController.getInstance().setCharacter(0, true);
			}
		} else {
			MainSwitchController.getInstance().setCharacter(0, true);
		}
		
		GameGlobalVariables.WEAPON_MODE = WeaponModes.CRYSTAL;
		
		Dictionary<string, string> lGeneralInfo = data[new Int2(-1, -1)];
		
		// Uses the same GridY rule as loadLevelRemote, and decides below how grid rows are walked.
		bool lMultilevelingIsEnabled = lGeneralInfo.ContainsKey("GridY");
		ShieldNodeLogic.resetAllConnections();
		
		// type of light
		if (lGeneralInfo.ContainsKey("type_of_light")) {
			// A missing type_of_light falls back to 0. The value later selects the environment
			// preset in fitLightsAccordingToType.
			GameGlobalVariables.TYPE_OF_LIGHT = int.Parse(lGeneralInfo["type_of_light"]);
		} else {
			GameGlobalVariables.TYPE_OF_LIGHT = 0;
		}

		// type of effect
		int lTypeOfEffect = 0;
		// An unparsable effect falls back to 0, which fitLightsAccordingToType treats as no
		// effect.
		if (!int.TryParse(lGeneralInfo["type_of_effect"], out lTypeOfEffect)) {
			lTypeOfEffect = 0;
		}

		switch (GameGlobalVariables.TYPE_OF_LIGHT) {
		case 0: // ForestColors
			break;
		
		case 1: // DriedOcean
			break;
		
		case 2: // Outlands
			break;
		
		case 3: // Outlands with colour problem
			break;
		
		case 4: // Outlands Noir
			break;
		
		case 5: // Outlands Night
			break;
		}
		
		// setting the initial grid size
		int lXGridSize = int.Parse(lGeneralInfo["GridX"]);
		int lYGridSize = int.Parse(lGeneralInfo["GridZ"]);
		// Depth defaults to 1 when GridY is absent, so a single-level map gets exactly one
		// GroundLevel, level 0.
		int lZGridSize = lGeneralInfo.ContainsKey("GridY") ? int.Parse(lGeneralInfo["GridY"]) : 1;
		
		initLevelGrid(lXGridSize, lYGridSize, lZGridSize);
		
		// setting up new camera position
		if (DeviceDetector.isLowEndDevice()) {
			GameGlobalVariables.CameraValues.DISTANCE = new UnityEngine.Vector3(
				float.Parse(lGeneralInfo["cam_ipad3_x"]),
				float.Parse(lGeneralInfo["cam_ipad3_y"]),
				float.Parse(lGeneralInfo["cam_ipad3_z"])
			);
		} else {
			GameGlobalVariables.CameraValues.DISTANCE = new UnityEngine.Vector3(
				float.Parse(lGeneralInfo["CamX"]),
				float.Parse(lGeneralInfo["CamY"]),
				float.Parse(lGeneralInfo["CamZ"])
			);
		}
		
		fitLightsAccordingToType(GameGlobalVariables.TYPE_OF_LIGHT, lTypeOfEffect);
		GamePlay.CameraInfo.CAMERA_DISTANCE_FROM_PLAYER = GameGlobalVariables.CameraValues.DISTANCE;
		
		// win conditions
		GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_KILL_ROBOTS = lGeneralInfo["star_robots"] == "1" ? true : false;
		GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_SAVE_HUMANS = lGeneralInfo["star_human"][0] == '1' ? true : false;
		GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_DESTROY_ENERGY_KNOTS = lGeneralInfo["star_finish_time"] == "1" ? true : false;
		GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_NO_GOAL = lGeneralInfo["star_human"].Length > 1 && lGeneralInfo["star_human"][1] == '1' ? true : false;
		
		if (GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_NO_GOAL) {
			GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_KILL_ROBOTS = false;
			GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_SAVE_HUMANS = false;
			GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_DESTROY_ENERGY_KNOTS = false;
		}
		
		// A timed win is only read when there is a goal. If the seconds do not parse, the code
		// asserts that the timed win is off and uses 0 seconds.
		if (!GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_NO_GOAL && lGeneralInfo.ContainsKey("win_after_time")) {
			GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME = lGeneralInfo["win_after_time"] == "1";
			if (!int.TryParse(lGeneralInfo["win_after_time_sec"], out GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME_SEC)) {
				Assert.isTrue(!GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME);
				GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME_SEC = 0;
			}
		} else {
			GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME = false;
		}
		
		// Bonus
		if (lGeneralInfo.ContainsKey("bonus_lost_scores_in_time")) {
			GameGlobalVariables.LevelStats.BONUS_DECREASE_VALUE = float.Parse(lGeneralInfo["bonus_lost_scores_in_time"]);
		}
		// Bonus
		if (lGeneralInfo.ContainsKey("bonus_start_scores")) {
			float lBonusScores = float.Parse(lGeneralInfo["bonus_start_scores"]);
			GameGlobalVariables.LevelStats.BONUS_SCORE = lBonusScores;
			// Bonus is enabled only when the integer part is positive: 0.9 truncates to 0, so the
			// bonus is disabled and the red bar turned off, while 5 enables it.
			GameGlobalVariables.LevelStats.BONUS_ENABLED = (int)lBonusScores > 0;
			if (!GameGlobalVariables.LevelStats.BONUS_ENABLED) {
				GameStatsManager.getInstance().turnOffRedBarOnBonusTime();
			}
		}
		
		if (lGeneralInfo.ContainsKey("bonus_time_unit (seconds)")) {
			// The total is score times unit, e.g. 100 points with a 2-second unit gives 200. It
			// uses whatever BONUS_SCORE holds, including an earlier value if bonus_start_scores
			// was missing.
			GameGlobalVariables.LevelStats.BONUS_TIME_UNIT = float.Parse(lGeneralInfo["bonus_time_unit (seconds)"]);
			JSCallControl.statistics.roundStatistics.timebous_total = GameGlobalVariables.LevelStats.BONUS_SCORE * GameGlobalVariables.LevelStats.BONUS_TIME_UNIT;
		}
		
		// CAMERA MOVEMENT BLOCK
		bool lBriefingFlag = false;
		int lTutorial;
		// A clear first flag blocks zooming out; a missing or unparsable key allows it.
		if (lGeneralInfo.ContainsKey("tutorial_camera_zoom_out_enable") && int.TryParse(lGeneralInfo["tutorial_camera_zoom_out_enable"], out lTutorial)) {
			bool[] lFlags = PropertiesController.intToByteArray(lTutorial);
			GameGlobalVariables.Tutorial.BLOCK_ZOOM_OUT = !lFlags[0];
			lBriefingFlag = !lFlags[1];
		} else {
			GameGlobalVariables.Tutorial.BLOCK_ZOOM_OUT = false;
		}
		
		// Waits frame by frame until the zoom GUI exists, because SetActive here and
		// createBoundaryColliders below both need it.
		while(NewGuiZoom.getInstance() == null) {
			yield return null;
		}
		NewGuiZoom.SetActive(!GameGlobalVariables.Tutorial.BLOCK_ZOOM_OUT);
		// END BLOCK
		
		// Streamed audio
		if (lGeneralInfo.ContainsKey("streamed_audio")) {
			SoundControl.getInstance().streamSoundController.waitAndLoadData(lGeneralInfo["streamed_audio"]);
		}
		
		JSCallControl.getInstance().setGlobalSettings(null);
		
		// weapon skills, they are not copied to level design, their properties are constant
		BulletMaker lBulletMaker = BulletMaker.getInstance();
		WeaponSkillController lSkillController = lBulletMaker.getWeaponSkillController();
		lSkillController.init();
		lSkillController.initSoundControl(lBulletMaker.getSoundControl());
		BulletMaker.getInstance().getWeaponSkillController().onReInitPlayer(BulletMaker.getInstance().fireBeamSpawnPoint.transform);
		
		if (lGeneralInfo.ContainsKey("camera_zoom_boundaries")) {
			// The comma list is read as x,y pairs: "1,2,3,4,5" gives (1,2) and (3,4), and the
			// trailing 5 is dropped. Empty entries are removed first, so "1,,2" gives (1,2). The
			// first unparsable value stops the list but keeps the pairs read so far.
			string[] lPoints = lGeneralInfo["camera_zoom_boundaries"].Split(new string[] {","}, StringSplitOptions.RemoveEmptyEntries);
			
			List<UnityEngine.Vector2> lPointList = new List<UnityEngine.Vector2>();
			for (int i = 0; i < lPoints.Length; i += 2) {
				if (i + 1 == lPoints.Length) {
					break;
				}
				float lAPoint;
				float lBPoint;
				if (!float.TryParse(lPoints[i], out lAPoint) || !float.TryParse(lPoints[i + 1], out lBPoint)) {
					break;
				}
				
				lPointList.Add(new UnityEngine.Vector2(lAPoint, lBPoint));
			}
			NewGuiZoom.getInstance().createBoundaryColliders(lPointList.ToArray());
		}
		
		List<int[][]> lCheckpoints = new List<int[][]>();
		if (lGeneralInfo.ContainsKey("revive_checkpoints")) {
			// Checkpoints are separated by '.', and each one is a comma list of int pairs.
			// "1,2,3,4.5,6" gives [[1,2],[3,4]] and [[5,6]]. Segments with fewer than two values
			// are skipped, an odd trailing value is dropped, and int.Parse throws on non-numeric
			// text.
			string[] lSaveCheckpoints = lGeneralInfo["revive_checkpoints"].Split(new char[] {'.'});
			string[] lSaveSpots = null;
			
			foreach (string lSaveCheckpoint in lSaveCheckpoints) {
				lSaveSpots = lSaveCheckpoint.Split(new char[] {','});
				if (lSaveSpots.Length < 2) {
					continue;
				}
				
				List<int[]> lCheckpointsDeeper = new List<int[]>();
				for (int i = 0; i < lSaveSpots.Length; i+=2) {
					if (i + 1 == lSaveSpots.Length) {
						break;
					}
					
					lCheckpointsDeeper.Add(new int[] { int.Parse(lSaveSpots[i]), int.Parse(lSaveSpots[i + 1]) });
				}
				lCheckpoints.Add(lCheckpointsDeeper.ToArray());
			}
		}
		
		// Weapon Elements
		if (lGeneralInfo.ContainsKey("Energy (%)")) {
			int lFireWeapon = int.Parse(lGeneralInfo["Fire weapon active"]);
			DevicesLevelValues.FIRE_SWITCH = (lFireWeapon & 2) == 0 ? false : true;
			int lWindWeapon = int.Parse(lGeneralInfo["Wind weapon active"]);
			DevicesLevelValues.WIND_SWITCH = (lWindWeapon & 1) == 0 ? false : true;
			int lWaterWeapon = int.Parse(lGeneralInfo["Water weapon active"]);
			DevicesLevelValues.WATER_SWITCH = (lWaterWeapon & 1) == 0 ? false : true;
			int lEarthWeapon = int.Parse(lGeneralInfo["Earth weapon active"]);
			DevicesLevelValues.EARTH_SWITCH = (lEarthWeapon & 1) == 0 ? false : true;
			GameGlobalVariables.ActiveWeapons.update();
		}
		
		Int2 lIndex = new Int2(0, 0);
		
		Int2 lPosition = new Int2(0, 0);
		// Stays 0 in single-level mode, where every object is created on level 0.
		int lYLevel = 0;
		
		List<IInteractiveObject> lShieldNodes = new List<IInteractiveObject>();
		
		// Single-level mode moves the index along x and wraps at lXGridSize to the next y; with
		// GridX 3 the order is (0,0), (1,0), (2,0), (0,1). The loop ends at the first index
		// missing from the data. Multi-level rows at (0, y) carry pos_x, pos_z and pos_y
		// explicitly and also stop at the first gap.
		while (lMultilevelingIsEnabled || data.ContainsKey(lIndex)) {
			if (!lMultilevelingIsEnabled) {
				// no multileveling
				if (!data.ContainsKey(lIndex)) {
					lIndex.x++;
					if (lIndex.x % lXGridSize == 0) {
						lIndex.x = 0;
						lIndex.y++;
					}
					continue;
				}
				
				// take one element from the data
				lGeneralInfo = data[lIndex];
				
				lPosition.x = lIndex.x;
				lPosition.y = lIndex.y;
				
				lIndex.x++;
				if (lIndex.x % lXGridSize == 0) {
					lIndex.x = 0;
					lIndex.y++;
				}
			} else {
				// multileveling
				if (!data.ContainsKey(lIndex)) {
					break;
				}
				
				// take one element from the data
				lGeneralInfo = data[lIndex];
				
				lPosition.x = int.Parse(lGeneralInfo["pos_x"]);
				lPosition.y = int.Parse(lGeneralInfo["pos_z"]);
				lYLevel = int.Parse(lGeneralInfo["pos_y"]);
				
				lIndex.y++;
			}
			
			// A null row is skipped only after the index has advanced, so the walk keeps moving.
			if (lGeneralInfo == null) {
				continue;
			}
			readAndCreateObject(lGeneralInfo, lPosition.x, lPosition.y, lYLevel, lMultilevelingIsEnabled, lShieldNodes);
		}
		
		// Hands over to iStartGame as a separate coroutine; this coroutine ends here.
		StartCoroutine("iStartGame");
	}
	
	/// <summary>
	/// Places decoration, either as an additive scene when lightmaps are reported or through
	/// loadDecoObjects, and waits for it to finish. After one frame it runs startGame, waits one
	/// more frame, and only then dispatches start_Game_from_flash, creates item effects and ensures
	/// an audio listener.
	/// </summary>
	private IEnumerator iStartGame() {
		string currentSlug = string.Empty;

		UnityEngine.Debug.Log(BootstrapperFlow.hasGameStartedFromBootstrapper);

		if (BootstrapperFlow.hasGameStartedFromBootstrapper) {
			midavik.Map map = Facade.InstanceFacade.data.dataProvider.Maps.getByMapId(Facade.InstanceFacade.data.cachedScreenData.data["chosenMap"] as string);
			currentSlug = map.slug;
		
			UnityEngine.Debug.Log("SLUG: " + currentSlug);
			
			if (containsLightmaps(currentSlug)) {
				UnityEngine.AsyncOperation lAsync = UnityEngine.Application.LoadLevelAdditiveAsync(currentSlug);
				while (!lAsync.isDone) {
					yield return null;
				}
			} else {
				yield return StartCoroutine("loadDecoObjects");
			}
		} else {
			if (containsLightmaps(levelName)) {
				UnityEngine.AsyncOperation lAsync = UnityEngine.Application.LoadLevelAdditiveAsync(levelName);
				while (!lAsync.isDone) {
					yield return null;
				}
			} else {
				yield return StartCoroutine("loadDecoObjects");
			}
		}

		yield return null;

		startGame();

		yield return null;

		JSCallControl.getInstance().dispatchEvent("start_Game_from_flash");
		
		MainSwitchController.getInstance().createItemEffects();
		Main.getInstance().addAudioListenerIfNotExist();
	}
	
	private void startGame() {
		// Scripted triggers come from row (-4, 0), key iKeyScriptTrigger, which must exist in
		// LevelFileDBControl.loadedLevel. Triggers bind to objects already held by the ground
		// levels, so every grid object must have been created before this runs.
		Dictionary<string, string> triggerFields = LevelFileDBControl.loadedLevel[new Int2(-4, 0)];
		Dictionary<int, List<ScriptableTriggerEntity>> scripts = ScriptableTriggerParser.decode(triggerFields["iKeyScriptTrigger"]);
		ScriptableTriggerController.getInstance().setEntities(scripts);
		TriggerController.getInstance().bindObjectsToAction(_groundLevels);

		// reinit grid properties
		GridControl.getInstance().initGrid(_groundLevels.Count);
		GridControl.getInstance().turnOnColliderOnLevel(-1);
		// invoke event should be before initAAStar is called, otherwise StartCoroutine in Enclave map scripts (scripts need for initial hints) will be invoked before
		// all interactive objects are added on map.
		dispatchEvent(INTERACTIVE_OBJECTS_ADDED_TO_MAP_EVENT);
		
		// Per-level A* data is built only after every object is on the map and the event above has
		// fired.
		for (int i = 0; i < _groundLevels.Count; ++i) {
			_groundLevels[i].initAstar();
		}
		
		Main.getInstance().setNPCsMachines();
		// The enemy path controller starts only after each level's A* data exists.
		_asyncEnemyCallsController.initAStarEnemyController(0.1f, UnityEngine.Time.deltaTime);
		
		// Reads the flag set in loadLevelRemote.
		if (Briefing.BRIEFING_IS_ENABLED) {
			TriggerController.getInstance().createBriefing();
		} else {
			TriggerController.getInstance().releaseBriefingLock();
		}
		
		SoundControllerAlt.getInstance();
		SoundsPreloadControl.PreloadSounds();
		
		// Pools emptied at the start of loadLevelAssetsAlreadyExist are refilled only after the
		// level is built.
		GameObjectPreloadConfig.preloadGameObjectsWithPooler();
		
		CameraMovement.getInstance().initAnglesFor3rdPerson();
	}
	
	/// <summary>
	/// Instantiates decoration rows from (-2, 0) upward until the first missing index. These
	/// objects get no grid registration and no interactive scripts; the work is spread over frames.
	/// </summary>
	private IEnumerator loadDecoObjects() {
		Int2 lIndex = new Int2(-2, 0);
		int lRotatonDegrees = 0;
		
		Dictionary<Int2, Dictionary<string, string>> data = LevelFileDBControl.loadedLevel;
		Dictionary<string, string> lGeneralInfo = null;
		int lObjectID = 0;
		UnityEngine.GameObject temporalyGameObject = null;
		yield return null;
		
		float lLagCompensation = UnityEngine.Time.realtimeSinceStartup;
		int counter = 0;
		while (data.ContainsKey(lIndex)) {
			// Yields a frame only after more than 75 objects and more than 0.1 s of real time
			// since the last yield; both must hold. The counter counts only instantiated objects,
			// not skipped rows.
			if ( counter > 75 && UnityEngine.Time.realtimeSinceStartup - lLagCompensation > 0.1f ) {
				counter = 0;
				lLagCompensation = UnityEngine.Time.realtimeSinceStartup;
				yield return null;
			}
			
			lGeneralInfo = data[lIndex];
			
			// Rows that are null or have fewer than four keys are skipped; y is advanced before
			// each continue.
			if (lGeneralInfo == null || lGeneralInfo.Keys.Count < 4) {
				lIndex.y++;
				continue;
			}
		
			// take one element from the data
			lObjectID = int.Parse(lGeneralInfo["ID"]);
			float lYPos;
			// A missing or unparsable pos_y falls back to the height GameElements gives for the
			// ID.
			if (!lGeneralInfo.ContainsKey("pos_y") || !float.TryParse(lGeneralInfo["pos_y"], out lYPos)) {
				lYPos = GameElements.getAddYForThisObject(lObjectID);
			}
			// A rotation that is present but not an integer causes the whole row to be skipped.
			if (lGeneralInfo.ContainsKey("rotation") && !int.TryParse(lGeneralInfo["rotation"], out lRotatonDegrees)) {
				lIndex.y++;
				continue;
			}
			
			UnityEngine.GameObject lPrefab = ExternalAssetRepository.getPrefab(lObjectID);
			
			if (lPrefab == null) {
				UnityEngine.Debug.Log(lObjectID + " is broken due to convertion to Unity 4.3");
				lIndex.y++;
				continue;
			}
			
			// Yaw is the row's rotation in degrees plus the prefab's own yaw, e.g. 90 + 180 gives
			// 270. rotation_x and rotation_z replace pitch and roll when they parse; otherwise
			// these stay 0.
			UnityEngine.Vector3 lRotation =  UnityEngine.Vector3.up * (((lGeneralInfo.ContainsKey("rotation") ? int.Parse(lGeneralInfo["rotation"]) : 0) + lPrefab.transform.rotation.eulerAngles.y ));
			
			int lRotX = 0;
			int lRotZ = 0;
			if (lGeneralInfo.ContainsKey("rotation_x") && int.TryParse(lGeneralInfo["rotation_x"], out lRotX)) {
				lRotation.x = (float)lRotX;
			}
			if (lGeneralInfo.ContainsKey("rotation_z") && int.TryParse(lGeneralInfo["rotation_z"], out lRotZ)) {
				lRotation.z = (float)lRotZ;
			}
			
			++counter;
			temporalyGameObject = UnityEngine.Object.Instantiate(ExternalAssetRepository.getPrefab(lObjectID)) as UnityEngine.GameObject;
			// Decoration is shifted by -0.5 on x and z: pos_x "4" and pos_z "7" place it at (3.5,
			// y, 6.5), whereas createObject puts grid objects at whole numbers.
			temporalyGameObject.transform.position = new UnityEngine.Vector3(float.Parse(lGeneralInfo["pos_x"]) - 0.5f, lYPos, float.Parse(lGeneralInfo["pos_z"]) - 0.5f);
			temporalyGameObject.transform.rotation = UnityEngine.Quaternion.Euler(lRotation);
			
			// BinarySearch needs GROUND_4X_TILES sorted ascending. Matching tiles are raised by
			// 0.001 units.
			if (Array.BinarySearch(GameElements.GROUND_4X_TILES, lObjectID) > -1) {
				temporalyGameObject.transform.position += UnityEngine.Vector3.up * 0.001f;
			}
			
			if (Array.IndexOf(PropertiesController.IDS_GLOWING_OBJECTS, lObjectID) != -1) {
				addGlowEffect(temporalyGameObject);
			}
			if (Array.IndexOf(PropertiesController.IDS_FIRE_ENVIRO_OBJECTS, lObjectID) != -1) {
				// A fire object gets a looping sound child whose prefab must contain a SoundLoop
				// child. Volume is adjusted by clip name before playing, and _fireSoundsInstant
				// keeps only the most recent instance.
				_fireSoundsInstant = GameObjectFactory.InstantiateWithDebug(_fireSoundsPrefab, temporalyGameObject.transform.position, _fireSoundsPrefab.transform.rotation) as UnityEngine.GameObject;
				_fireSoundsInstant.name = "SoundsFire";
				_fireSoundsInstant.transform.parent = temporalyGameObject.transform;
				UnityEngine.AudioSource lAudioSource = _fireSoundsInstant.transform.Find("SoundLoop").gameObject.audio;
				lAudioSource.loop = true;
				lAudioSource.clip = _fireLoopSounds[UnityEngine.Random.Range(0, _fireLoopSounds.Length)];
				SoundsXMLConfigController.AdjustVolumeOfSound(lAudioSource, lAudioSource.clip.name);
				lAudioSource.Play();
			}

			if (Array.IndexOf(PropertiesController.IDS_PDA_ONLY_FOR_LAYERS, lObjectID) != -1) {
				// The sign prefab is loaded from Resources for each matching object and placed one
				// unit above it.
				UnityEngine.GameObject questionSignPrefab = UnityEngine.Resources.Load("PDA/question_sign") as UnityEngine.GameObject;
				UnityEngine.GameObject questionMarkInstant = GameObjectFactory.InstantiateWithDebug(questionSignPrefab, temporalyGameObject.transform.position + UnityEngine.Vector3.up * 1.0f, questionSignPrefab.transform.rotation) as UnityEngine.GameObject;
				questionMarkInstant.transform.parent = temporalyGameObject.transform;
			}
			
			// When bit 0 of collider_enabled is clear, every collider in the object's hierarchy is
			// removed.
			if (lGeneralInfo.ContainsKey("collider_enabled")) {
				if (!PropertiesController.isSetFlagInBytesMask(lGeneralInfo["collider_enabled"], 0)) {
					destroyCollider(temporalyGameObject);
				}
			}
			
			lIndex.y++;
		}
	}
	
	/// <summary>
	/// Parses the ID and rotation, creates the object, then initialises its interactive scripts
	/// with the row's fields and the cell (i, k, level). A missing key during parsing is printed
	/// and the row is dropped.
	/// </summary>
	private void readAndCreateObject(Dictionary<string, string> fields, int i, int k, int pYLevel, bool pMultilevelingEnabled, List<IInteractiveObject> pShieldNodes) {
		int localObjectIndex = -1;
		int localDegree;
		IInteractiveObject lInteractiveObject = null;
		UnityEngine.GameObject lGameObject = null;
		
		try {
			localObjectIndex = int.Parse(fields["ID"]);
			if (localObjectIndex == -1) {
				return;
			}
			
			// recalculate rotation, because toilet in editor have rotation bug, robot 3 have different rotation
			if (!fields.ContainsKey("rotation")) {
				localDegree = 0;
			} else if (GameElements.getRobotTypeID(localObjectIndex) == 2 ) {
				// Rotation counts quarter turns 0 to 3, and robot type 2 adds a half turn: a
				// stored 3 becomes (3 + 2) % 4 = 1, while other objects with 5 also become 1.
				localDegree = (int.Parse(fields["rotation"]) + 2) % 4;
			} else {
				localDegree = int.Parse(fields["rotation"]) % 4;
			}
		} catch (KeyNotFoundException e) {
			UnityEngine.MonoBehaviour.print("Asset missing in your asset table! error: " + e.StackTrace);
			return;
		}
		
		GameObjectPreloadConfig.appendEntryAboutExistanceOfGivenID(localObjectIndex);
		// (int)(i + 0.5f) equals i for non-negative cells, e.g. 4 gives 4.5 truncated to 4. The ID
		// is recorded with the preload config before creation.
		lGameObject = createObject(localObjectIndex, (int)(i + 0.5f), (int)(k + 0.5f), pYLevel, localDegree,
		                           true,
		                           fields, false, null);
		
		if(localObjectIndex == 656) //heavy wall
		{
			// This ID gets an extra 180-degree turn about world up and skips interactive
			// initialisation.
			lGameObject.transform.Rotate(
				new UnityEngine.Vector3(0, 180, 0), UnityEngine.Space.World);
			return; // do not create interactive scripts
		}
		
		// createObject returns null for the player ID 9, for 27 and 29, and when no prefab exists;
		// those rows get no script initialisation.
		if (lGameObject != null) {
			lInteractiveObject = lGameObject.GetComponent<MBInteractiveObject>().interactiveObject;
			lInteractiveObject.initScripts(fields, new Int3(i, k, pYLevel), pMultilevelingEnabled);
			lInteractiveObject.init();
		}
	}
	
	public int countFXSounds() {
		return audiosFx == null ? 0 : audiosFx.Count;
	}
	
	public void addMusicAudioSource(UnityEngine.AudioSource pAudioSource) {
	}
	
	/// <summary>
	/// Linear search by reference that returns the index or -1. audiosFx must not be null.
	/// </summary>
	private int getIndexOfElementInAudioFxStructure(UnityEngine.AudioSource pAudioSource) {
		for (int i = 0; i < audiosFx.Count; ++i) {
			if (audiosFx[i].soundFx == pAudioSource) {
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Pairs an audio source with a volume value in audiosFx.
	/// </summary>
	public struct SoundFxAndVolume {
		public float volume;
		public UnityEngine.AudioSource soundFx;
	}

	/// <summary>
	/// Loads a glow prefab from Resources on every call, places it 0.02 units above the object and
	/// parents it so it moves with the object.
	/// </summary>
	public static void addGlowEffect(UnityEngine.GameObject pGameObject) {
		UnityEngine.GameObject lGlowObject = GameObjectFactory.InstantiateWithDebug(UnityEngine.Resources.Load("LPR_Effects/5"), null, null) as UnityEngine.GameObject;
		lGlowObject.transform.position = new UnityEngine.Vector3(pGameObject.transform.position.x, pGameObject.transform.position.y + 0.02f, pGameObject.transform.position.z);
		lGlowObject.transform.parent = pGameObject.transform;
	}
	
	/// <summary>
	/// Removes every collider on the object and its children. Object.Destroy takes effect at the
	/// end of the frame, so the colliders still exist for the rest of the current frame.
	/// </summary>
	private void destroyCollider(UnityEngine.GameObject pGameObject) {
		UnityEngine.Collider[] lColliders = pGameObject.GetComponentsInChildren<UnityEngine.Collider>();
		for (int i = 0; i < lColliders.Length; ++i) {
			UnityEngine.Object.Destroy(lColliders[i]);
		}
	}
	
	/// <summary>
	/// Returns true when ID falls in one of the listed ranges or equals 241, 227, 242 or 294. Each
	/// matching branch is empty, so only the final else changes the result; range bounds follow
	/// MathTools.isInRange.
	/// </summary>
	public static bool canHaveAmbientSound( int ID )
	{
		bool check = true;
		if( MathTools.isInRange(ID, 169, 170) )
		{
			
		}
		else if ( MathTools.isInRange(ID, 415, 418 ) ||
		         MathTools.isInRange(ID, 161, 162) ||
		         MathTools.isInRange(ID, 311, 312) ||
		         ID == 241
		         )
		{
			
		}
		else if( MathTools.isInRange(ID, 176, 178) ||
		        MathTools.isInRange(ID, 306, 309) ||
		        ID == 227
		        )
		{
			
		}
		else if( ID == 242 )
		{
			
		}
		else if( MathTools.isInRange(ID, 434, 435) || ID == 294 )
		{
			
		}
		else
		{
			check = false;
		}
		return check;
	}
	
	/// <summary>
	/// Prepares a new object by ID. It strips mesh colliders, adds MBInteractiveObject for
	/// non-ground IDs, then sets tag, layer, static flag and control components from the first
	/// matching category. Every list searched with BinarySearch must be sorted ascending, or
	/// lookups can miss.
	/// </summary>
	public static void addProperTagAndLayerAndScripts(UnityEngine.GameObject paramGameObject, int objectID) {
		// This ID only gets MBInteractiveObject; its mesh colliders are kept.
		if(objectID == 656)
		{
			paramGameObject.AddComponent<MBInteractiveObject>();
			return;
		}
		
		RecursionTools.removeComponent<UnityEngine.MeshCollider>(paramGameObject, true);
			
		if (paramGameObject != null) {
			UnityEngine.MonoBehaviour[] scripts = paramGameObject.gameObject.GetComponents<UnityEngine.MonoBehaviour>();
			foreach (UnityEngine.MonoBehaviour script in scripts) {
				if (script != null && script.name == "MonoBehaviour") {
					UnityEngine.Object.Destroy(script);
				}
			}

			// Ground IDs receive no MBInteractiveObject; every other ID gets one before the
			// category checks.
			if ( Array.BinarySearch(PropertiesController.IDS_GROUND, objectID) < 0) {
				paramGameObject.AddComponent<MBInteractiveObject>();
			}

			/* Behaviour present for ground elements */
			if (Array.BinarySearch(PropertiesController.IDS_LIFTS, objectID) > -1) {
				return;
			}
				
			if (Array.BinarySearch(PropertiesController.IDS_BRIDGE, objectID) > -1) {
				return;
			}
				
			if (Array.IndexOf(PropertiesController.LIFT_ACTIVATORS, objectID) != -1) {
				paramGameObject.layer = 0;
				return;
			}
				
			if (Array.IndexOf(PropertiesController.CELL_SLOTS_ACTIVATORS, objectID) != -1) {
				paramGameObject.layer = 0;
				return;
			}
				
			if (Array.IndexOf(PropertiesController.IDS_MOVABLE_TRAPS, objectID) != -1) {
				paramGameObject.layer = 0;
				return;
			}
				
			if (Array.IndexOf(PropertiesController.LIFT_AND_BRIDGE_CELL_SLOTS, objectID) != -1) {
				// DestroyImmediate with allowDestroyingAssets set removes the collider at once,
				// even when the object is an asset.
				UnityEngine.Object.DestroyImmediate(paramGameObject.collider, true);
				return;
			}
				
			if (Array.IndexOf(PropertiesController.CELLS, objectID) != -1) {
				paramGameObject.tag = "MoveableObject";
				return;
			}
				
			if (Array.IndexOf(PropertiesController.SHIELD_GENERATORS, objectID) != -1) {
				return;
			}
				
			if (Array.IndexOf(PropertiesController.SHIELD_OVERCHARGER, objectID) != -1) {
				return;
			}
				
			if (Array.IndexOf(PropertiesController.SHIELD_NODE, objectID) != -1) {
				paramGameObject.tag = "MoveableObject";
				paramGameObject.layer = 16;
				return;
			}
			else if (Array.IndexOf(PropertiesController.SHIELD_OVERCHARGER, objectID) != -1) {
				paramGameObject.tag = "MoveableObject";
				return;
			}
			
			// Traps gain TrapControl and then continue through the category chain below.
			if (Array.BinarySearch(PropertiesController.IDS_TRAPS, objectID) > -1) {
				paramGameObject.AddComponent<TrapControl>();
			}
				
			// The first matching category wins. Where GetComponent is checked first, an existing
			// component is reused instead of being added twice.
			if (Array.IndexOf(PropertiesController.IDS_DOORS_ONLY_FOR_LAYERS, objectID) != -1) {
				paramGameObject.tag = "Doors";
				paramGameObject.layer = 0;
				paramGameObject.isStatic = true;
				DoorControl lDoorControl = paramGameObject.GetComponent<DoorControl>();
				if (!lDoorControl) {
					paramGameObject.AddComponent<DoorControl>();
				}
			} else if (Array.IndexOf(PropertiesController.MIRRORS, objectID) != -1) {
				paramGameObject.tag = "MoveableObjectOnFire";
				paramGameObject.layer = 16;
				
				MirrorControl lMirrorControl = paramGameObject.GetComponent<MirrorControl>();
				if (!lMirrorControl) {
					paramGameObject.AddComponent<MirrorControl>();
				}
				
				IDestroyObjectControl lDestoryObjectControl = paramGameObject.GetComponent<IDestroyObjectControl>();
				if (!lDestoryObjectControl) {
					paramGameObject.AddComponent<DestoryObjectControl>();
				}
			} else if (Array.IndexOf(PropertiesController.IDS_EXPLOSIVES_ONLY_FOR_LAYERS, objectID) != -1) {
				paramGameObject.tag = "MoveableObjectOnFire";
				paramGameObject.layer = 16;
				
				ExplosiveControl lExplosiveControl = paramGameObject.GetComponent<ExplosiveControl>();
				if (!lExplosiveControl) {
					paramGameObject.AddComponent<ExplosiveControl>();
				}
			} else if (Array.IndexOf(PropertiesController.IDS_DROPS_ONLY_FOR_LAYERS, objectID) != -1) {
				paramGameObject.tag = "MoveableObjectOnFire";
				paramGameObject.layer = 16;
				
				BoxWithLootControl lLootControl = paramGameObject.GetComponent<BoxWithLootControl>();
				if (!lLootControl) {
					paramGameObject.AddComponent<BoxWithLootControl>();
				}
			} else if (Array.IndexOf(PropertiesController.IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_ALL, objectID) != -1) {
				paramGameObject.tag = "MoveableObject";
				paramGameObject.layer = 0;
				
				NPCMachineControl lNpcMachineControl = paramGameObject.GetComponent<NPCMachineControl>();
				if (!lNpcMachineControl) {
					lNpcMachineControl = paramGameObject.AddComponent<NPCMachineControl>();
				}
				lNpcMachineControl.myID = objectID;
			} else if (Array.IndexOf(PropertiesController.IDS_VALVES_ONLY_FOR_LAYERS, objectID) != -1) {
				paramGameObject.tag = "MoveableObject";
				paramGameObject.layer = 16;
				paramGameObject.isStatic = true;
				
				ValveControl lValveControl = paramGameObject.GetComponent<ValveControl>();
				if (!lValveControl) {
					lValveControl = paramGameObject.AddComponent<ValveControl>();
				}
				lValveControl.myID = objectID;
			} else if (Array.BinarySearch(PropertiesController.IDS_SIMPLE_ELEMENT, objectID) > -1) {
				if (objectID == 999) {
					paramGameObject.AddComponent<Train>();
					return;
				}
				
				if (Array.BinarySearch(PropertiesController.IDS_ENERGY_KNOTS, objectID) > -1) {
					paramGameObject.tag = "MoveableObjectOnFire";
				} else {
					paramGameObject.tag = "MoveableObject";
				}
				paramGameObject.layer = 16;
				if (!cheackIfMayReciveWindReact(objectID)) {
					paramGameObject.isStatic = true;
				}
				
				if (cheackIfMayReciveOnFireControl(objectID)) {
					paramGameObject.tag = "MoveableObjectOnFire";
					
					OnFireDestroyControl lOnFireDestroyControl = paramGameObject.GetComponent<OnFireDestroyControl>();
					if (!lOnFireDestroyControl) {
						paramGameObject.AddComponent<OnFireDestroyControl>();
					}
					
					if (Array.IndexOf(PropertiesController.IDS_DUMMIES_FOR_LAYERS, objectID) == -1) {
						paramGameObject.AddComponent<DropComponent>();
					}
				}
				
				// Dummies get the lightning destroy control; other elements get the plain one,
				// unless a destroy control already exists.
				if (cheackIfMayReciveDestoryControl(objectID)) {
					IDestroyObjectControl lDestoryObjectControl = paramGameObject.GetComponent<IDestroyObjectControl>();
					if (!lDestoryObjectControl) {
						if (Array.IndexOf(PropertiesController.IDS_DUMMIES_FOR_LAYERS, objectID) == -1) {
							paramGameObject.AddComponent<DestoryObjectControl>();
						} else {
							paramGameObject.AddComponent<DestroyObjectWithLightningControl>();
						}
					}
				}
				
				if (Array.BinarySearch(PropertiesController.IDS_ENERGY_KNOTS, objectID) > -1) {
					GeneratorControl lGeneratorControl = paramGameObject.GetComponent<GeneratorControl>();
					if (lGeneratorControl == null) {
						paramGameObject.AddComponent<GeneratorControl>();
					}
				} else if (Array.IndexOf(PropertiesController.IDS_OIL_BARRELS, objectID) != -1) {
					paramGameObject.AddComponent<OilBarrelControl>();
				}
			} else if (Array.IndexOf(PropertiesController.IDS_ENERGY_COLLECTORS_ONLY_FOR_LAYERS, objectID) != -1) {
				paramGameObject.tag = "MoveableObjectOnFire";
				paramGameObject.layer = 16;
				paramGameObject.isStatic = true;
				
				EnergyCollectorControl lEnergyCollectorControl = paramGameObject.GetComponent<EnergyCollectorControl>();
				if (!lEnergyCollectorControl) {
					paramGameObject.AddComponent<EnergyCollectorControl>();
				}
			} else if (Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, objectID) != -1) {
				paramGameObject.tag = "Untagged";
				paramGameObject.layer = 0;
				paramGameObject.isStatic = true;
				
				GroundTrigerControl lGroundTrigerControl = paramGameObject.GetComponent<GroundTrigerControl>();
				if (!lGroundTrigerControl) {
					paramGameObject.AddComponent<GroundTrigerControl>();
				}
			} else if (Array.BinarySearch(PropertiesController.IDS_GROUND, objectID) > -1) {
				paramGameObject.tag = "EnviroElements";
				paramGameObject.layer = 0;
				paramGameObject.isStatic = true;
			} else if (Array.BinarySearch(PropertiesController.IDS_NPC, objectID) > -1) {
				if (paramGameObject.GetComponent<NPCControl>() == null) {
					paramGameObject.AddComponent<NPCControl>();
				}
				if (paramGameObject.GetComponent<NpcAnimationControl>() == null) {
					paramGameObject.AddComponent<NpcAnimationControl>();
				}
				paramGameObject.tag = "NPC";
				paramGameObject.layer = 15;
			} else if (Array.BinarySearch(PropertiesController.IDS_ENEMY, objectID) > -1) {
				switch (GameElements.getRobotTypeID(objectID)) {
				case 2:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot01ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot01AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot01AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot01SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 85:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot02ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot02AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot02AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot02SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 19:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot03ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot03AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot03AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot03SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 280:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot04ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot04AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot04AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot04SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 499:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot05ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot05AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot05AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot05SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 502:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot06ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot06AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot06AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot06SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 930:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot07ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot07AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot07AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot07SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 938:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot08ControlGrid>(), true);
					if (paramGameObject.GetComponent<Robot08AnimationControl>() == null) {
						paramGameObject.AddComponent<Robot08AnimationControl>();
					}
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot08SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				case 1010:
					UnityEngine.Object.DestroyImmediate(paramGameObject.GetComponent<Robot09SoundControl>(), true);
					if (paramGameObject.GetComponent<RobotSoundControl>() == null) {
						paramGameObject.AddComponent<RobotSoundControl>();
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns false for cells, shield nodes and overchargers, oil barrels, NPC machines,
	/// explosives, drops and IDs 6, 354, 501 and 1059; true for everything else.
	/// </summary>
	public static bool cheackIfMayReciveDestoryControl(int objectID) {
		if (Array.IndexOf(PropertiesController.CELLS, objectID) != -1) {
			return false;
		}

		if (Array.IndexOf(PropertiesController.SHIELD_NODE, objectID) != -1) {
			return false;
		}

		if (Array.IndexOf(PropertiesController.SHIELD_OVERCHARGER, objectID) != -1) {
			return false;
		}

		if (Array.IndexOf(PropertiesController.IDS_OIL_BARRELS, objectID) != -1) {
			return false;
		}

		if (Array.IndexOf(PropertiesController.IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_ALL, objectID) != -1) {
			return false;
		}

		if (Array.IndexOf(PropertiesController.IDS_EXPLOSIVES_ONLY_FOR_LAYERS, objectID) != -1) {
			return false;
		}

		if (Array.IndexOf(PropertiesController.IDS_DROPS_ONLY_FOR_LAYERS, objectID) != -1) {
			return false;
		}

		switch (objectID) {
		case 6:
		case 354:
		case 501:
		case 1059:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Returns false for dummies, NPC machines and IDs 6, 354, 501 and 1059. When it is false,
	/// addProperTagAndLayerAndScripts marks the simple element static.
	/// </summary>
	public static bool cheackIfMayReciveWindReact(int objectID) {
		if (Array.IndexOf(PropertiesController.IDS_DUMMIES_FOR_LAYERS, objectID) != -1) {
			return false;
		}
		
		if (Array.IndexOf(PropertiesController.IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_ALL, objectID) != -1) {
			return false;
		}
		
		switch (objectID) {
		case 6:
		case 354:
		case 501:
		case 1059:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Membership in the explicit on-fire list wins. Otherwise only simple elements (a sorted
	/// lookup) qualify, and only when they are not NPC machines, doors, heavy parameterised
	/// objects, trigger grounds, oil barrels, ID 354 or energy knots.
	/// </summary>
	public static bool cheackIfMayReciveOnFireControl(int objectID) {
		if (Array.IndexOf(PropertiesController.IDS_ONFIRE_ONLY_FOR_LAYERS, objectID) != -1) {
			return true;
		}
		
		if (Array.IndexOf(PropertiesController.IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_01, objectID) == -1 &&
		    Array.IndexOf(PropertiesController.IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_02, objectID) == -1 &&
		    Array.IndexOf(PropertiesController.IDS_DOORS_ONLY_FOR_LAYERS, objectID) == -1 &&
		    Array.BinarySearch(PropertiesController.IDS_SIMPLE_ELEMENT, objectID) > -1 &&
		    Array.IndexOf(PropertiesController.HEAVY_OBJECTS_WITH_ADDITIONAL_PARAMETERS_IN_SIMPLE_ELEMENT_GUI, objectID) == -1 &&
		    Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, objectID) == -1 &&
		    Array.IndexOf(PropertiesController.IDS_OIL_BARRELS, objectID) == -1 &&
		    objectID != 354 &&
		    Array.BinarySearch(PropertiesController.IDS_ENERGY_KNOTS, objectID) < 0 ) {
			return true;
		}
		
		return false;
	}

	private void fillEveryGridInteraction(UnityEngine.GameObject gameObjectParam, int idObject, int pInitYLevel, int rotation, bool withRotation = true) {
		// The cell comes from the truncated world x and z, e.g. (4.0, y, 7.0) gives (4, 7).
		// Footprint offsets come from BasicIntersection.determineGrid: their x and y are grid
		// offsets and z is a level offset.
		Int2 gridParam = new Int2((int)gameObjectParam.transform.position.x, (int)gameObjectParam.transform.position.z);
		int lLevel = pInitYLevel;
		
		Int3[] determinedGrid = BasicIntersection.determineGrid(idObject, rotation);
		
		GroundLevel lCurrentGroundLevel = getGroundLevel(lLevel);
		lCurrentGroundLevel.fillInteractiveObject(gridParam.x, gridParam.y, gameObjectParam);
		lCurrentGroundLevel.fillLevelGrid(gridParam.x, gridParam.y, idObject);
		
		if (withRotation) {
			// Rotation is in quarter turns, e.g. 2 gives 180 degrees about world up. Mirrors get
			// an extra 135 - 90 = 45 degrees.
			gameObjectParam.transform.Rotate(UnityEngine.Vector3.up, (float)(rotation * 90), UnityEngine.Space.World);
		}

		if (Array.IndexOf(PropertiesController.MIRRORS, idObject) != -1) {
			gameObjectParam.transform.Rotate(UnityEngine.Vector3.up, 135 - 90, UnityEngine.Space.World);
		}
		
		// Each offset writes to level lLevel + iter.z. An offset with x and y both zero writes
		// only the ID, even on another level; others also store the object. An offset (1, 0, 1) on
		// an object at (4, 7) on level 0 fills (5, 7) on level 1.
		foreach (Int3 iter in determinedGrid) {
			lCurrentGroundLevel = getGroundLevel(lLevel + iter.z);
			
			if (iter.x != 0 || iter.y != 0) {
				lCurrentGroundLevel.fillInteractiveObject(gridParam.x + iter.x, gridParam.y + iter.y, gameObjectParam);
			}
			lCurrentGroundLevel.fillLevelGrid(gridParam.x + iter.x, gridParam.y + iter.y, idObject);
		}
	}
	
	/// <summary>
	/// Ensures MBInteractiveObject exists. If it already holds an interactive object, that object
	/// is returned, so repeated calls do not create a second one. Otherwise ID 1073 is checked
	/// first, then types 1, 4, 5, 6, 11, 12 and 13, then ID 27 and the ambush ID; anything else
	/// returns null.
	/// </summary>
	public IInteractiveObject addInteractiveObjectWrapper(int pId, int pType, UnityEngine.GameObject pGameObject, Dictionary<string, string> fields, int i, int k, int pYLevel, int pRotation, bool pCreateDuringTheGame = false) {
		if (pGameObject.GetComponent<MBInteractiveObject>() == null) {
			pGameObject.AddComponent<MBInteractiveObject>();
		}
		
		IInteractiveObject lInteractiveObject = null;
		if (pGameObject != null && pGameObject.GetComponent<MBInteractiveObject>().interactiveObject != null) {
			return pGameObject.GetComponent<MBInteractiveObject>().interactiveObject;
		}
		
		int lId = pId;
		int lType = pType;
		if (pId == 1073) {
			lInteractiveObject = new InteractiveWaveOfHybrids(lId, lType, pRotation, pGameObject, fields);
		} else if (lType == 1) {
			// The enemy's flag is true when the object is built during loading and false when it
			// is created during the game.
			lInteractiveObject = new InteractiveEnemy(lId, lType, pRotation, pGameObject, !pCreateDuringTheGame, false);
		} else if (lType == 4) {
			lInteractiveObject = new InteractiveNpc(lId, lType, pRotation, pGameObject);
		} else if (lType == 5) {
			lInteractiveObject = new InteractivePlayer(lId, lType, pRotation, pGameObject);
		} else if (lType == 6) {
			// Type 6 subclasses are chosen from the ID lists in this order. Lifts, bridges, cell
			// slots and movable traps read simple_element_additional_parameter_01 without a key
			// check, so their rows must carry it; the optional parameters default to empty.
			if (Array.IndexOf(PropertiesController.IDS_LIFTS, lId) != -1) {
				bool lFloatingState = fields["simple_element_additional_parameter_01"] == "1";
				string lStr1 = fields.ContainsKey("simple_element_additional_parameter_02") ? fields["simple_element_additional_parameter_02"] : string.Empty;
				string lStr2 = fields.ContainsKey("simple_element_additional_parameter_03") ? fields["simple_element_additional_parameter_03"] : string.Empty;
				string lStr3 = fields.ContainsKey("simple_element_additional_parameter_04") ? fields["simple_element_additional_parameter_04"] : string.Empty;
				
				lInteractiveObject = new InteractiveLift(lId, lType, pRotation, pGameObject, lFloatingState, lStr1, lStr2, lStr3);
			} else if (Array.IndexOf(PropertiesController.IDS_BRIDGE, lId) != -1) {
				string lStr1 = fields.ContainsKey("simple_element_additional_parameter_02") ? fields["simple_element_additional_parameter_02"] : string.Empty;
				string lStr2 = fields.ContainsKey("simple_element_additional_parameter_03") ? fields["simple_element_additional_parameter_03"] : string.Empty;
				lInteractiveObject = new InteractiveBridge(lId, lType, pRotation, pGameObject, fields["simple_element_additional_parameter_01"] == "1", lStr1, lStr2);
			} else if (Array.IndexOf(PropertiesController.LIFT_ACTIVATORS, lId) != -1) {
				lInteractiveObject = new InteractiveLiftActivator(lId, lType, pRotation, pGameObject);
			} else if (Array.IndexOf(PropertiesController.LIFT_AND_BRIDGE_CELL_SLOTS, lId) != -1) {
				lInteractiveObject = new InteractiveLiftAndBridgeCellSlots(lId, lType, pRotation, pGameObject, int.Parse(fields["simple_element_additional_parameter_01"]));
			} else if (Array.IndexOf(PropertiesController.CELL_SLOTS_ACTIVATORS, lId) != -1) {
				lInteractiveObject = new InteractiveCellSlotsActivator(lId, lType, pRotation, pGameObject);
			} else if (Array.IndexOf(PropertiesController.CELLS, lId) != -1) {
				lInteractiveObject = new InteractiveCell(lId, lType, pRotation, pGameObject);
			} else if (Array.IndexOf(PropertiesController.SHIELD_NODE, lId) != -1) {
				lInteractiveObject = new InteractiveShieldNode(lId, lType, pRotation, pGameObject);
			} else if (Array.IndexOf(PropertiesController.SHIELD_GENERATORS, lId) != -1) {
				lInteractiveObject = new InteractiveShieldGenerator(lId, lType, pRotation, pGameObject);
			} else  if (Array.IndexOf(PropertiesController.SHIELD_OVERCHARGER, lId) != -1) {
				lInteractiveObject = new InteractiveShieldOvercharger(lId, lType, pRotation, pGameObject);
			} else if (Array.IndexOf(PropertiesController.IDS_MOVABLE_TRAPS, lId) != -1) {
				lInteractiveObject = new InteractiveMovableTrap(lId, lType, pRotation, pGameObject, fields["simple_element_additional_parameter_01"], fields["simple_element_additional_parameter_02"], fields["simple_element_additional_parameter_03"]);
			} else {
				lInteractiveObject = new InteractiveSimpleElement(lId, lType, pRotation, pGameObject);
			}
		} else if (lType == 11) {
			lInteractiveObject = new InteractiveGroundTrigger(lId, lType, pRotation, pGameObject);
		} else if (lType == 12) {
			lInteractiveObject = new InteractiveValve(lId, lType, pRotation, pGameObject);
		} else if (lType == 13) {
			lInteractiveObject = new InteractiveTrap(lId, lType, pRotation, pGameObject);
		} else if (lId == 27) {
			lInteractiveObject = new InteractiveUnwakable(lId, lType, pRotation, pGameObject);
		} else if (lId == PropertiesController.id_ambush) {
			lInteractiveObject = new InteractiveAmbush(lId, lType, pRotation, pGameObject, fields);
		}
		
		
		return lInteractiveObject;
	}
	
	/// <summary>
	/// When xPos or zPos is -1, the object goes to gridLightPosition. Otherwise y = addY + yPos *
	/// 5, so yPos 1 with addY 0.1 gives 5.1. A given pPlacedObject is reused instead of
	/// instantiating, and the interactive type comes from the "it" field whenever fields are
	/// supplied.
	/// </summary>
	public UnityEngine.GameObject createObject(int objectType, int xPos, int zPos, int yPos, int rotation = 0, bool loadExternally = false, Dictionary<string, string> pFields = null, bool pCreateDuringTheGame = false, UnityEngine.GameObject pPlacedObject = null) {
		UnityEngine.Vector3 lPos = UnityEngine.Vector3.up;
		
		if (xPos == -1 || zPos == -1) {
			lPos = new UnityEngine.Vector3(gridControl.gridLightPosition.x, GameElements.getAddYForThisObject(objectType), gridControl.gridLightPosition.z);
		} else {
			lPos = new UnityEngine.Vector3(
				(float)xPos,
				GameElements.getAddYForThisObject(objectType) + yPos * OFFSET_BETWEEN_LEVELS,
				(float)zPos);
		}
		
		UnityEngine.GameObject lGameObject = null;
		
		
		UnityEngine.GameObject lPrefab = pPlacedObject == null ? ExternalAssetRepository.getPrefab(objectType) : pPlacedObject;
		
		GroundLevel lGrouldLevelXZ = getGroundLevel(yPos);
		int lInteractiveType = pFields != null ? int.Parse(pFields["it"]) : PropertiesController.determineTypeOfObject(objectType);
		// IDs 6, 501, 1009 and 1059 are instantiated, registered and passed to Main as
		// transmitters. ID 9 positions the player; 27 and 29 only mark the grid, with 29 also
		// adding an evacuation point. Every other ID goes to the default branch.
		switch(objectType)
		{
		case 6:
		case 501:
		case 1009:
		case 1059:
			// The instance keeps the prefab's rotation; the rotation argument is applied
			// afterwards by fillEveryGridInteraction.
			_startRotation = lPrefab.transform.rotation;
			lGameObject = GameObjectFactory.InstantiateWithDebug(lPrefab, lPos, _startRotation) as UnityEngine.GameObject;
			addInteractiveObjectWrapper(objectType, lInteractiveType, lGameObject, pFields, xPos, zPos, yPos, rotation, false);
			
			lGrouldLevelXZ.fillLevelGrid((int)lPos.x, (int)lPos.z, objectType);
			fillEveryGridInteraction(lGameObject, objectType, yPos, rotation, true);
			
			Main.getInstance().setTheTransmitterOnLevelOnInstatiate(lGameObject);
			break;
		case 9:
			// Nothing is instantiated here: the row sets the current ground level and ambient
			// sounds, binds the wrapper to the player's own game object and moves the player onto
			// the cell. lGameObject stays null.
			GridControl lGridControl = GridControl.getInstance();
			lGridControl.setGroundLevel(yPos);
			
			// Used only when start game from bootstrapper, no more time transit, all on one server by default
			chooseProperAmbientSoundsAccordingToEnvironment();
			
			addInteractiveObjectWrapper(objectType, lInteractiveType, PlayerAnimationControl.getInstance().gameObject, pFields, xPos, zPos, yPos, rotation, false);
			
			revivePlayerAtPostion(new int[] { xPos, zPos, yPos });
			
			PlayerAnimationControl.getInstance().updateLookAt();
			break;
		case 27:
			lGrouldLevelXZ.fillLevelGrid(xPos, zPos, 27);
			return null;
		case 29:
			lGrouldLevelXZ.fillLevelGrid(xPos, zPos, 29);
			EvacuationsPointControl.addEvacutationPoint(xPos, zPos, lGrouldLevelXZ.getLevel());
			return null;
		default:
			// Without a prefab nothing is created, but the grid is still marked with the ID at the
			// computed cell.
			if (lPrefab) {
				_startRotation = lPrefab.transform.rotation;
				lGameObject = pPlacedObject == null ?  GameObjectFactory.InstantiateWithDebug(lPrefab, lPos, _startRotation) as UnityEngine.GameObject : lPrefab;
				if (pPlacedObject != null) {
					pPlacedObject.transform.rotation = _startRotation;
					pPlacedObject.transform.position = lPos;
				}
				addInteractiveObjectWrapper(objectType, lInteractiveType, lGameObject, pFields, xPos, zPos, yPos, rotation, pCreateDuringTheGame);
				
				if (Array.BinarySearch(PropertiesController.IDS_ENEMY, objectType) > -1) {
					// Enemy prefabs must contain a LoSObject child. A group id "a12" becomes 12,
					// and "a" becomes an empty string whose failed TryParse sets 0 rather than
					// keeping -1; values without "a" leave the patrol group untouched.
					RobotLineOfSightObject lRobotLineOfSightObject = lGameObject.transform.Find("LoSObject").gameObject.GetComponent<RobotLineOfSightObject>();
					lRobotLineOfSightObject.myID = objectType;
					lRobotLineOfSightObject.CustomStart();
					IRobotControl lRobotControl = lGameObject.GetComponent<IRobotControl>();
					
					if (lRobotControl) {
						if (pFields != null && pFields.ContainsKey("enemy_group_id") && pFields["enemy_group_id"].Contains("a")) {
							string lGroupId = pFields["enemy_group_id"].Replace("a", string.Empty);
							int lIntGroupId = -1;
							int.TryParse(lGroupId, out lIntGroupId);
							lRobotControl.patrolGroupId = lIntGroupId;
						}
					} else {
						UnityEngine.Debug.LogError("Missing IRobotControl component for object.name='" + lGameObject.name + "'.");
					}
				}
				// Objects created during the game skip footprint registration and the rotation it
				// applies, so only the base cell written below is filled.
				if (!pCreateDuringTheGame) {
					fillEveryGridInteraction(lGameObject, objectType, yPos, rotation, true);
				}
			}
			lGrouldLevelXZ.fillLevelGrid((int)lPos.x, (int)lPos.z, objectType);
			break;
		}
		return lGameObject;
	}
	
	/// <summary>
	/// BASECAMP uses the same outland sound set as OUTLANDS; NONE and any other state leave ambient
	/// sounds unchanged.
	/// </summary>
	private void chooseProperAmbientSoundsAccordingToEnvironment() {
		GridControl lGridControl = GridControl.getInstance();
		switch (GameGlobalVariables.ENVIRONMENT_STATE) {
			case GameGlobalVariables.EnvironmentState.BASECAMP:
			lGridControl.SetProperAmbientSoundsAccordingToEnviroment(SoundNames.ENV_OUTLANDS_AMBIENT_SOUNDS_DICT,
				"Sounds/AmbienceSounds/Outlands/");
			break;
			case GameGlobalVariables.EnvironmentState.OUTLANDS:
			lGridControl.SetProperAmbientSoundsAccordingToEnviroment(SoundNames.ENV_OUTLANDS_AMBIENT_SOUNDS_DICT,
				"Sounds/AmbienceSounds/Outlands/");
			break;
			case GameGlobalVariables.EnvironmentState.DRIED_OCEAN:
			lGridControl.SetProperAmbientSoundsAccordingToEnviroment(SoundNames.ENV_DRIED_OCEAN_AMBIENT_SOUNDS_DICT,
				"Sounds/AmbienceSounds/DriedOcean/");
			break;
			case GameGlobalVariables.EnvironmentState.SNOWBORDER:
			lGridControl.SetProperAmbientSoundsAccordingToEnviroment(SoundNames.ENV_SNOWBORDER_AMBIENT_SOUNDS_DICT,
				"Sounds/AmbienceSounds/Snowborder/");
			break;
			case GameGlobalVariables.EnvironmentState.NONE:
			break;
			default:
			break;
		}
	}

	/// <summary>
	/// playerPostion is [x, z, level]. Where the tile may be overwritten, ID 9 is written and the
	/// player object registered. The player moves to (x, addY(9) + level * 5, z) even if that write
	/// was refused, then the grid control is reset and the camera root placed at DISTANCE from the
	/// player.
	/// </summary>
	public void revivePlayerAtPostion(int[] playerPostion) {
		if (fillTileWithID(9, playerPostion[0], playerPostion[1], playerPostion[2], 9)) {
			getGroundLevel(playerPostion[2]).fillInteractiveObject(playerPostion[0], playerPostion[1], _player.gameObject);
		}

		UnityEngine.Vector3 lPos = new UnityEngine.Vector3(playerPostion[0], GameElements.getAddYForThisObject(9) + playerPostion[2] * OFFSET_BETWEEN_LEVELS, playerPostion[1]);

		_player.position = lPos;
		gridControl.resetGridControl(lPos);
		gridControl.invokeMircoMove();

		CameraSelection.getMainCameraRoot().transform.position = GameGlobalVariables.CameraValues.DISTANCE + _player.position;
		gridControl.SetDefaultVecFromCamToPlayer();
	}
	
	/// <summary>
	/// A non-negative effect is applied first: 1 dust storm, 2 with sparks, 3 snow, 4 snow with
	/// wind; the default of -1 skips this. Parsed light settings, when present, are used instead of
	/// the type switch. Types 0 to 5 map to presets, and other values change nothing.
	/// </summary>
	public void fitLightsAccordingToType(int typeOfLightParam, int pTypeOfEffect = -1) {
		if (pTypeOfEffect >= 0) {
			switch (pTypeOfEffect) {
			case 0:
				// nothing to do none effect
				break;
			case 1:
				EnvironmentSettings.e_dustStorm();
				break;
			case 2:
				EnvironmentSettings.e_dustStormWithSparks();
				break;
			case 3:
				EnvironmentSettings.e_snow();
				break;
			case 4:
				EnvironmentSettings.e_snowWithWind();
				break;
			default:
				// nothing to do
				break;
			}
		}

		if (LightSettingsParser.lightSettings != null) {
			LightSettingsParser.adjustSettings( LightSettingsParser.lightSettings );
			return;
		}
		switch (typeOfLightParam) {
		case 0: // ForestColors
			EnvironmentSettings.outland_01();
			break;
		
		case 1: // DriedOcean
			EnvironmentSettings.driedOcean_01();
			break;
		
		case 2: // Outlands
			EnvironmentSettings.outland_colorHarmony();
			break;
		
		case 3: // Outlands with colour problem
			EnvironmentSettings.outland_darkerMood();
			break;
		
		case 4: // Outlands Noir
			EnvironmentSettings.outland_darkMood();
			break;
		
		case 5: // Outlands Night
			EnvironmentSettings.outland_night();
			break;
		}
	}
	
	/// <summary>
	/// Decides whether a wind-pushed object may enter a cell. Values 0 and 20 count as free.
	/// Trigger grounds are free only for the tags MoveableObject and MoveableObjectOnFire, cell
	/// slots accept the object, and a cell already holding the moving object counts as free.
	/// pYLevel must be a valid level, because the getGroundLevel result is used directly.
	/// </summary>
	public bool cheackIfTileIsEmptyForWindReact(int i, int j, int pYLevel, string objectTag, UnityEngine.GameObject objectLookingForSpace) {
		GroundLevel lCurrentGroundLevel = getGroundLevel(pYLevel);
		int lCheckingValue = lCurrentGroundLevel.getLevelGridValueAtPosition(i, j);
		IInteractiveObject lCheckingIOP = lCurrentGroundLevel.getInteractiveObject(i, j);
		
		switch (lCheckingValue) {
			case 0:
			case 20:
				return true;
			default:
				if (Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, lCheckingValue) != -1) {
					if (objectTag == "MoveableObject" || objectTag == "MoveableObjectOnFire") {
						return true;
					}
					return false;
				}
				
				if (lCheckingIOP is InteractiveLiftAndBridgeCellSlots) {
					return true;
				}
				if (objectLookingForSpace == lCurrentGroundLevel.getGameObject(i, j)) {
					return true;
				}
				return false;
		}
	}
	
	//deprecated, use Int3 instead for all coordinates
	public int[][] determinateGridAreaOfThisObject(int xLocal, int zLocal, int idObject, int rotate = 0) {
		// Returns [x, z] pairs, origin first and then each non-zero offset: offsets (0,0), (1,0)
		// and (0,1) at (4, 7) give (4,7), (5,7) and (4,8). Level offsets are dropped, so offsets
		// that differ only by level produce repeated pairs.
		Int3[] lDetermintedGrid = BasicIntersection.determineGrid(idObject, rotate);
		
		List<int[]> lGridList = new List<int[]>();
		lGridList.Add(new int[] { xLocal, zLocal });
		
		foreach (Int3 iter in lDetermintedGrid) {
			if (iter.x == 0 && iter.y == 0) {
				continue;
			}
			lGridList.Add(new int[] { iter.x + xLocal, iter.y + zLocal });
		}
		int[][] lGridArea = lGridList.ToArray();
		
		return lGridArea;
		
	}
	
	/// <summary>
	/// Uses the bounds stored by initLevelGrid; a width of 10 accepts x from 0 to 9.
	/// </summary>
	public bool isTileInsideLevel(int x, int z) {
		return (x >= 0 && x < GamePlay.Levels.LEVEL_01_X) && (z >= 0 && z < GamePlay.Levels.LEVEL_01_Y);
	}
	
	/// <summary>
	/// Returns false outside the level, for grid values 27, 28, 29, 3 and 16, and for doors and
	/// trigger grounds. Every other value, including an empty 0, may be overwritten.
	/// </summary>
	public bool cheackIfTileMayBeOverwriten(int i, int j, int pYLevel) {
		if (!isTileInsideLevel(i, j)) {
			return false;
		}
		
		int lGridValue = getGroundLevel(pYLevel).getLevelGridValueAtPosition(i, j);
		switch (lGridValue) {
		case 27:
		case 28:
		case 29:
		case 3:
		case 16:
			return false;
		default:
			if (Array.IndexOf(PropertiesController.IDS_DOORS_ONLY_FOR_LAYERS, lGridValue) != -1) {
				return false;
			}
			if (Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, lGridValue) != -1) {
				return false;
			}
			return true;
		}
	}
	
	/// <summary>
	/// An empty 0, the player's own 9 and trigger grounds are walkable. An NPC cell counts as
	/// walkable only when it is the player's current target.
	/// </summary>
	public bool cheackIfTileIsWalkableForPlayer(int i, int j, int lYLevel) {
		if (!isTileInsideLevel(i, j)) {
			return false;
		}
		
		int lGridValue = getGroundLevel(lYLevel).getLevelGridValueAtPosition(i, j);
		switch (lGridValue) {
		case 0:
		case 9:
			return true;
		default:
			if (Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, lGridValue) != -1) {
				return true;
			}
			/* hackfix due to code, that blocks movement of character on points he selected, if at that point a npc character is present */
			if (Array.IndexOf(PropertiesController.IDS_NPC, lGridValue) != -1 && GFTools.compareTiles(gridControl.playerTarget, new int[] { i, j })) {
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// ID is the value written and objectType picks the rule: 28 writes unconditionally, others
	/// only when cheackIfTileMayBeOverwriten agrees. The return value tells whether the write
	/// happened; revivePlayerAtPostion passes 9 for both.
	/// </summary>
	public bool fillTileWithID(int ID, int i, int j, int pYLevel, int objectType) {
		GroundLevel lCurrentGroundLevel = getGroundLevel(pYLevel);

		switch (objectType) {
		case 28:
			lCurrentGroundLevel.fillLevelGrid(i, j, ID);
			return true;
		default:
			if (cheackIfTileMayBeOverwriten(i, j, pYLevel)) {
				lCurrentGroundLevel.fillLevelGrid(i, j, ID);
				return true;
			}
			return false;
		}
	}
	
	/* Destroy after use */
	private UnityEngine.GameObject _fireSoundsPrefab;
	/// <summary>
	/// Holds only the most recent fire sound instance created by loadDecoObjects; OnDestroy sets it
	/// to null.
	/// </summary>
	private UnityEngine.GameObject _fireSoundsInstant;
	/// <summary>
	/// Loop clips loaded in Awake; loadDecoObjects picks one at random per fire object.
	/// </summary>
	private UnityEngine.AudioClip[] _fireLoopSounds;
}
