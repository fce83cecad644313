using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Releases waves in order after a delay, either after level load or once its trigger fires. One
/// hybrid spawns at a time, taken from pools filled in advance.
/// </summary>
public class WaveOfHybridsLogic {
	public int amountOfWaves;

	private List<WaveOfHybridData> _waveOfHybridsData;
	private FTimer _timer;
	private float _timeCounter;

	private bool _throwExceptionOnAddingNewWaves;
	private int _currentIndex;

	private GroundLevel _groundLevel;
	private InteractiveWaveOfHybrids _interactiveWaveOfHybrid;
	private Int2[] _waypoints;
	private LevelGridControl _levelGridControl;

	private int _triggerID;
	private Dictionary<int, FPool<GameObject>> _robotsPool;
	private int _dir;
	private int _lastFrameOfRespawn;

	public WaveOfHybridsLogic(InteractiveWaveOfHybrids pMyCreator, int pTriggerID) {
		_robotsPool = new Dictionary<int, FPool<GameObject>>();
		_triggerID = pTriggerID;
		_interactiveWaveOfHybrid = pMyCreator;
		_waveOfHybridsData = new List<WaveOfHybridData>();
		_levelGridControl = LevelGridControl.getInstance();
		_levelGridControl.addEventListener("interactive_objects_added_to_map_event", this.handleInit);
	}

	private void createPoolerOfHybrids() {
		GameObject lRobot = null;
		List<int> lIDs = null;
		for (int i = 0; i < _waveOfHybridsData.Count; i++) {
			lIDs = _waveOfHybridsData[i].getHybridsToBeSpawned();
			for (int j = 0; j < lIDs.Count; j++) {
				if (!_robotsPool.ContainsKey(lIDs[j])) {
					//We dont have instanced this instance of robot
					_robotsPool.Add(lIDs[j], new FPool<GameObject>(this.onEmptyRobotsPooler, this.onHideRobotsPooler, lIDs.Count)); //Add new pool
				}
				// Instances are made at (0,0), level 0, and hidden until spawned.
				lRobot = _levelGridControl.createObject(lIDs[j], 0, 0, 0, 0, false, null, true, null);
				lRobot.GetComponent<RobotSoundControl>().customStart();
				lRobot.SetActive(false);
				_robotsPool[lIDs[j]].addElement(lRobot);
			}
		}
	}

	//Should never ever reach this!
	private GameObject onEmptyRobotsPooler() {
		Debug.LogException(new ArgumentException("onEmptyRobotsPooler <- it cant be called, if you see it, it means that robots pre-instantiating is not working properly in InteractiveAmbush"));
		return null;
	}

	private void onHideRobotsPooler(GameObject pRobot) {
	}

	private void handleInit(CustomEvent e) {
		_levelGridControl.removeEventListener("interactive_objects_added_to_map_event", this.handleInit);
		TriggerController lTriggerController = TriggerController.getInstance();
		//Init depending on trigger, if we have one
		if (_triggerID >= 0 && lTriggerController.triggerOfIDExists(_triggerID)) {
			lTriggerController.addEventListener("new_trigger", this.onInitByTrigger);
		} else {
			initTimeListener();
		}
	}

	private void onInitByTrigger(CustomEvent e) {
		int lHitId = (int)e.getDataAt(0);
		//We dont care about non-related triggers
		if (lHitId != _triggerID) {
			return;
		}
		TriggerController lTriggerController = TriggerController.getInstance();
		//We dont want to be calleed off
		lTriggerController.removeEventListener("new_trigger", this.onInitByTrigger);
		initTimeListener();
	}

	public void setWaypoints(Int2[] pWaypoints) {
		_waypoints = pWaypoints;
	}

	public int countWaves() {
		return _waveOfHybridsData.Count;
	}

	public void addWaveOfHybrids(WaveOfHybridData pWaveOfHybrids) {
		// Pools are built from the waves already parsed, so waves cannot be added after start.
		if (_throwExceptionOnAddingNewWaves) {
			throw new Exception("Invalid operation: new hybrid is added after initialization");
		}
		_waveOfHybridsData.Add(pWaveOfHybrids);
		Main.getInstance().addRobotsRespawnedDuringGame(pWaveOfHybrids.countHybrids());
	}

	public void initAfterParsing() {
		createPoolerOfHybrids();
	}

	public void initTimeListener() {
		_throwExceptionOnAddingNewWaves = true;
		if (_waveOfHybridsData.Count == 0) {
			return;
		}
		_groundLevel = _levelGridControl.getGroundLevel(_interactiveWaveOfHybrid.getLevel());
		FAssert.Assert.isNotNull(_groundLevel);
		_timer = FTimer.createUpdateTimer(this.updateTimer);
		// The first wave waits its own delayBeforeReleasing. Each later wave waits its own delay
		// after the previous wave is done.
		_timeCounter = _waveOfHybridsData[0].delayBeforeReleasing;
	}

