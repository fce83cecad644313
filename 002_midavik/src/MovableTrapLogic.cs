/*
 * Moves two guns together along parallel rails with two beams between them, cycling through MOVE
 * (beams on, guns sliding), WAIT (guns held at a rail end, beams still hurting) and IDLE (beams
 * off, recharging). The constructor works out the rail endpoints and then stays paused until the
 * map's interactive objects are added. At that point initMovableTrap builds the beams and starts a
 * per-frame timer. Each tick, adjustLerpRatio advances the state and one shared ratio, and
 * updateFunc then lerps both guns along their rails.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovableTrapLogic{
	ISoundControl _soundControl;
	private const int _RAIL1THMIN = 0;
	private const int _RAIL1THMAX = 1;
	private const int _RAIL2THMIN = 2;
	private const int _RAIL2THMAX = 3;
	private const float _WARND_SOUND_BEFORE_DELAY = 1f;
	private float _offTime;
	
	private float _onTime;
	private float _waitTime;
	MovableTrapStates __currentState;
	
	Transform _1thGun;
	Transform _2thGun;
	
	/// <summary>
	/// Position along the rails, 0 at the min endpoints and 1 at the max; while _lerpDir is false
	/// the ratio rises toward 1.
	/// </summary>
	float _lerpRatio;
	bool _lerpDir;
	Vector3[] _railMinAndMaxPoints;
	/// <summary>
	/// Shared by all instances and filled by the first constructor call.
	/// </summary>
	static Dictionary<int, int> _RAIL_LENGTH;
	bool _pause;
	
	/// <summary>
	/// One countdown reused by WAIT (set from _waitTime) and IDLE (set from _offTime). It starts at
	/// zero, so the first tick goes straight from IDLE to MOVE.
	/// </summary>
	float _waitCounter;
	LightningBolt[] _lightningBolt;
	private BulletMaker _bulletMaker;
	private bool _playerIsInRange = false;
	private GameObject _fxLoaderPrefab;
	private GameObject _fxLoaderObject;
	/// <summary>
	/// The first beams-off call only sets this flag, so no loader effects spawn when the beams are
	/// first created.
	/// </summary>
	private bool isReady;
	private bool _playWarnSound = true;
	private FTimer _updateTimer;
	public MovableTrapLogic( float pOffTime, float pOnTime, float pWaitTime, int pRotation, GameObject pGameObject, int pId){
		_bulletMaker = BulletMaker.getInstance();
		
		if(_RAIL_LENGTH == null){
			createRailLengthDictinary();
		}
		
		_pause = false;
		_lerpDir = false;
		_lerpRatio = 0;
		_1thGun = pGameObject.transform.Find("1");
		_2thGun = pGameObject.transform.Find("2");
		_railMinAndMaxPoints = getRailPoints(pId, pGameObject.transform.position);
		_offTime = pOffTime;
		_onTime = pOnTime;
		_waitTime = pWaitTime;
		_soundControl = new BaseSoundControl(pGameObject, SoundNames.MOVABLE_TRAP_LOGIC_DICT, "Sounds/Traps/", true);
		
		// IDLE is already the field's default, so this assignment plays no sounds.
		_currentState = MovableTrapStates.IDLE;
		_pause = true;
		LevelGridControl.getInstance().addEventListener("interactive_objects_added_to_map_event", initMovableTrap);
	}
	
	/// <summary>
	/// The setter acts only on a real change, so assigning the same state again replays no sound.
	/// </summary>
	MovableTrapStates _currentState {
		get { return __currentState; }
		set {
			if(__currentState != value){
				__currentState = value;
				switch(__currentState){
				case MovableTrapStates.IDLE:
					_soundControl.stopSound("MovableTrapMoveLoop");
					_soundControl.stopSound("MovableTrapBeamLoop");
					break;
				case MovableTrapStates.MOVE:
					_soundControl.playSound("MovableTrapStartMove");
					_soundControl.playSound("MovableTrapMoveLoop", -1, true);
					_soundControl.playSound("MovableTrapBeamLoop", -1, true);
					break;
				case MovableTrapStates.WAIT:
					_soundControl.playSound("MovableTrapStopMove");
					break;
				}
			}
		}
	}
	
	void initMovableTrap(CustomEvent e){
		LevelGridControl.getInstance().removeEventListener("interactive_objects_added_to_map_event", initMovableTrap);
		
		// A zero on-time leaves the trap without beams or a timer, which also keeps
		// adjustLerpRatio from dividing by _onTime.
		if(_onTime == 0)
			return;
		createLightningBolt();
		_updateTimer = FTimer.createUpdateTimer(updateFunc);
		ContextPausingManager.getInstance().addEventListener("pause_event", handlePause);
		_pause = false;
	}
	
	private void createLightningBolt(){
		
		_lightningBolt = new LightningBolt[2];
		
		// Both beam origins sit 0.7 units against this side vector, raised 0.8 or 1.23 units. Each
		// target offset re-applies that height plus the horizontal shift back to gun 1's centre.
		Vector3 pos = Vector3.Cross(_1thGun.forward, Vector3.up).normalized;;
		GameObject pObj;
		
		
		pObj = GameObjectFactory.InstantiateWithDebug(Resources.Load("MovableTrap/movableTrapBeam")) as GameObject;
		pObj.transform.parent = _1thGun;
		pObj.transform.localPosition = Vector3.zero;
		pObj.transform.position += (Vector3.up*0.8f)-(pos*0.7f);
		_lightningBolt[0] = pObj.GetComponent<LightningBolt>() as LightningBolt;
		_lightningBolt[0].target = _2thGun;
		Vector3 p = _1thGun.position-pObj.transform.position;
		p.y = 0;
		_lightningBolt[0].setTargetOffsetFromCenterOfTransform((Vector3.up*0.8f)+p);
		
		pObj = GameObjectFactory.InstantiateWithDebug(Resources.Load("MovableTrap/movableTrapBeam")) as GameObject;
		pObj.transform.parent = _1thGun;
		pObj.transform.localPosition = Vector3.zero;
		pObj.transform.position += (Vector3.up*1.23f)-(pos*0.7f);
		_lightningBolt[1] = pObj.GetComponent<LightningBolt>() as LightningBolt;
		_lightningBolt[1].target = _2thGun;
		p = _1thGun.position-pObj.transform.position;
		p.y = 0;
		_lightningBolt[1].setTargetOffsetFromCenterOfTransform((Vector3.up*1.23f)+p);
		
		turnOnLightingBolt(false);
	}
	
	private void hitPlayerInRange(){
		if(GameGlobalVariables.Cheats.GOD_MODE_REVIVE){
			return;
		}
		// The ray starts 0.5 units along minus Cross(forward, up) from gun 1 and runs 3 units
		// further that way, toward gun 2's rail. Mask 256 tests only layer 8.
		Vector3 from = _1thGun.position-(Vector3.Cross(_1thGun.forward, Vector3.up).normalized*0.5f);
		Vector3 to = (-Vector3.Cross(_1thGun.forward, Vector3.up).normalized*3)+from;
		
		Ray ray = new Ray(from, to-from);
		
		RaycastHit rayCastHit = new RaycastHit();
		if(Physics.Raycast( ray, out rayCastHit, 3, 256)){
			SoundControl.getInstance().playSound("soundHitByLaserTrap", false);
			_bulletMaker.lockFloatingHp(true);
			// Per-second damage is scaled by frame time, so 10 per second at 0.02 s deals 0.2 this
			// frame. A true result from TakeDamage is counted as a beam-trap death.
			JSCallControl.statistics.damage_beamtraps += GamePlay.GameElements.RAIL_TRAP_DMG_PER_SECOND * Time.deltaTime;
			
			if( GameGlobalVariables.LevelStats.TakeDamage( GamePlay.GameElements.RAIL_TRAP_DMG_PER_SECOND * Time.deltaTime, false, false, false ) ){
				JSCallControl.statistics.death_beam_trap++;
			}
			_bulletMaker.lockFloatingHp(false);
			_playerIsInRange = true;
		}
		else{
			_playerIsInRange = false;
		}
	}
	
	private void spawnLoaderFx(Vector3 pPosition, Quaternion pRotation){
		_fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, pPosition, pRotation, _offTime, null);
		// Equal min and max energy make every particle last exactly the recharge time.
		_fxLoaderObject.particleEmitter.maxEnergy = _offTime;
		_fxLoaderObject.particleEmitter.minEnergy = _offTime;
	}
	
	private void turnOnLightingBolt(bool pVisible){
		if(_lightningBolt == null)
			return;
		// Every beams-off call after the first spawns charging effects at both beam origins and
		// both target points.
		if(!pVisible){
			if(!isReady){
				isReady = true;
			}
			else{
				spawnLoaderFx(_lightningBolt[0].transform.position, _lightningBolt[0].transform.rotation);
				spawnLoaderFx(_lightningBolt[1].transform.position, _lightningBolt[1].transform.rotation);
				spawnLoaderFx(_lightningBolt[0].target.position + _lightningBolt[0]._targetOffsetFromCenterOfTransform, _lightningBolt[0].target.rotation);
				spawnLoaderFx(_lightningBolt[1].target.position + _lightningBolt[1]._targetOffsetFromCenterOfTransform, _lightningBolt[0].target.rotation);
			}
		}
		
		_lightningBolt[0].TurnOnOffFade(pVisible, _onTime);
		_lightningBolt[1].TurnOnOffFade(pVisible, _onTime);
	}
	
	private void createRailLengthDictinary(){
		_RAIL_LENGTH = new Dictionary<int, int>();
		_RAIL_LENGTH.Add(1018, BasicIntersection.determineGrid(1018, 0).Length/2);
		_RAIL_LENGTH.Add(1019, BasicIntersection.determineGrid(1019, 0).Length/2);
		_RAIL_LENGTH.Add(1020, BasicIntersection.determineGrid(1020, 0).Length/2);
	}
		
	private Vector3[] getRailPoints( int pId, Vector3 pParentPosition ){
		Vector3[] pointsArr = new Vector3[4];
		Vector3 right = Vector3.Cross(_1thGun.forward, Vector3.up).normalized;
		Vector3 front = _1thGun.forward.normalized;
		// Each gun travels half the rail length minus 0.5 each way from gun 1's local position, so
		// a length of 6 gives ±2.5. pId must be one of the three dictionary keys, or the indexer
		// throws.
		float newLength = _RAIL_LENGTH[pId]*0.5f;
		newLength -= 0.5f;
		Vector3 localPos = _1thGun.transform.localPosition;
		pointsArr[_RAIL1THMIN] = (-front*newLength) + localPos;		//minpos para o rail 1
		pointsArr[_RAIL1THMAX] = (front*newLength) + localPos;	//maxpos para o rail 1
		pointsArr[_RAIL2THMIN] = (-front*newLength) + localPos + (-right*4);		//minpos para o rail 2
		pointsArr[_RAIL2THMAX] = (front*newLength) + localPos + (-right*4);		//maxpos para o rail 2
		return pointsArr;
	}
	
	private void handlePause(CustomEvent e){
		_pause = ((bool)e.getDataAt(0));
	}
	
	private void updateFunc(){
		if(_pause){
			return;
		}
		if (GameGlobalVariables.GAME_OVER) {
			return;
		}
		adjustLerpRatio();
		_1thGun.localPosition = Vector3.Lerp(_railMinAndMaxPoints[_RAIL1THMIN],_railMinAndMaxPoints[_RAIL1THMAX],_lerpRatio);
		_2thGun.localPosition = Vector3.Lerp(_railMinAndMaxPoints[_RAIL2THMIN],_railMinAndMaxPoints[_RAIL2THMAX],_lerpRatio);
	}
	
	private void playWarnSoundIfDue(){
		// Fires once per countdown; the state changes in adjustLerpRatio re-arm it.
		if(_playWarnSound && _waitCounter <= _WARND_SOUND_BEFORE_DELAY){
			_soundControl.playSound("MovableTrapWarn");
			_playWarnSound = false;
		}
	}
	
	private void adjustLerpRatio(){
		
		// Captured before hitPlayerInRange updates the flag, so leaving the beam can be detected
		// this frame.
		bool wasPlayerOnRange = _playerIsInRange;
		int energy;
		
		if(_currentState == MovableTrapStates.WAIT){
			
			// The guns hold still at a rail end while the beams keep damaging, and the return
			// skips all movement.
			if(_waitCounter > 0){
				playWarnSoundIfDue();
				_waitCounter -= Time.deltaTime;
				hitPlayerInRange();
				
				energy = Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY);
				if((wasPlayerOnRange && !_playerIsInRange) || energy == 0){
					_bulletMaker.checkAndShowEnergyInfo(true, false);
				}
				
				return;
			}
			_playWarnSound = true;
			_currentState = MovableTrapStates.IDLE;
			_waitCounter = _offTime;
			turnOnLightingBolt(false);
			return;
		}else if(_currentState == MovableTrapStates.IDLE){
			// IDLE only counts down; when the countdown ends it turns the beams on and falls
			// through to move in the same frame.
			if(_waitCounter > 0){
				playWarnSoundIfDue();
				_waitCounter -= Time.deltaTime;
				return;
			}
			_playWarnSound = true;
			turnOnLightingBolt(true);
			_currentState = MovableTrapStates.MOVE;
			
		}
		
		hitPlayerInRange();
		
		energy = Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY);
		if((wasPlayerOnRange && !_playerIsInRange) || energy == 0){
			_bulletMaker.checkAndShowEnergyInfo(true, false);
		}
		
		// The ratio step per frame makes one sweep take about _onTime seconds. With _onTime 2 and
		// 0.5 s frames the ratio goes 0.25, 0.5, 0.75, 1, then 1.25, which is clamped to 1 and
		// switches to WAIT.
		float x = (Time.deltaTime/_onTime);
		if(_lerpDir){
			_lerpRatio -= x;
			
			if(_lerpRatio < 0){
				_lerpRatio = 0;
				_lerpDir = !_lerpDir;
				_waitCounter = _waitTime;
				_currentState = MovableTrapStates.WAIT;
			}
		}else{
			_lerpRatio += x;
			if(_lerpRatio > 1){
				_lerpRatio = 1;
				_lerpDir = !_lerpDir;
				_waitCounter = _waitTime;
				_currentState = MovableTrapStates.WAIT;
			}
		}
	}
	
	public void Clean(){
		// Removing the init listener covers a trap that is cleaned before the map event fired.
		LevelGridControl.getInstance().removeEventListener("interactive_objects_added_to_map_event", initMovableTrap);
		ContextPausingManager.getInstance().removeEventListener("pause_event", handlePause);
		FTimer.destroyTimer(ref _updateTimer);
		if(_soundControl != null){
			_soundControl.Clean();
		}
		_soundControl = null;
	}
	
	private enum MovableTrapStates{
		IDLE,
		WAIT,
		MOVE
	}
	
}
