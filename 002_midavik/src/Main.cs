/*
 * Runs one gameplay level as a scene-wide singleton: it resets shared statics, registers the
 * level's objectives as they are spawned, counts them down as they are completed, and decides when
 * the player wins. Awake clears static state and subscribes to the host page events, and Start
 * gathers the other singletons. Play begins when START_GAME_FROM_FLASH arrives and
 * beginActionOnLoadedLevel runs, which starts the tile flood fill and a once-per-second timed-win
 * check. The counters below and the GameGlobalVariables settings are shared by decreaseObjectives,
 * checkIfPlayerWonLevel and the getters. The win, lose and revive paths end in coroutines that
 * either return to the menu scene or restart the level behind a fade overlay.
 */
using static GamePlay;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Main : FMonoBehaviour
{
    /// <summary>
    /// Dispatched by decreaseAmountOfShieldGenerators once the shield generator count falls to
    /// zero.
    /// </summary>
    public const string ENERGY_KNOT_SHIELD_IS_DESTROYED = "energy_knot_shield_is_destroyed";

    /// <summary>
    /// Dispatched on this object from showWinPopup, after the GAME_OVER guard and the end-of-frame
    /// wait.
    /// </summary>
    public const string ON_WIN = "on_win";

	/// <summary>
	/// Static, so the value is shared across scene loads; Awake resets GameGlobalVariables but does
	/// not touch this field.
	/// </summary>
	public static bool isDailyMission = false;

    public const int GUI_REVIVE = 0;

    public const int GUI_FAILURE = 1;

    public const int GUI_LOADING = 2;

    /// <summary>
    /// Holds the bool carried at index 0 of "on_js_pause_event"; handleFlashPause overwrites it on
    /// each event.
    /// </summary>
    private bool _pauseInFlashContent;

    private ContextPausingManager _contextPausingManager;

    /// <summary>
    /// Read only in Awake, where it is copied into GameGlobalVariables.LOADINGLEVEL.
    /// </summary>
    private bool _loadLevelOnStartFromBackEnd = true;

    private CameraPrepareControl _cameraPrepareControl;

    public LevelGridControl levelGridControl;

    /// <summary>
    /// Fixed-size slots filled in order by addNpc; slots that later hold null are left out of the
    /// count made by cheackNumberOfNpcsLeft.
    /// </summary>
    [HideInInspector]
    public UnityEngine.GameObject[] npcsOnLevel;

    [HideInInspector]
    public System.Collections.Generic.List<UnityEngine.GameObject> enemiesOnLevel;

    [HideInInspector]
    public System.Collections.Generic.List<RobotControl> robotControlsOnLevel;

    /// <summary>
    /// The same array instance is handed to every GeneratorControl, so a generator registered early
    /// still sees generators added later.
    /// </summary>
    [HideInInspector]
    public UnityEngine.GameObject[] transmittersOnLevel;

    public int initHumansOnLevel;

    /// <summary>
    /// Created empty in Awake.
    /// </summary>
    public System.Collections.Generic.List<string> rescuedNpcs;

    /// <summary>
    /// Raised and lowered by the shield generator calls; energyKnotsHaveShield reports whether it
    /// is above zero.
    /// </summary>
    private int _amountOfShieldGenerators;

    private SoundControl _soundControl;

    private ErrorInfo3DTextControl _errorInfo3DTextControl;

    /// <summary>
    /// Each objective kind keeps related counters: the plain "Number" counts registrations
    /// (recomputed for NPCs and transmitters by the cheack methods), "real" counts those not yet
    /// completed and is decremented in decreaseObjectives, and "init"/"max" holds the total used in
    /// collected = total - real.
    /// </summary>
    private int _npcsNumber;

    private int _robotsNumber;

    private int _transmittersNumber;

    private int _realTransmittersNumber;

    private int _realNpcsNumber;

    private int _realRobotsNumber;

    /// <summary>
    /// Also raised by addRobotsRespawnedDuringGame, so robots respawned during play count toward
    /// the total shown as getInitRobots.
    /// </summary>
    private int _maxRobotsNumber;

    private int _initNPCsNumber;

    private int _initTransmitternNumber;

    private GridControl _gridControl;

    private GameStatsManager _gameStatsManager;

    /// <summary>
    /// Two elements, [movement data, speed], built by setCameraPreparationData; stays null if that
    /// setter was not called before beginActionOnLoadedLevel passes it on.
    /// </summary>
    private string[] _cameraMovementData;

    /// <summary>
    /// Time.time captured when playerWon runs.
    /// </summary>
    public float wonTime;

    private GUIStyle _amountOfCrystalsGUIStyle;

    public static bool showLoading;

    /// <summary>
    /// Static and only replaced by setNewLoots; generateLoot does nothing while it is null.
    /// </summary>
    private static LootController _lootController;

    /// <summary>
    /// Filled lazily by GetPlayer; addAudioListenerIfNotExist reads the field directly, so the
    /// cache must already be filled when that method runs.
    /// </summary>
    public static UnityEngine.GameObject _playerGO;

    public static UnityEngine.GameObject _guiObject;

    private static Main _meInstance;

    /// <summary>
    /// Finds the object named "_MainObject" on first use and caches its Main. While the result is
    /// null the lookup is repeated on each call, and a destroyed cached instance compares equal to
    /// null in Unity, so a new scene's instance is found again.
    /// </summary>
    public static Main getInstance()
    {
        if (_meInstance == null)
        {
            var lSObject = GameObject.Find("_MainObject");
            _meInstance = (lSObject != null) ? lSObject.GetComponent<Main>() : null;
        }

        return _meInstance;
    }

    private void Awake()
    {
        // Set sound from flash. This is must do call before any other code or systems that uses sound.
        if (BootstrapperFlow.hasGameStartedFromBootstrapper)
        {
            Facade.InstanceFacade.data.SFXVolume = Facade.InstanceFacade.data.SFXVolume;
        }

        // Resetting before the assignments to LOADINGLEVEL and CONSOLE_ENABLED at the end of this
        // method keeps the reset from wiping them.
        GameGlobalVariables.resetAllStaticVariables();

        ExternalAssetRepository.init();

        this.rescuedNpcs = new List<string>();

        //Console commande
        this.gameObject.AddComponent<MobileConsoleController>();

        // These static flags outlive a scene load, so they are cleared here to keep a restarted
        // level from seeing the previous level's state.
        IRobotAnimationControl.restartInProcess = false;
        GeneratorControl.restartInProcess = false;

        //clean FTimers statics
        FTimer.resetPooler();

        //clean Robot08
        Robot08Control.CleanPooler();

        this._amountOfShieldGenerators = 0;
        this._pauseInFlashContent = false;

        GC.Collect();

        // The handler casts data index 0 to bool, so this event must carry a bool as its first
        // item.
        JSCallControl.getInstance().addEventListener("on_js_pause_event", this.handleFlashPause);
        // LevelGridControl tells JSCallControl when the level is built; play begins then.
        JSCallControl.getInstance().addEventListener(JSCallControl.START_GAME_FROM_FLASH, e => this.beginActionOnLoadedLevel());

        // The arrays are sized to the per-level maximums; addNpc and
        // setTheTransmitterOnLevelOnInstatiate write by index, so registering more than the
        // maximum throws IndexOutOfRangeException.
        npcsOnLevel = new UnityEngine.GameObject[GamePlay.NPC.MAX_NPC_ON_LEVEL];
        enemiesOnLevel = new System.Collections.Generic.List<UnityEngine.GameObject>();
        robotControlsOnLevel = new System.Collections.Generic.List<RobotControl>();
        transmittersOnLevel = new UnityEngine.GameObject[Enemy.MAX_GENERATORS_ON_LEVEL];

        _amountOfCrystalsGUIStyle = new GUIStyle();
        _amountOfCrystalsGUIStyle.clipping = TextClipping.Clip;
        _amountOfCrystalsGUIStyle.alignment = TextAnchor.UpperCenter;
        _amountOfCrystalsGUIStyle.font = (UnityEngine.Font)Resources.Load("GUI/MessageOnFailAndLeave/Revive_popup/MyriadPro-SemiboldCond");
        _amountOfCrystalsGUIStyle.fontSize = 24;
		_amountOfCrystalsGUIStyle.normal.textColor = Color.white;

        MainSwitchController lSMainSwitchController = MainSwitchController.getInstance();
        lSMainSwitchController.initCharacterInfo();
        if (VersionAndLevel.IS_FACEBOOK_VERSION)
        {
            lSMainSwitchController.setCharacter((Facade.InstanceFacade.data.User.gender == "male") ? 0: 0, false);
        }
        else
        {
            lSMainSwitchController.setCharacter(0, true);
        }

        // Remains true until beginActionOnLoadedLevel sets it to false when play starts.
        GameGlobalVariables.LOADINGLEVEL = this._loadLevelOnStartFromBackEnd;

        if (!VersionAndLevel.IS_FACEBOOK_VERSION)
        {
            GameGlobalVariables.CONSOLE_ENABLED = true;
        }
    }


    /// <summary>
    /// Runs once a second through the InvokeRepeating call in beginActionOnLoadedLevel, so
    /// WIN_AFTER_TIME_SEC counts down in seconds. With 3, the third call lowers it to 0 and calls
    /// playerWon. Later calls stop at the guard below, so this path wins only once.
    /// </summary>
    public void checkIfWinByLossingTheTimeIsTrue()
    {
        if (!GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME)
        {
            return;
        }

        if (GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME_SEC <= 0)
        {
            return;
        }

        GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME_SEC--;

        if (GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME_SEC <= 0)
        {
            GameGlobalVariables.DailyMissionSettings.WIN_AFTER_TIME_SEC = 0;

            this.playerWon();
        }
    }

    /// <summary>
    /// Only instance references are dropped here. The static caches stay in place, but a destroyed
    /// GameObject compares equal to null in Unity, so GetPlayer and GetGUIObject look the objects
    /// up again in the next scene.
    /// </summary>
    private void OnDestroy()
    {
        this._contextPausingManager = null;
        this._cameraPrepareControl = null;
        this.levelGridControl = null;
        this.npcsOnLevel = null;
        this.enemiesOnLevel = null;
        this.robotControlsOnLevel = null;
        this.transmittersOnLevel = null;
        this._soundControl = null;
        this._errorInfo3DTextControl = null;
        this._gridControl = null;
        this._gameStatsManager = null;
        this._cameraMovementData = null;
        this._amountOfCrystalsGUIStyle = null;
    }

    public void addAudioListenerIfNotExist()
    {
        if (Main._playerGO.GetComponent<AudioListener>() == null)
        {
            Main._playerGO.AddComponent<AudioListener>();
        }
    }

    public void setNewLoots(LootController pLootController)
    {
        _lootController = pLootController;
    }

    public void generateLoot(int pId, Vector3 pPos)
    {
        if (_lootController == null)
        {
            return;
        }

        _lootController.generateLoot(pId, pPos);
    }

    public void setReviveModeOnDailyMission(bool pIsDailyMission)
    {
        Main.isDailyMission = pIsDailyMission;
    }

    public void addRobotsRespawnedDuringGame(int pAmountOfAdditionalRobots)
    {
        this._realRobotsNumber += pAmountOfAdditionalRobots;
        this._maxRobotsNumber += pAmountOfAdditionalRobots;
    }

    public int getMaxRobotNumber()
    {
        return _maxRobotsNumber;
    }

    public void increaseAmountOfShieldGenerators()
    {
        this._amountOfShieldGenerators += 1;
    }

    /// <summary>
    /// With two generators registered, the first call leaves 1 and returns. The second call leaves
    /// 0, passes the assertion and dispatches ENERGY_KNOT_SHIELD_IS_DESTROYED.
    /// </summary>
    public void decreaseAmountOfShieldGenerators()
    {
        this._amountOfShieldGenerators -= 1;
        if (this._amountOfShieldGenerators > 0)
        {
            return;
        }

        FAssert.Assert.isTrue(this._amountOfShieldGenerators == 0);

        dispatchEvent(ENERGY_KNOT_SHIELD_IS_DESTROYED);
    }

    public bool energyKnotsHaveShield()
    {
        return this._amountOfShieldGenerators > 0;
    }

    private void handleFlashPause(CustomEvent e)
    {
        this._pauseInFlashContent = (bool)(e.getDataAt(0));
    }


    /// <summary>
    /// Each counted case broadcasts [1, collected, total], where collected is computed after the
    /// decrement. With 5 transmitters, the first one destroyed sends (1, 1, 5). LIGHT_OBJECT
    /// changes no counter but still runs the win check below.
    /// </summary>
    public void decreaseObjectives(ObjectiveType pObjectiveType)
    {
        switch (pObjectiveType)
        {
            case ObjectiveType.GENERATOR:
                this._realTransmittersNumber -= 1;
                var lTransmitterEvent = new CustomEvent("transmittersValueWasChanged");
                lTransmitterEvent.addData(1);
                lTransmitterEvent.addData(getCollectedTransmitters());
                lTransmitterEvent.addData(getInitTransmitters());
                GameGlobalEventDispatcher.Instance.dispatchEvent(lTransmitterEvent);
                break;
            
            case ObjectiveType.NPC:
                this._realNpcsNumber -= 1;
                var lNPCEvent = new CustomEvent("npcsValueWasChanged");
                lNPCEvent.addData(1);
                lNPCEvent.addData(getCollectedNpcs());
                lNPCEvent.addData(getInitNPCs());
                GameGlobalEventDispatcher.Instance.dispatchEvent(lNPCEvent);
                break;

            case ObjectiveType.ROBOT:
                this._realRobotsNumber -= 1;
                var lRobotEvent = new CustomEvent("robotsValueWasChanged");
                lRobotEvent.addData(1);
                lRobotEvent.addData(getCollectedRobots());
                lRobotEvent.addData(getInitRobots());
                GameGlobalEventDispatcher.Instance.dispatchEvent(lRobotEvent);
                break;

            case ObjectiveType.LIGHT_OBJECT:
                break;
        }

        checkIfPlayerWonLevel();
    }


    /// <summary>
    /// True when exactly one transmitter is left, which is the case just before the decrement for
    /// that last one.
    /// </summary>
    public bool amILastGenerator()
    {
        return _realTransmittersNumber == 1;
    }

    /// <summary>
    /// With no-goal missions this never wins. When GAME_OVER is already set it returns true without
    /// calling playerWon again. Otherwise, if any of the three mission flags is on, only the
    /// flagged objectives have to reach zero and unflagged ones count as done; with none on, the
    /// level is won when every transmitter is gone.
    /// </summary>
    private bool checkIfPlayerWonLevel()
    {
        bool isWinConditionIsNoGoal = GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_NO_GOAL;
        if (isWinConditionIsNoGoal)
        {
            return false;
        }

        bool isGameWonAlready = GameGlobalVariables.GAME_OVER;
        if (isGameWonAlready)
        {
            return true;
        }

        bool isDefaultWonConditionIsOnOrOff =
            (GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_DESTROY_ENERGY_KNOTS
            || GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_KILL_ROBOTS
            || GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_SAVE_HUMANS
            );

        if (isDefaultWonConditionIsOnOrOff) // won if all mission objects are collected
        {
            var isTransmittersCollected = true;
            var isRobotsCollected = true;
            var isNPCsCollected = true;

            if (GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_DESTROY_ENERGY_KNOTS)
            {
                isTransmittersCollected = (_realTransmittersNumber <= 0);
            }

            if (GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_KILL_ROBOTS)
            {
                isRobotsCollected = (_realRobotsNumber <= 0);
            }

            if (GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_SAVE_HUMANS)
            {
                isNPCsCollected = (_realNpcsNumber <= 0);
            }

            if (isNPCsCollected && isRobotsCollected && isTransmittersCollected)
            {
                this.playerWon();
                return true;
            }

            return false;
        }
        else // won if all energy knots are destroyed
        {
            bool lHasTransmittersRunOut = (_realTransmittersNumber <= 0);
            // Requires at least one transmitter to have been registered, so a level without
            // transmitters does not count as won from the start with a count of 0.
            lHasTransmittersRunOut = (_initTransmitternNumber != 0) && (lHasTransmittersRunOut);

            if (lHasTransmittersRunOut)
            {
                this.playerWon();
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Records the win time, stops bonus-time counting and blocks zoom before starting the popup
    /// coroutine. The coroutine exits at once if GAME_OVER is already set.
    /// </summary>
    public void playerWon()
    {
        this.wonTime = Time.time;
        this._gameStatsManager.stopCountingBonusTime();
        NewGuiZoom.getInstance().blockZoom = true;
        
        this.StopCoroutine("showWinPopup");
        this.StartCoroutine(this.showWinPopup());
    }

    private void initConsoleCommands()
    {
    }

    /// <summary>
    /// Toggles between the two control types; any value other than ONE_BUTTON becomes ONE_BUTTON.
    /// </summary>
    public void switchMouseControl()
    {
        if (GameGlobalVariables.MOUSE_CONTROL_TYPE == GameGlobalVariables.PlayerControlType.ONE_BUTTON)
        {
            GameGlobalVariables.MOUSE_CONTROL_TYPE = GameGlobalVariables.PlayerControlType.TWO_BUTTONS;
        }
        else
        {
            GameGlobalVariables.MOUSE_CONTROL_TYPE = GameGlobalVariables.PlayerControlType.ONE_BUTTON;
        }
    }

    private void commitCrash()
    {
        AppReporter.Checkpoint("Committed crash via console");

        object lException = null;
        lException.Equals(lException);
    }

    /// <summary>
    /// Chooses between the show and hide events from the static debug flag on IRobotControl.
    /// </summary>
    public void reInitCollider()
    {
        if (IRobotControl._FDebug_CAPSULE_COLLIDERS)
        {
            this.dispatchEvent("show_all_colliders");
        }
        else
        {
            this.dispatchEvent("hide_all_colliders");
        }

    }

    // Use this for initialization
    private void Start()
    {
        // Initialized before setTheShield below reads PLAYER_HAS_SHIELD_ON_START.
        GameGlobalVariables.Shield.initialize(100.0f);

        this.initConsoleCommands();

        this._errorInfo3DTextControl = ErrorInfo3DTextControl.getInstance();

        this._contextPausingManager = ContextPausingManager.getInstance();

        this._gameStatsManager = GameStatsManager.getInstance();

        this._cameraPrepareControl = GameObject.Find("CameraPrepare").GetComponent<CameraPrepareControl>();
        this._gridControl = GridControl.getInstance();

        this._soundControl = SoundControl.getInstance();

        this._gridControl.tunrOnOffGridCursor(false, false);

        PlayerAnimationControl.getInstance().isRunning = false;

        this._gameStatsManager.setTheShield(GameGlobalVariables.Shield.PLAYER_HAS_SHIELD_ON_START,false,false);

        if (GameGlobalVariables.ON_EXIT_FULLSCREEN)
        {
            GameGlobalVariables.UI_SET_TO_NEW_RESOLUTION = false;
        }
        bool isLevelLoadedFromLevelEditor = BootstrapperFlow.hasGameStartedFromBootstrapper || JSCallControl.isRestart;
        if (!isLevelLoadedFromLevelEditor)
        {
            this.levelGridControl.loadLevel("gf_sb_sample_09");
        }

        if (BootstrapperFlow.hasGameStartedFromBootstrapper)
        {
            JSCallControl.getInstance().configuration(null);
        }
    }

    /// <summary>
    /// Sets enabled on every renderer in the array; a null array or element throws.
    /// </summary>
    public void RenderSwitch(Renderer[] elements, bool render)
    {
        for (var elemit = 0; elemit < elements.Length; elemit++)
        {
            elements[elemit].enabled = render;
        }
    }

    /// <summary>
    /// Unsubscribes from both events first, so the method is never registered twice. If the data is
    /// not ready yet it subscribes only to dataReady and returns, so it runs again when the data
    /// arrives. It then builds the level from the backend string, removes "Blocker" and shows the
    /// GUI_Layout renderers.
    /// </summary>
    private void InitLevelData()
    {
        LevelLoader.GetInstance().levelLoaded -= InitLevelData;

        VersionControll.GetInstance().dataReady -= InitLevelData;

        if (!VersionControll.GetInstance().IsDataReady())
        {
            VersionControll.GetInstance().dataReady += InitLevelData;
            return;
        }

        LevelFileDBControl.getInstance().loadLevelByData(LevelLoader.RESPONSE_FROM_BACKEND_LEVEL_DATA_STRING, LevelLoader.GetInstance().CurrentLevelName);

        UnityEngine.GameObject.Destroy(Main.FindGameObject("Blocker"));

        this.RenderSwitch(Main.FindGameObject("GUI_Layout").GetComponentsInChildren<Renderer>(), true);
    }

    /// <summary>
    /// The event argument is ignored; the level name comes from VersionAndLevel.
    /// </summary>
    private void initMapLoadingWhenItsLoadedOnGFServer(CustomEvent e)
    {
        this.levelGridControl.loadLevel(VersionAndLevel.TO_BE_LOADED_LEVELNAME);
    }

    /// <summary>
    /// Builds "334, 335, ..., 442, ", which is 109 ids each followed by ", " including the last. It
    /// prints the string and also returns it.
    /// </summary>
    public string printAssetsID()
    {
        string lIDs = string.Empty;
        const int BEGIN_ID = 334;
        const int END_ID = 442;

        for (int lId = BEGIN_ID; lId <= END_ID; lId++)
        {
            lIDs += lId.ToString() + ", ";
        }

        MonoBehaviour.print(lIDs);

        return lIDs;
    }

    public void setCameraPreparationData(string cameraMovementData, string cameraSpeed)
    {
        _cameraMovementData = new string[2];
        _cameraMovementData[0] = cameraMovementData;
        _cameraMovementData[1] = cameraSpeed;
    }

    /// <summary>
    /// Runs when the level is built. StopAllCoroutines cancels any coroutine already running on
    /// this behaviour before the flood fill starts. The timed-win check first fires after 1 second
    /// and then once a second.
    /// </summary>
    public void beginActionOnLoadedLevel()
    {
        GameGlobalVariables.LOADINGLEVEL = false;
        Main.showLoading = false;
        PlayerAnimationControl.getInstance().isRunning = false;
        GameGlobalVariables.LAST_LOADED_LEVELNAME = VersionAndLevel.TO_BE_LOADED_LEVELNAME;
        GameGlobalVariables.TIME_FROM_APPLICATION_START_TO_GAME_BEGIN = Time.time;

        this.StopAllCoroutines();
        // Started by string name, so it can also be stopped by that name.
        this.StartCoroutine("fillFieldByUnwakableRecursivly");
        this.InvokeRepeating("checkIfWinByLossingTheTimeIsTrue", 1f, 1f);

        this._cameraPrepareControl.startCameraPrepare(_cameraMovementData);

        if (Facade.onMinigameStart != null)
        {
            Facade.onMinigameStart.Invoke("game_begin", 0);
            AppReporter.Checkpoint("Load minigame - finish");
        }
    }

    /// <summary>
    /// Waits about two frames, then flood-fills the player's ground level from its four corners and
    /// waits in proportion to the level's area. It then fills every ground level from (0,0), one
    /// frame apart. For a 100x100 level the wait is 2.5 * 10000 / 9100, about 2.75 s; for 30x30 it
    /// is about 0.25 s. playerPosition[2] is the ground level index.
    /// </summary>
    private IEnumerator fillFieldByUnwakableRecursivly()
    {
        yield return new WaitForSeconds(Time.deltaTime * 2.0f);

        var lCountGroundLevels = LevelGridControl.getInstance().getGroundLevels().Count;
        var lPlayerLevel = _gridControl.playerPosition[2];
        var lSize = LevelGridControl.getInstance().getGroundLevel(lPlayerLevel).getSize();

        this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(0, 0), 27, 0, LevelGridControl.getInstance().getGroundLevel(lPlayerLevel)));
        this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(lSize.x - 1, lSize.y - 1), 27, 0, LevelGridControl.getInstance().getGroundLevel(lPlayerLevel)));
        this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(lSize.x - 1, 0), 27, 0, LevelGridControl.getInstance().getGroundLevel(lPlayerLevel)));
        this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(0, lSize.y - 1), 27, 0, LevelGridControl.getInstance().getGroundLevel(lPlayerLevel)));
        
        yield return new WaitForSeconds(2.5f * ((lSize.x * lSize.y) / (10000.0f - 900.0f)));

        var j = 0;
        while (j < lCountGroundLevels)
        {
            this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(0, 0), 27, 0, LevelGridControl.getInstance().getGroundLevel(j)));
            yield return new WaitForSeconds(Time.deltaTime);
            j++;
        }
    }

    /// <summary>
    /// Coroutine flood fill: after a frame's worth of delay it writes fillWithID at pPos, then
    /// starts a separate coroutine for each in-bounds 4-neighbour whose value equals lookingForIDs.
    /// The fill therefore spreads about one step per frame, and the caller does not wait for it to
    /// finish. The start tile is written whatever its value, unless it already holds fillWithID.
    /// </summary>
    private IEnumerator fillRecursivlyAllTilesWith(Int2 pPos, int fillWithID, int lookingForIDs, GroundLevel lGroundLevel)
    {
        // The grid's y size is the Z extent. Valid positions are 0..lXSize-1 and 0..lZSize-1,
        // which the neighbour checks below keep to.
        int lXSize = lGroundLevel.getSize().x;
        int lZSize = lGroundLevel.getSize().y;

        yield return new WaitForSeconds(Time.deltaTime);

        var lCurrentLevelGridValue = lGroundLevel.getLevelGridValueAtPosition(pPos.x, pPos.y);

        // One tile can be queued by two neighbours before it is written. The second coroutine to
        // reach it sees fillWithID here and stops, so each tile expands only once.
        if (lCurrentLevelGridValue == fillWithID)
        {
            yield break;
        }

        lGroundLevel.fillLevelGrid(pPos.x, pPos.y, fillWithID);

        if (((pPos.x < (lXSize - 1))) && (lookingForIDs == lGroundLevel.getLevelGridValueAtPosition(pPos.x + 1, pPos.y)))
        {
            this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(pPos.x + 1, pPos.y), fillWithID, lookingForIDs, lGroundLevel));
        }

        if (pPos.x > 0 && (lookingForIDs == lGroundLevel.getLevelGridValueAtPosition(pPos.x - 1, pPos.y)))
        {
            this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(pPos.x - 1, pPos.y), fillWithID, lookingForIDs, lGroundLevel));
        }

        if ((pPos.y < lZSize - 1) && (lookingForIDs == lGroundLevel.getLevelGridValueAtPosition(pPos.x, pPos.y + 1)))
        {
            this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(pPos.x, pPos.y + 1), fillWithID, lookingForIDs, lGroundLevel));
        }

        if ((pPos.y > 0) && (lookingForIDs == lGroundLevel.getLevelGridValueAtPosition(pPos.x, pPos.y - 1)))
        {
            this.StartCoroutine(this.fillRecursivlyAllTilesWith(new Int2(pPos.x, pPos.y - 1), fillWithID, lookingForIDs, lGroundLevel));
        }
    }

    /// <summary>
    /// Rounds the player's world x and z to grid cells with Mathf.Round, which rounds halves to
    /// even: 2.5 becomes 2 and 3.5 becomes 4. The ground level comes from playerPosition[2].
    /// </summary>
    public void checkIfFirsPlayerPositionIsTriggerArea()
    {
        var lPlayerGameObject = GetPlayer();

        TriggerController.getInstance().checkTriggerArea(
                             (int)Mathf.Round(lPlayerGameObject.transform.position.x),
                             (int)Mathf.Round(lPlayerGameObject.transform.position.z),
                             _gridControl.playerPosition[2]);
    }

    /// <summary>
    /// Each non-null enemy must have a child named "LoSObject"; Transform.Find returns null
    /// otherwise, and the GetComponent call would then throw.
    /// </summary>
    public void turnOnOfEnmiesLoS(bool isOn)
    {
        RobotLineOfSightObject lRLinfScript = null;
        for (var lI = 0; lI < this.enemiesOnLevel.Count; lI++)
        {
            if (this.enemiesOnLevel[lI] == null)
            {
                continue;
            }

            lRLinfScript = this.enemiesOnLevel[lI].transform.Find("LoSObject").GetComponent<RobotLineOfSightObject>();
            if (lRLinfScript != null)
            {
                lRLinfScript.enabled = isOn;
            }
        }
    }

    /// <summary>
    /// Writes into the next free slot index and raises both the registration and remaining counts.
    /// The total is set to the registration count, so each add also raises getInitNPCs.
    /// </summary>
    public void addNpc(UnityEngine.GameObject pGameObject)
    {
        this.npcsOnLevel[_npcsNumber] = pGameObject;
        var lNScript = pGameObject.GetComponent<NPCControl>();

        this._npcsNumber += 1;
        this._realNpcsNumber += 1;
        this._initNPCsNumber = _npcsNumber;
    }

    /// <summary>
    /// Unity's bool conversion skips NPCs without an NpcAnimationControl.
    /// </summary>
    public void setNPCsMachines()
    {
        for (int i = 0; i < NPC.MAX_NPC_ON_LEVEL; i++)
        {
            if (npcsOnLevel[i] != null)
            {
                NpcAnimationControl lNScript = npcsOnLevel[i].GetComponent<NpcAnimationControl>();
                if (lNScript)
                {
                    lNScript.initMachine();
                }
            }
        }
    }

    /// <summary>
    /// Skips two specific ids and robots already listed, and changes no counters, so robots added
    /// here do not count toward the kill-robots objective.
    /// </summary>
    public void addEnemyOnLevelOnlyInArrays(UnityEngine.GameObject pRobot, int pId)
    {
        if (pId == 7777 || pId == 10001)
        {
            return;
        }

        if (enemiesOnLevel.Contains(pRobot))
        {
            return;
        }

        enemiesOnLevel.Add(pRobot);
        robotControlsOnLevel.Add(pRobot.GetComponent<RobotControl>());
    }

    /// <summary>
    /// Unlike the array-only variant, this does no duplicate check and raises all three robot
    /// counters.
    /// </summary>
    public void addEnemyOnLevel(UnityEngine.GameObject lGameObject)
    {
        enemiesOnLevel.Add(lGameObject);
        robotControlsOnLevel.Add(lGameObject.GetComponent<RobotControl>());

        this._robotsNumber += 1;
        this._realRobotsNumber += 1;
        this._maxRobotsNumber += 1;
    }

    public int countHybrids()
    {
        return _realRobotsNumber;
    }

    /// <summary>
    /// The slot is written before the null check, so a null argument clears the current slot
    /// without advancing the count, and the next call writes to that same slot. Total and remaining
    /// are both set to the registration count: after 3 registrations both are 3.
    /// </summary>
    public void setTheTransmitterOnLevelOnInstatiate(UnityEngine.GameObject transmiterGameObject)
    {
        this.transmittersOnLevel[_transmittersNumber] = transmiterGameObject;

        if (transmiterGameObject == null)
        {
            return;
        }
        var lEXScript = transmiterGameObject.GetComponent<GeneratorControl>();
        if (lEXScript)
        {
            lEXScript.transmittersOnLevel = transmittersOnLevel;
        }
        this._transmittersNumber += 1;
        this._initTransmitternNumber = _transmittersNumber;
        this._realTransmittersNumber = _transmittersNumber;
    }

    public int getInitTransmitters()
    {
        return _initTransmitternNumber;
    }

    public int getInitRobots()
    {
        return _maxRobotsNumber;
    }

    public int getInitNPCs()
    {
        return _initNPCsNumber;
    }

    public int getCollectedTransmitters()
    {
        // Total minus remaining: with 5 registered and 2 left, this returns 3.
        return _initTransmitternNumber - _realTransmittersNumber;
    }

    public int getRealNumberOfTransmitters()
    {
        return _realTransmittersNumber;
    }

    public int getCollectedNpcs()
    {
        return _initNPCsNumber - _realNpcsNumber;
    }

    public int getRealNumberOfNpcs()
    {
        return _realNpcsNumber;
    }

    /// <summary>
    /// Uses the maximum, which includes respawned robots, so with 4 spawned, 2 respawned and 1 left
    /// this returns 5.
    /// </summary>
    public int getCollectedRobots()
    {
        return _maxRobotsNumber - _realRobotsNumber;
    }

    public int getRealNumberOfRobots()
    {
        return _realRobotsNumber;
    }

    public int getNumberOfTransmitters()
    {
        return _transmittersNumber;
    }

    public int getNumberOfNpcs()
    {
        return _npcsNumber;
    }

    /// <summary>
    /// Returns the remaining count, the same value as getRealNumberOfRobots and countHybrids.
    /// </summary>
    public int getNumberOfRobots()
    {
        return _realRobotsNumber;
    }

    /// <summary>
    /// Recounts the non-null slots and overwrites _npcsNumber with the result, which changes
    /// getNumberOfNpcs and the index the next addNpc writes to. The remaining and total counts are
    /// left alone.
    /// </summary>
    public int cheackNumberOfNpcsLeft()
    {
        int lNumOfSlaves = 0;
        for (int i = 0; i < NPC.MAX_NPC_ON_LEVEL; i++)
        {
            if (npcsOnLevel[i] != null)
            {
                    lNumOfSlaves++;
                }
        }
        _npcsNumber = lNumOfSlaves;
        return lNumOfSlaves;
    }

    /// <summary>
    /// Recounts non-null transmitter slots into _transmittersNumber, leaving the remaining and
    /// total counts unchanged.
    /// </summary>
    public int cheackNumberOfTransmittersLeft()
    {
        int lNumOfEnergy = 0;
        for (int lit = 0; lit < Enemy.MAX_GENERATORS_ON_LEVEL; lit++)
        {
            if (transmittersOnLevel[lit] != null)
            {
                lNumOfEnergy += 1;
            }
        }

        this._transmittersNumber = lNumOfEnergy;

        return lNumOfEnergy;
    }

    /// <summary>
    /// Pauses and announces the win at once, then waits one end-of-frame before fading the music,
    /// recording the result and copying level stats into JSCallControl.statistics. Points are
    /// rounded up with Ceil here. After the configured delay it stops the round with BackToMenu as
    /// the callback.
    /// </summary>
    private IEnumerator showWinPopup()
    {
        if (GameGlobalVariables.GAME_OVER)
        {
            yield break;
        }

        NewGuiZoom.getInstance().resetOnRestart();
        _contextPausingManager.pauseOnGameWon(true);
        GameGlobalEventDispatcher.Instance.dispatchEvent("playerWin");

        yield return new WaitForEndOfFrame();

        SoundControl.getInstance().streamSoundController.fadeOut(true);

        if (Facade.InstanceFacade != null)
        {
            Facade.InstanceFacade.gameplayContext.gameResult = GamePlayResult.WIN;
        }

        this._gridControl.closeFreezingMode(true);

        this.dispatchEvent(ON_WIN);

        NewGuiZoom.getInstance().blockZoom = true;

        GameGlobalVariables.TIME_FROM_BEGIN_TO_THE_END_OF_GAME = Time.time - GameGlobalVariables.TIME_FROM_APPLICATION_START_TO_GAME_BEGIN;
        GameGlobalVariables.NUMBER_OF_STARS = GameGlobalVariables.LevelStats.ACHIVED_STARS;
        GameGlobalVariables.LevelStats.MAX_ROBOT_NUMBER = getMaxRobotNumber();
        JSCallControl.statistics.roundStatistics.timebous = GameGlobalVariables.LevelStats.BONUS_SCORE;
        JSCallControl.statistics.energyStatistics.remaining = GameGlobalVariables.LevelStats.ENERGY;
        JSCallControl.statistics.levelRelatedStatistics.stars = GameGlobalVariables.NUMBER_OF_STARS;
        JSCallControl.statistics.levelRelatedStatistics.points = Mathf.Ceil(GameGlobalVariables.LevelStats.SCORE);

        _soundControl.playSound("win", false);

        this.StartCoroutine(this.waitForSecondsBeforeLoadLevelWin(GameGlobalVariables.WAIT_TIME_AFTER_ANIMATION_OF_VICTORY_IS_RELEASED));
    }

    /// <summary>
    /// Follows the win path but without the end-of-frame wait. It also counts a death and does not
    /// round the points. After SHOW_LOSE_AFTER_SEC it asks the GUI for the revive screen.
    /// </summary>
    public void showLoosePopup()
    {
        if(GameGlobalVariables.GAME_OVER)
        {
            return;
        }

        NewGuiZoom.getInstance().resetOnRestart();
        _contextPausingManager.pauseOnGameOver(true);
        GameGlobalEventDispatcher.Instance.dispatchEvent("playerLoose");
		if(Facade.InstanceFacade != null && Facade.InstanceFacade.gameplayContext != null){
			Facade.InstanceFacade.gameplayContext.gameResult = GamePlayResult.FAIL;
		}
        
        JSCallControl.statistics.roundStatistics.deaths++;
        GameGlobalVariables.TIME_FROM_BEGIN_TO_THE_END_OF_GAME = Time.time - GameGlobalVariables.TIME_FROM_APPLICATION_START_TO_GAME_BEGIN;
        GameGlobalVariables.NUMBER_OF_STARS = GameGlobalVariables.LevelStats.ACHIVED_STARS;
        JSCallControl.statistics.roundStatistics.timebous = GameGlobalVariables.LevelStats.BONUS_SCORE;
        JSCallControl.statistics.energyStatistics.remaining = GameGlobalVariables.LevelStats.ENERGY;
        JSCallControl.statistics.levelRelatedStatistics.stars = GameGlobalVariables.NUMBER_OF_STARS;
        JSCallControl.statistics.levelRelatedStatistics.points = GameGlobalVariables.LevelStats.SCORE;

        _soundControl.playSound("levelLost", false);

        this.StartCoroutine(this.waitAndShowLoosePopupInGUI(GameGlobalVariables.SHOW_LOSE_AFTER_SEC));
    }

    private IEnumerator waitAndShowLoosePopupInGUI(float delay)
    {
        yield return new WaitForSeconds(delay);

        GameGlobalEventDispatcher.Instance.dispatchEvent("showReviveScreen");
    }

    public void onConfirmThatPlayerHasEnoughtCrystalToRevive()
    {
        actionOnRevive();
    }

    /// <summary>
    /// Removes the energy net and web, revives the player at the stored grid cell, and clears
    /// GAME_OVER and the restart popup flag. It lifts four pause contexts, refills energy, forces
    /// the shield on, enables revive god mode and shows the notice above the player.
    /// playerPosition[0] and [1] are used as x and z.
    /// </summary>
    public void actionOnRevive()
    {
        Robot10BulletMaker.DestroyEnergyNet();

        GameGlobalVariables.PLAYER_IS_IN_WEB_MODE = false;

        GridControl.getInstance().destroyWeb();
        NewGuiZoom.getInstance().resetOnRestart();

        levelGridControl.revivePlayerAtPostion(_gridControl.playerPosition);
        GameGlobalVariables.MenuElements.RESTARTPOPUP_IS_ON = false;
        GameGlobalVariables.GAME_OVER = false;

        var lSNewGuiZoom = NewGuiZoom.getInstance();
        lSNewGuiZoom.blockZoom = false;

        _contextPausingManager.pauseOnZoomOut(false);
        _contextPausingManager.pauseOnGameOver(false);
        _contextPausingManager.pauseOnActionOrTriggeredWindow(false);
        _contextPausingManager.pauseOnLevelMenu(false);

        GameGlobalVariables.LevelStats.ENERGY = GameGlobalVariables.LevelStats.MAX_ENERGY;

        // Captured before setTheShield(true, ...) runs, so the gameStatsManager call below
        // receives the shield state from before the revive.
        var lOldShield = GameGlobalVariables.Shield.PLAYER_HAS_SHIELD;

        this._gameStatsManager.setTheShield(true,false,true);

        PlayerAnimationControl.getInstance().actionOnRevive();

        GameGlobalVariables.Cheats.GOD_MODE_REVIVE = true;

        _soundControl.playSound("revive", false);


        _errorInfo3DTextControl.enableErrorInfo(
            new Vector3(_gridControl.playerPosition[0], LevelGridControl.CURRENT_LEVEL_ADD_Y+2.5f, _gridControl.playerPosition[1]), 
            ErrorCommunicats.GOD_MODE_FOR_SECONDS_IS_ON,
            1.5f);

        this._gameStatsManager.actionOnRevive(lOldShield);

        // GAME_OVER was cleared above, so objectives completed while the player was down can still
        // produce a win here.
        checkIfPlayerWonLevel();

        IRobotAnimationControl.restartInProcess = false;

        // After about two frames the timer raises the player by 0.01 units.
        FTimer lSRepositionTimer = FTimer.createTimer(Time.deltaTime * 2.0f);
        lSRepositionTimer.addEventListener("e_timer_complete", this.fixInternetUnityBugWithCollisionDetection);
    }

    private void fixInternetUnityBugWithCollisionDetection(CustomEvent e)
    {
        GetPlayer().transform.position += Vector3.up * 0.01f;
    }


    /// <summary>
    /// Unity's bool conversion returns null when no Main is found.
    /// </summary>
    public static UnityEngine.GameObject GetMainGameObject()
    {
        _meInstance = getInstance();
        return (_meInstance) ? _meInstance.gameObject : null;
    }

    public static UnityEngine.GameObject FindGameObject(string pName)
    {
        return UnityEngine.GameObject.Find(pName);
    }

    /// <summary>
    /// Looks the object up by name lazily; after a scene change the destroyed cache compares equal
    /// to null, so the object is found again.
    /// </summary>
    public static UnityEngine.GameObject GetGUIObject()
    {
        if (_guiObject == null)
        {
            _guiObject = Main.FindGameObject("GUIObject");
        }

        return _guiObject;
    }


    public static UnityEngine.GameObject GetPlayer()
    {
        if (_playerGO == null)
        {
            _playerGO = Main.FindGameObject("Player");
        }

        return _playerGO;
    }

    private IEnumerator waitForSecondsBeforeLoadLevelWin(float delay)
    {
        yield return new WaitForSeconds(delay);

        JSCallControl.getInstance().stopRound(false, BackToMenu);
    }

    public void restartLevel()
    {
        RestartCurrentLevel();
    }

    public void quitLevel()
    {
        BackToMenu();
    }

    /// <summary>
    /// Removes every listener from the global dispatcher and the global timer pause dispatcher, so
    /// handlers from this scene do not fire after the next one loads.
    /// </summary>
    public void CleanStatic()
    {
        IRobotAnimationControl.Clean();
        NewGuiZoom.Clean();
        SoundControl.Clean();
        PrefabRetriever.Clean();

        GameGlobalEventDispatcher.Instance.removeEventListeners();

        FTimer.globalTimerPauseDispatcher.removeEventListeners();
    }

    public void BackToMenu()
    {
        this.StartCoroutine(BackToMenuCourutine());
    }

    /// <summary>
    /// Steps are spaced by three end-of-frame waits. It fades the overlay in and waits for the
    /// callback, deactivates the gameplay roots, destroys level objects, releases external assets
    /// and clears statics. It then queues cleanup tasks on the facade object, loads the menu scene
    /// and starts the tasks.
    /// </summary>
    public IEnumerator BackToMenuCourutine()
    {
        for (int i = 0; i < 3; ++i)
        {
            yield return new WaitForEndOfFrame();
        }

        // The lambda clears the captured flag when the fade finishes; the loop yields one frame
        // per pass until then, so it waits for as long as the callback has not run.
        bool overlayFadeingIn = true;
        GameplaySceneChangeOverlay.Instance.FadeInAndExecute(() => { overlayFadeingIn = false; });
        while (overlayFadeingIn == true)
        {
            yield return null;
        }

        for (int i = 0; i < 3; ++i)
        {
            yield return new WaitForEndOfFrame();
        }

        SceneEndCommon();

        for (int i = 0; i < 3; ++i)
        {
            yield return new WaitForEndOfFrame();
        }

        LevelGridControl.getInstance().destroyObjects();
        levelGridControl.externalAssetsController.releaseMemory();

        this.CleanStatic();

        GameObject lSFacadeGameObject = Facade.InstanceFacadeGameObject;
        MTTaskManager lSTaskManager = lSFacadeGameObject.GetComponent<MTTaskManager>();

        MOCKUPRemoteCommunication lSCallMeCallMe = lSFacadeGameObject.AddComponent<MOCKUPRemoteCommunication>();
        CleanUpGameplay lSCleaner = lSFacadeGameObject.AddComponent<CleanUpGameplay>();
        lSTaskManager.AddTask(lSCleaner);
        lSTaskManager.AddTask(lSCallMeCallMe, 1);
        Application.LoadLevel(Scenes.SCENE_WELRIRIX_MAIN);
        lSTaskManager.StartTasks();
    }

    private void RestartCurrentLevel()
    {
        this.StartCoroutine(RestartCurrentLevelCoroutine());
    }

    /// <summary>
    /// Uses the same fade and teardown as BackToMenuCourutine, minus the initial frames and the
    /// object and asset release, and ends by asking JSCallControl to restart.
    /// </summary>
    private IEnumerator RestartCurrentLevelCoroutine()
    {
        bool overlayFadeingIn = true;
        GameplaySceneChangeOverlay.Instance.FadeInAndExecute(() => { overlayFadeingIn = false; });
        while (overlayFadeingIn == true)
        {
            yield return null;
        }

        for (int i = 0; i < 3; ++i)
        {
            yield return new WaitForEndOfFrame();
        }

        SceneEndCommon();

        for (int i = 0; i < 3; ++i)
        {
            yield return new WaitForEndOfFrame();
        }

        JSCallControl.getInstance().restart();
    }

    /// <summary>
    /// Deactivates the roots of the grid and the main camera and every direct child of the UI
    /// gameplay camera except the overlay, so the overlay stays visible during the transition.
    /// </summary>
    private static void SceneEndCommon()
    {
        GridControl.getInstance().transform.root.gameObject.SetActive(false);
        CameraSelection.getMainCamera().transform.root.gameObject.SetActive(false);

        Transform lSC = GameplaySceneChangeOverlay.Instance.transform;
        foreach (Transform lSChild in CameraSelection.getUIGameplayCamera().transform)
        {
            if (lSChild != lSC) lSChild.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Flips y against the screen height and drops z: y becomes |y - Screen.height|. With a height
    /// of 600, y 100 becomes 500 and y 700 becomes 100.
    /// </summary>
    public static Vector2 threeDimensionToTwoConverter(Vector3 point)
    {
        Vector3 lSVector3 = point;
        float lY = lSVector3.y - Screen.height;
        lSVector3 = new Vector3(lSVector3.x, (lY > 0)? lY : -lY, 0);
        return new Vector2(lSVector3.x, lSVector3.y);
    }


    /// <summary>
    /// The level-menu pause is only toggled while the restart popup is not shown.
    /// </summary>
    private void pauseGame(bool pauseEnabled)
    {
        if (!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuResrtarPopup"))
        {
            _contextPausingManager.pauseOnLevelMenu(pauseEnabled);
        }
    }


    /// <summary>
    /// Passed to decreaseObjectives; each value except LIGHT_OBJECT lowers one remaining counter.
    /// </summary>
    public enum ObjectiveType
    {
        GENERATOR,
        NPC,
        ROBOT,
        LIGHT_OBJECT
    }
}