	/// <summary>
	/// Spawns at most one hybrid per call. Returns true only once the wave is empty, so updateTimer
	/// calls it every frame until then.
	/// </summary>
	private bool respawnWaveUndexCurrentIndex() {
		//Nothing to respawn
		if (_waveOfHybridsData[_currentIndex].allHybridsAreRespawnedYet()) {
			//Done
			return true;
		}
		Int2 lPosition = findEmptyRespawnPoint();

		//Return and try to respawn in next frame hopefully is free
		if (_groundLevel.getInteractiveObject(lPosition.x, lPosition.y) != null) {
			return false;
		}

		//Let's don't spawn two humans on one frame, it caused a lot of mass problems like many clone of human on one place and more importantly 
		//sometime pathfind of new hybrid was not created correctly or even partially ..
		if (Mathf.Abs(UnityEngine.Time.frameCount - _lastFrameOfRespawn) < 3) {
			return false; //It will continue to respawn on next frame..
		}
		_lastFrameOfRespawn = UnityEngine.Time.frameCount;

		int lPlayerId = 0;
		int lIdOfHybridToRespawn = _waveOfHybridsData[_currentIndex].getNextHybridToBeRespawned();
		int lLevel = _interactiveWaveOfHybrid.getLevel();
		GroundLevel lGroundLevel = _levelGridControl.getGroundLevel(lLevel);
		// The instance comes from the pool for its id. An id left out of the pools has no key and
		// throws.
		GameObject lInstance = _levelGridControl.createObject(lIdOfHybridToRespawn, lPosition.x, lPosition.y, lLevel, _dir, false, null, true, _robotsPool[lIdOfHybridToRespawn].getElement());
		lGroundLevel.fillInteractiveObject(lPosition.x, lPosition.y, lInstance);
		lGroundLevel.fillLevelGrid(lPosition.x, lPosition.y, lIdOfHybridToRespawn); //For correct pathfinding AND COLLISION!!!
		lInstance.SetActive(true);
		//Make it patrol
		IRobotControl lRobotControl = lInstance.GetComponent<IRobotControl>();
		lRobotControl.patrolGroupId = -1; //Follow pat
		lRobotControl.initPatrolInfo();
		InteractiveEnemy lEnemy = (InteractiveEnemy)lInstance.GetComponent<MBInteractiveObject>().interactiveObject;
		lEnemy.initInternalScripts(lIdOfHybridToRespawn, lPlayerId, false, _waypoints, new Int3(lPosition.x, lPosition.y, lLevel), true);
		//For sure
		lRobotControl.playerInView = true;
		// Marks the hybrid as spawned from a wave rather than placed.
		lRobotControl.isntRespawnedFromAmbush = false; //It is respwawned from ambush.. We want to destoroy it on exit!
		//Immidietly update its Ai, because we like realistic prespawned humans, which looks like they was walking prior..
		RobotControl lHybridRobotControl = lInstance.GetComponent<RobotControl>();
		if (lHybridRobotControl != null) {
			lHybridRobotControl.myUpdateAfterBrifing = true;
		}

		return false;
	}

	//Find first free not taken position
	private Int2 findEmptyRespawnPoint() {
		List<Int2> lRespawnArea = _waveOfHybridsData[_currentIndex].getRespawnArea();
		for (int i = 0; i < lRespawnArea.Count; i++) {
			if (lRespawnArea[i].x == 0) {
				if (lRespawnArea[i].y == 0) {
					//Dismiss 0,0, since it should not occur, and beside if it occours, the hybirds are spawned always too soon
					continue;
				}
			}
			if (_groundLevel.getInteractiveObject(lRespawnArea[i].x, lRespawnArea[i].y) == null) {
				return lRespawnArea[i];
			}
		}
		//Raise warning but return empty field
		Int3 lInt3 = _interactiveWaveOfHybrid.getCachedTakenArea()[0];
		Debug.Log(lInt3.x + " : " + lInt3.z);
		return new Int2(lInt3.x, lInt3.z);
	}

	private void destoryTimer() {
		FTimer.destroyTimer(ref _timer);
	}

	private void updateTimer() {
		// While any menu is open, both the countdown and spawning pause.
		if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) {
			return;
		}
		_timeCounter -= Time.deltaTime;
		if (_timeCounter > 0) {
			return;
		}
		bool lRespanedSuccesfuly = respawnWaveUndexCurrentIndex();
		if (!lRespanedSuccesfuly) {
			//Try again now
			return;
		}
		++_currentIndex;
		// The timer is destroyed after the last wave, and updates stop.
		if (_currentIndex >= _waveOfHybridsData.Count) {
			destoryTimer();
			return;
		}
		_timeCounter = _waveOfHybridsData[_currentIndex].delayBeforeReleasing;
	}
}
