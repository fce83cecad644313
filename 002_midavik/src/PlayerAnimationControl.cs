/*
 * Drives the player character's animation, facing, hit reactions and regeneration. Awake and Start
 * fetch shared singletons, build one PlayerAnim state object per animation family and subscribe to
 * pause events. Each Update then runs UpdatePlayerAppearanceAccordingToActivityState, which uses
 * the current LookAtStateAccordingToActivity to compute a target direction, lets
 * UpdateAnimationAccordingToActivityState pick run, shoot or idle from GridControl's isRunning and
 * isShooting flags, and eases the transform toward that direction. Animation requests from
 * playAnimation pass lock, shield, game-over and web-mode checks before reaching the current
 * _animationState, while setAnimState swaps that state object by group number. The running and
 * shooting flags are shared with GridControl through property setters that write both sides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAnimationControl : FMonoBehaviour
{
    public static float SHOOT_ANIMATION_DURATION = 0.4f;
    /// <summary>
    /// Facing modes. UpdatePlayerAppearanceAccordingToActivityState switches on the current one
    /// every frame; the thrown-object and stun modes skip rotation entirely.
    /// </summary>
    public enum LookAtStateAccordingToActivity
    {
        LOOK_AT_CURSOR_WHEN_IDLE,
        LOOK_AT_TARGET_WHEN_SHOOTING,
        LOOK_AT_LIGHTNING_BOLT_WHEN_SHOOTING,
        LOOK_AT_THROWN_OBJECT_PLACE_AT_END_OF_SHOOTING_BEAM,
        LOOK_FROZEN_DURING_STUN,
        LOOK_FORWARD_WHEN_RUNNING,
    }
    /// <summary>
    /// Added to the player-to-camera-root distance when shifting the ray origin, so the ray starts
    /// 1.5 units short of that distance along the camera ray.
    /// </summary>
    private const float _RAYCAST_FORWARD_HELPER_ORIGIN_OFFSET = -1.5f;              
    /// <summary>
    /// Length of the forward raycast from the shifted origin, so it covers about 1.5 units on each
    /// side of the player's distance.
    /// </summary>
    private const float _RAYCAST_FORWARD_HELPER_DISTANCE = 3f;                      
    
    /// <summary>
    /// Static and filled lazily on first use, so every instance shares the same glow object.
    /// </summary>
    private static GameObject _ellementalAttackGlow;
    /// <summary>
    /// Alpha is 0.15 for every mode; a weapon mode missing from this table leaves the glow's
    /// previous tint in place.
    /// </summary>
    private static Dictionary<WeaponModes, Color> _GLOW_COLORS = new Dictionary<WeaponModes, Color>()
    {
        { WeaponModes.FIRE, new Color(1f, 0.2f, 0.2f, 0.15f) },
        { WeaponModes.WATER, new Color(0.0f, 0.3f, 1f, 0.15f) },
        { WeaponModes.EARTH, new Color(1f, 0.3f, 0f, 0.15f) },
        { WeaponModes.WIND, new Color(0.3f, 0.3f, 0.3f, 0.15f) }
    };

    /// <summary>
    /// Seconds a hit reaction blocks the next one in getHitByProjectile.
    /// </summary>
    private float currentAttackPowerCooldown = 1.5f;
    
    /// <summary>
    /// Absolute Time.time at which the next hit reaction is allowed; 0 lets the first hit react at
    /// once.
    /// </summary>
    float _countTimeToNextGetHitAnimationTypeSmall = 0f;
    
    float _initBeamTime;
    bool _initBeam = false;
    BulletMaker _bulletMaker;
    /// <summary>
    /// Desired facing direction that the running and beam modes lerp toward.
    /// </summary>
    Vector3 _nextToLookAtVector3 = Vector3.zero;
    /// <summary>
    /// Direction reached on the previous frame; used as the start of each lerp.
    /// </summary>
    Vector3 _lastCachedToLookAtVector3 = Vector3.zero;
    /// <summary>
    /// Direction chosen for this frame; a zero vector here makes the rotation step do nothing.
    /// </summary>
    Vector3 _currentTargetToLookAtVector3 = Vector3.zero;
    /// <summary>
    /// Direction toward the target captured once per shot in playShootProjectileAnimation and held
    /// for the shot's duration.
    /// </summary>
    Vector3 _cachedFrozenToLookAtVector3OnShoot = Vector3.zero;
    Vector3 _cachedLookAtVecWhenMoving = Vector3.zero;

    [HideInInspector]
    public Transform myTransform;
    /// <summary>
    /// Legacy Animation component, found under PlayerRoot in Start or replaced through
    /// reInitPlayerAnimationControl.
    /// </summary>
    Animation _myAnimation;
    /// <summary>
    /// While true, playAnimation returns before anything else is checked except the permanent lock.
    /// </summary>
    public bool lockAnim;
    /// <summary>
    /// Set by setDodgePose; lets only groups 3 and 6 through playAnimation.
    /// </summary>
    bool _lockPermanently = false;
    GridControl _gridControl;
    Main _main;
    [HideInInspector]
    public bool mineBlueIsAlreadyTakenOut = false;
    [HideInInspector]
    public bool mineGreenIsAlreadyTakenOut = false;

    /// <summary>
    /// Stamped by updateLastInputForBeingReleasedFromWeb; for 0.8 seconds afterwards, idle, look
    /// and turn requests in web mode become group 16.
    /// </summary>
    float _lastInputForbeingReleasedFromWeb = 0f;

    /// <summary>
    /// Current state object; playAnimation, setDodgePose, handlePause and others hand the group
    /// number to it.
    /// </summary>
    PlayerAnimState _animationState;
    
    /// <summary>
    /// One state object per animation family, all rebuilt together by createAnimStates around the
    /// same Animation component.
    /// </summary>
    PlayerAnimIdle                _PLAYER_ANIM_IDLE;
    PlayerAnimIdleTurnRight       _PLAYER_ANIM_IDLE_TURN_RIGHT;
    PlayerAnimIdleTurnLeft       _PLAYER_ANIM_IDLE_TURN_LEFT;
    PlayerAnimIdleLookLeft        _PLAYER_ANIM_IDLE_LOOK_LEFT;
    PlayerAnimIdleLookRight        _PLAYER_ANIM_IDLE_LOOK_RIGHT;
    PlayerAnimPutMine             _PLAYER_ANIM_PUT_MINE;
    PlayerAnimRun                 _PLAYER_ANIM_RUN;
    PlayerAnimShoot               _PLAYER_ANIM_SHOOT;
    
    float _lastHPRegenTime = 0f;
    /// <summary>
    /// Stored as Time.time + 0.5 when a shield tick fires, and compared against Time.time + 0.5 in
    /// advanceRegeneration.
    /// </summary>
    float _lastShieldRegenTime = 0.5f; //add base delay 

    /// <summary>
    /// Set by any forced animation; while true, Update stops driving facing and animation until
    /// actionOnRevive clears it.
    /// </summary>
    bool _playLastAnimation = false;


    private bool _playSingleShootAnimation
    {
        get
        {
            return _playSingleShootAnimationValue;
        }
        set
        {
            _playSingleShootAnimationValue = value;
        }
    }
    bool _playSingleShootAnimationValue = false;

    private WindAnimationController _windAnimationController;
    public AudioSource playerRunAudioSource;
    AudioClip _step01;
    AudioClip _step02;
    /// <summary>
    /// Name of the clip started by playChangeWeaponAnimation; a coroutine empties it again after
    /// 0.8 seconds.
    /// </summary>
    private string _currentAnim = string.Empty;
    
    [HideInInspector]
    public LightningBolt _playerLightningBolt;
    
    /// <summary>
    /// True when Start ran before a main camera existed; Update keeps retrying the camera
    /// registration until one appears.
    /// </summary>
    private bool updatePostponed = false;
    [HideInInspector]
    public Transform playerLookAtCursor;

    /// <summary>
    /// Setting this mirrors the value into GridControl, which
    /// UpdateAnimationAccordingToActivityState reads to choose the run animation.
    /// </summary>
    [HideInInspector]
    public bool isRunning {
        get
        {
            return _isRunning;
        }
        set
        {
            _isRunning = value;
            // Fetched here if still unset, so the setter works even before Awake has stored the
            // grid reference.
            if (!_gridControl)
                _gridControl = GridControl.getInstance();
            _gridControl.isRunning = value;

        }
    }
    
    /// <summary>
    /// The setter writes its own field and also isRunning, so GridControl changes too; the getter
    /// returns only this field, which can differ from isRunning when isRunning is set directly.
    /// </summary>
    [HideInInspector]
    public bool isRuning           {
        get
        {
            return _isRuning;
        } 
        set 
        { 
            _isRuning = value;
            isRunning = value; 
        }
    }
    
    /// <summary>
    /// The setter writes GridControl with no null check, so it depends on Awake having already
    /// stored _gridControl.
    /// </summary>
    [HideInInspector]
    public bool isShooting 
    {
        get
        {
            return _isShooting;
        }
        set
        { 
            _isShooting = value;
            _gridControl.isShooting = value;
        }
    }

    // Movement state
    private enum RunState
    {
        IDLE,
        NORMAL_MOVING,
        SHORT_MOVING,
    }
    
    private RunState _runState = RunState.IDLE;

    // Raycast helper

    /*
     * = Why is it set on PlayerAnimControl?
     * because it is continued from original raycast forward collision check which was on the same object which is PlayerAnimControl
     * = Raycast Forward
     * this is to make sure the mouse collision is bulletproof
     * to allow hovering bone object to work better more accurately.
     * */
    private struct RayCastForwardHelper
    {
        /// <summary>
        /// Null until the first hit; compared with the pointer position to tell whether the mouse
        /// has moved since then.
        /// </summary>
        public Vector2? lastCachedMousePosition;
        public Ray lastCachedRay;
        /// <summary>
        /// Position of the hit object when it was hit; if the object has moved since, the cached
        /// hit is not reused.
        /// </summary>
        public Vector3? lastCachedHitTransformPosition;
        public Transform lastCachedHitTransform;
        /// <summary>
        /// Set in Start to every layer except the player's own.
        /// </summary>
        public int layerMask;
    }
    private RayCastForwardHelper        _rayCastForwardHelper;
    
    LookAtStateAccordingToActivity _lookAtStateAccordingToActivity;
    /// <summary>
    /// Leaving the thrown-object mode resets its side effects: the current forward becomes the lerp
    /// start, wind animation stops and the throw timer flag clears. This also happens when the
    /// thrown-object mode is set again while already active.
    /// </summary>
    public void SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity stateForSet)
    {
        if (_lookAtStateAccordingToActivity == LookAtStateAccordingToActivity.LOOK_AT_THROWN_OBJECT_PLACE_AT_END_OF_SHOOTING_BEAM)
        {
            _lastCachedToLookAtVector3 = myTransform.forward;
            _windAnimationController.Stop();
            _throwOffObjectTimerStarted = false;
        }
        _lookAtStateAccordingToActivity = stateForSet;
    }

    private bool _isRunning;
    private bool _isRuning;
    private bool _isShooting;
    /// <summary>
    /// Keeps the throw-off animation to one start per beam end; cleared when the thrown-object mode
    /// is left.
    /// </summary>
    private bool _throwOffObjectTimerStarted = false;

    private static PlayerAnimationControl _meInstance;

    /// <summary>
    /// Stores the playing clip when a pause begins so it can be restored when the pause ends.
    /// </summary>
    private AnimationPauseContainer _animPauseContainer;
    
	/// <summary>
	/// Looks up the component on Main.GetPlayer() the first time and keeps it in a static field
	/// after that.
	/// </summary>
	public static PlayerAnimationControl getInstance()
	{
        if (_meInstance == null)
        {
            _meInstance = Main.GetPlayer().GetComponent<PlayerAnimationControl>();
        }
        return _meInstance;
	}
    /// <summary>
    /// Only the height changes: y = playerPosition[2] * 5 + 0.52 + offset. For example, grid level
    /// 2 with no offset puts the player at y = 10.52, while x and z stay as they are.
    /// </summary>
    public void updatePos(float pUpOffset = 0f)
    {
        Vector3 pos = base.transform.position;
        pos.y = _gridControl.playerPosition[2] * 5f + 0.52f + pUpOffset; 
        base.transform.position = pos;
    }
    public void reInitLightningBolt(LightningBolt newLightningBolt)
    {
        _playerLightningBolt = newLightningBolt;
    }
    /// <summary>
    /// All eight state objects receive the same Animation reference, so this must run again
    /// whenever that component is replaced. It also resets the current state to idle.
    /// </summary>
    void createAnimStates()
    {
        MainSwitchController mainSwitchController = MainSwitchController.getInstance();
        _PLAYER_ANIM_IDLE = new PlayerAnimIdle(_myAnimation, mainSwitchController);
        _PLAYER_ANIM_IDLE_TURN_RIGHT = new PlayerAnimIdleTurnRight(_myAnimation, mainSwitchController);
        _PLAYER_ANIM_IDLE_TURN_LEFT = new PlayerAnimIdleTurnLeft(_myAnimation, mainSwitchController);
        _PLAYER_ANIM_IDLE_LOOK_RIGHT = new PlayerAnimIdleLookRight(_myAnimation, mainSwitchController);
        _PLAYER_ANIM_IDLE_LOOK_LEFT = new PlayerAnimIdleLookLeft(_myAnimation, mainSwitchController);
        _PLAYER_ANIM_PUT_MINE = new PlayerAnimPutMine(_myAnimation, mainSwitchController);
        _PLAYER_ANIM_RUN = new PlayerAnimRun(_myAnimation, mainSwitchController);
        _PLAYER_ANIM_SHOOT = new PlayerAnimShoot(_myAnimation, mainSwitchController);
        _animationState = _PLAYER_ANIM_IDLE;
    }
    /// <summary>
    /// Registers the pause listener that OnDestroy removes.
    /// </summary>
    void Awake()
    {
        _bulletMaker = BulletMaker.getInstance();
        _gridControl = GridControl.getInstance();

        _animPauseContainer = new AnimationPauseContainer();

        ContextPausingManager.getInstance().addEventListener("pause_event", handlePause);
    }
	
	
	/// <summary>
	/// Runs the setup that needs other objects: state objects, step clips, child transforms, camera
	/// and grid registration, the initial facing, the idle animation, the wind controller and the
	/// raycast mask.
	/// </summary>
	void Start()
    {
        createAnimStates();

        _step01 = Resources.Load("Sounds/Player/steps-hardsoil1") as AudioClip;
        _step02 = Resources.Load("Sounds/Player/steps-hardsoil2") as AudioClip;
        _currentAnim = string.Empty;

        _main = Main.getInstance();
        transform.tag = "Player";
        transform.name = "Player";
        
        myTransform = GetComponent<Transform>();
        // Child transform that Update turns each frame toward the grid light position.
        playerLookAtCursor = myTransform.Find ("PlayerLookAtCursor");
        
        if (_myAnimation == null)
            _myAnimation = myTransform.Find ("PlayerRoot").GetComponent<Animation>();
		
		// The camera may not exist yet at this point, in which case Update finishes the
		// registration later.
		if(Camera.main)
		{
			CameraMovement.getInstance().updatePlayer(transform);
            updatePostponed = false;
		}
        else
        {
            updatePostponed = true;
        }
		GridControl.getInstance().updatePlayer(transform);


        if (!_gridControl)
            _gridControl = GridControl.getInstance();

        // Normalized (x, 0, z + 10) built from the player position; a player at the origin gets
        // (0, 0, 1).
        _currentTargetToLookAtVector3 = new Vector3(myTransform.position.x, 0, myTransform.position.z + 10).normalized;

        // Idle group 1, not looped and not forced, so it does not set _playLastAnimation.
        playAnimation(1, 1f, AnimationInfo.Player.ANIMATION_FADE_SPEED, false, false, false);
        
        //attach WindAnimationController
        this._windAnimationController = gameObject.AddComponent<WindAnimationController>();
        
        this._rayCastForwardHelper = new RayCastForwardHelper();
        // Clears only the player's layer bit; a player on layer 8 clears bit 256 and the raycast
        // ignores the player's own colliders.
        _rayCastForwardHelper.layerMask = ~(1 << gameObject.layer); //ignore player
    }

    /// <summary>
    /// The show flag only toggles the particle renderer. The tint is applied only for modes present
    /// in _GLOW_COLORS.
    /// </summary>
    public void showElementalAttackGlowUnderPlayer (WeaponModes pWeaponmode, bool pShow)
    {
        if (_ellementalAttackGlow == null)
        {
            _ellementalAttackGlow = Main.FindGameObject("Player/ElementalAttackGlow");
        }
        
        _ellementalAttackGlow.particleSystem.renderer.enabled = pShow;
        
        if (_GLOW_COLORS.ContainsKey(pWeaponmode))
        {
            _ellementalAttackGlow.renderer.material.SetColor("_TintColor", _GLOW_COLORS[pWeaponmode]);
        }
    }
	
	/// <summary>
	/// Shielded players get no reaction. Otherwise a hit reacts only once Time.time reaches the
	/// stored next time. Ranged hits play group 7 and melee hits play group 9, both not looped and
	/// played once. Example: a hit at t = 10 sets the next allowed time to 11.5, so a hit at t = 11
	/// is ignored. Group 7 can still be dropped in playAnimation while the player is shooting.
	/// </summary>
	public void getHitByProjectile(bool pIsMelee)
    {
        if (GameGlobalVariables.Shield.PLAYER_HAS_SHIELD) return; //break reactions if player has shield on

        if(Time.time - _countTimeToNextGetHitAnimationTypeSmall >= 0)
        {
            _countTimeToNextGetHitAnimationTypeSmall = currentAttackPowerCooldown + Time.time;

        if (!pIsMelee)
            getInstance().playAnimation(7, AnimationInfo.Player.GET_HIT_SPEED, 0.6f, false, true, false);
        else
            getInstance().playAnimation(9, AnimationInfo.Player.GET_HIT_SPEED, 0.6f, false, true, false);
        
            _countTimeToNextGetHitAnimationTypeSmall = currentAttackPowerCooldown + Time.time;
        }
    }


    public void advanceRegeneration()
    {
        // Static flag that is true only for the duration of this call.
        BulletMaker.isRenenerationHpOrShieldGrowthAtThisMoment = true;
        
        // HP ticks at most once per second. The timestamp moves even when HP is already full, so a
        // regen that is enabled later waits a full second.
        if (GameGlobalVariables.Regen.HP_REGEN_ENABLED && Time.time - _lastHPRegenTime >= 1)
        {
            float  hp       = GameGlobalVariables.LevelStats.ENERGY;
            float  maxHp    = GameGlobalVariables.LevelStats.MAX_ENERGY;
            
            if (hp < maxHp)
            {
                // Adds one second's worth and clamps to the maximum; for example 95 HP with a
                // maximum of 100 and a regen of 10 becomes 100, not 105.
                hp += GameGlobalVariables.Regen.HP_REGEN_PER_SECOND;
                
                if (hp > maxHp)
                {
                    hp = maxHp;
                }
                
            GameGlobalVariables.LevelStats.ENERGY = hp;
            }
            
            _lastHPRegenTime = Time.time;
        }

        // Both sides carry +0.5, so after the first tick this means one second since the last
        // tick. Because the field starts at 0.5, the first tick comes when Time.time reaches 1.
        if (GameGlobalVariables.Regen.SHIELD_REGEN_ENABLED && (Time.time + 0.5f) - _lastShieldRegenTime >= 1)
        {
            float  shieldPower       = GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER;
            float  maxShield         = GameGlobalVariables.Shield.MAX_SHIELD;
            
            if (shieldPower < maxShield)
            {
                // Gain per tick is the per-second amount times efficiency; for example 2 × 0.5
                // adds 1 shield point, clamped to MAX_SHIELD.
                shieldPower += GameGlobalVariables.Regen.SHIELD_REGEN_PER_SECOND * GameGlobalVariables.Regen.SHIELD_REGEN_EFFICIENCY;
                if (shieldPower > maxShield)
                {
                    shieldPower = maxShield;
                }
                
                GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER = shieldPower;
            }
            
            _lastShieldRegenTime = Time.time + 0.5f;
        }
        
        BulletMaker.isRenenerationHpOrShieldGrowthAtThisMoment = false;
    }

    /**
     * takes mouse position and uses it to raycast in the
     * direction of the camera, originated at the player position
     * + 1.5 forward (opposite side of where camera)..this guarantees
     * catching of 3d object..;]
     * */
    private void forwardCollisionFurtherWithMessage(string pMsg)
    {
        bool dohelp = false;
        
        // The pointer counts as unchanged only when a position was cached and it equals the
        // current one exactly.
        if(_rayCastForwardHelper.lastCachedMousePosition != null &&
           _rayCastForwardHelper.lastCachedMousePosition.Value == GameplayInput.MainInputPointer.currentPosition)
        {
            dohelp = true;
        }
        
        bool transformPositionHelper = false;
        
        // The cached hit can be reused only if that object is still exactly where it was when it
        // was hit.
        if(_rayCastForwardHelper.lastCachedHitTransform != null &&
          (_rayCastForwardHelper.lastCachedHitTransformPosition != null && _rayCastForwardHelper.lastCachedHitTransformPosition.Value == _rayCastForwardHelper.lastCachedHitTransform.position))
        {
            transformPositionHelper = true;
        }
        
        if(dohelp && transformPositionHelper)
        {
			_rayCastForwardHelper.lastCachedHitTransform.SendMessage(pMsg, SendMessageOptions.DontRequireReceiver);
            return;
        }
        
        
        
        Ray ray;
        
        // A moved pointer needs a fresh camera ray; an unchanged pointer with a moved object
        // reuses the last cached ray.
        if(!dohelp)
        {
            ray = CameraSelection.getMainCamera().ScreenPointToRay(GameplayInput.MainInputPointer.currentPosition);
        }
        else
        {
            ray = _rayCastForwardHelper.lastCachedRay;
        }
        
        //this code fetches offset of player from main root
        //in a way it fetches Z..
        float dis = Vector3.Distance(base.gameObject.transform.position, CameraSelection.getMainCameraRoot().position);
        dis += _RAYCAST_FORWARD_HELPER_ORIGIN_OFFSET;

        ray.direction.Normalize();
        //we add the dis to the origin making sure raycast camera ray is 
        //cast over the player..and we forward the ray <distance = 3f> from there
        
        //start                             forward raycast
        //v                                 v
        //---------------------------------*|
        //*                                  |
        // *                                 |
        //  ********** Camera is            -|-
        //  forward                          |
        
        ray.origin += (dis * ray.direction);
        RaycastHit hit;

        // Only the first collider within 3 units on non-player layers counts.
        if (Physics.Raycast (ray, out hit, _RAYCAST_FORWARD_HELPER_DISTANCE, _rayCastForwardHelper.layerMask))
        {
            hit.transform.gameObject.SendMessage (pMsg, SendMessageOptions.DontRequireReceiver);
            
            // The old object gets OnMouseExit only when a different object is hit, so hovering one
            // object keeps it from receiving exits.
            if(_rayCastForwardHelper.lastCachedHitTransform != null &&
               _rayCastForwardHelper.lastCachedHitTransform != hit.transform)
            {
                    _rayCastForwardHelper.lastCachedHitTransform.gameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
            }
            
            _rayCastForwardHelper.lastCachedHitTransform = hit.transform;
            _rayCastForwardHelper.lastCachedHitTransformPosition = hit.transform.position;
            
            _rayCastForwardHelper.lastCachedMousePosition = GameplayInput.MainInputPointer.currentPosition;
            
            _rayCastForwardHelper.lastCachedRay = ray;
        }
        else
        {
            // On a miss the previous object gets OnMouseExit and the cached transform is cleared,
            // which also disables the shortcut at the top.
            if(_rayCastForwardHelper.lastCachedHitTransform != null)
            {
                _rayCastForwardHelper.lastCachedHitTransform.gameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
            }
            
            _rayCastForwardHelper.lastCachedHitTransform = null;
        }
    }

    public void updateLastInputForBeingReleasedFromWeb()
    {
        // Starts the 0.8-second window in playAnimation that replaces idle-type groups with group
        // 16 in web mode.
        _lastInputForbeingReleasedFromWeb = Time.time;
    }


    /* Running and shooting conditions */

    public void StartedRunning()
    {
        SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_FORWARD_WHEN_RUNNING);
    }

    public void FinishedRunning()
    {
        SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE);
    }

    /// <summary>
    /// True only while the current state object is the run state.
    /// </summary>
    public bool isPlayingRunAnimation()
    {
        return _animationState == _PLAYER_ANIM_RUN;
    }
    

    /// <summary>
    /// Swaps in a new Animation component and rebuilds every state object around it, which also
    /// resets the state to idle.
    /// </summary>
    public void reInitPlayerAnimationControl(Animation refToAnimParam)
    {
        _myAnimation = refToAnimParam;
        createAnimStates();
    }
    
    #region logic related
    public bool canShotAfterDelay()
    {
        // True until initBeamTime arms the beam; a reset call makes it true again.
        return !_initBeam;
    }
    /// <summary>
    /// Without reset, the beam arms only when it is not armed and _initBeamTime is at least 0.5.
    /// Because the field starts at 0, a reset call made at Time.time ≥ 0.5 has to come before the
    /// first arm. A reset always stamps the time and disarms.
    /// </summary>
    public void initBeamTime(bool pReset = false)
    {
        if(!pReset)
        {
            if(_initBeam || _initBeamTime < 0.5f ) return;
            _initBeamTime = Time.time;
            _initBeam = true;
        }
        else
        {
            _initBeamTime = Time.time;
            _initBeam = false;
        }
    }
    #endregion
    
    #region logic checkers
    
    /// <summary>
    /// Character id 1 selects the female hit clip lists and any other id selects the male ones.
    /// Returns true as soon as any clip in the melee or ranged list is playing.
    /// </summary>
    public bool CheckIfIsGettingHitAnim()
    {
        string[] meele = null;
        string[] ep = null;
        
        if(MainSwitchController.getInstance().currentCharacterId == 1){
            meele = FemaleCharacter.FEMALE_GET_HIT_MELEE;
            ep = FemaleCharacter.FEMALE_GET_HIT;
        }else{
            meele = MaleCharacter.MALE_GET_HIT_MELEE;
            ep = MaleCharacter.MALE_GET_HIT;
        }
        
        foreach(string s in meele)
        {
            if(_myAnimation.IsPlaying(s))
            {
                return true;
            }
        }
        
        foreach(string s in ep)
        {
            if(_myAnimation.IsPlaying(s))
            {
                return true;
            }
        }
        
        return false;
    }
    
    #endregion
    
    #region unity methods

	/// <summary>
	/// Paused frames do nothing. Otherwise the cursor child is turned toward the grid light at the
	/// player's height, so it only yaws. A postponed camera registration is retried, and facing and
	/// animation are updated unless a forced animation is holding.
	/// </summary>
	void Update () 
	{
        if (isPaused)
            return;

        playerLookAtCursor.LookAt(new Vector3(_gridControl.gridLightPosition.x, myTransform.position.y, _gridControl.gridLightPosition.z));

        if(updatePostponed && Camera.main != null)
        {
            CameraMovement.getInstance().updatePlayer(transform);
            updatePostponed = false;
        }

        if (_myAnimation == null) return;

        if (_playLastAnimation) return;
        UpdatePlayerAppearanceAccordingToActivityState();
	}

    /// <summary>
    /// Writing all three vectors makes the next lerp start and end on this direction, so the player
    /// faces it with no smoothing.
    /// </summary>
    public void setLookAtVector3(Vector3 pLookAtVector)
    {
        _nextToLookAtVector3 = pLookAtVector;
        _currentTargetToLookAtVector3 = pLookAtVector;
        _lastCachedToLookAtVector3 = pLookAtVector;
    }

    /// <summary>
    /// Ends the thrown-object facing the same way TmpOnThrowingObjectOffComplete does, without an
    /// event.
    /// </summary>
    void OnRotationDone()
    {
        TmpOnThrowingObjectOffComplete(null);
    }
    /// <summary>
    /// Returns to cursor facing only if the thrown-object mode is still active; the timer flag
    /// clears either way.
    /// </summary>
    void TmpOnThrowingObjectOffComplete(CustomEvent e)
    {
        if (_lookAtStateAccordingToActivity == LookAtStateAccordingToActivity.LOOK_AT_THROWN_OBJECT_PLACE_AT_END_OF_SHOOTING_BEAM)
        {
            SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE);
        }
        
        _throwOffObjectTimerStarted = false;
    }

    #endregion

    #region private methods

    /// <summary>
    /// Picks this frame's target direction from the facing mode, and in the idle, beam and running
    /// modes also refreshes the animation. It then eases the transform toward the target unless the
    /// mode skips rotation or the target is zero.
    /// </summary>
    private void UpdatePlayerAppearanceAccordingToActivityState()
    {
        bool skipRotation = false;

        switch (_lookAtStateAccordingToActivity)
        {
        case LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE:
        {
            // Using the current forward as the target means the rotation step below makes no turn
            // in idle.
            _currentTargetToLookAtVector3 = myTransform.forward;
            UpdateAnimationAccordingToActivityState();
            break;
        }
        case LookAtStateAccordingToActivity.LOOK_AT_TARGET_WHEN_SHOOTING:
        {
            // Lerps from last frame's direction toward the direction frozen at shot time; the
            // animation is left alone while in this mode.
            _currentTargetToLookAtVector3 = Vector3.Lerp(_lastCachedToLookAtVector3, _cachedFrozenToLookAtVector3OnShoot,
                                                         AnimationInfo.Player.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_SHOOTING * Time.deltaTime).normalized;
            break;
        }
        case LookAtStateAccordingToActivity.LOOK_AT_LIGHTNING_BOLT_WHEN_SHOOTING:
        {
            if (!_bulletMaker.playerIsShooting())
            {
                // The beam has ended. Switching to the thrown-object mode freezes rotation, and
                // the throw-off clip chosen from the pointer position starts once, guarded by the
                // timer flag.
                SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_THROWN_OBJECT_PLACE_AT_END_OF_SHOOTING_BEAM);

                if (!_throwOffObjectTimerStarted)
                {
                    AnimationInfo.Player.ThrowObjectOffType throwType = _windAnimationController.GetWindAnimationName(myTransform, GameplayInput.MainInputPointer.currentPosition);
                    playThrowOffObjectAnim(1.5f, 0.01f, throwType);
                    _throwOffObjectTimerStarted = true;
                }

                skipRotation = true;
            }
            else
            {
                if (_playerLightningBolt.target != null)
                {
                    // Target position is flattened to the player's height so the player only yaws
                    // toward the bolt's target; with no target, the previous direction stays.
                    _nextToLookAtVector3 = (new Vector3(_playerLightningBolt.target.position.x, myTransform.position.y, _playerLightningBolt.target.position.z) - myTransform.position).normalized;
                    _currentTargetToLookAtVector3 = Vector3.Lerp(_lastCachedToLookAtVector3, _nextToLookAtVector3,
                                                                 AnimationInfo.Player.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_SHOOTING_LIGHTNING_BOLT * Time.deltaTime).normalized;
                }

                UpdateAnimationAccordingToActivityState();
            }
            break;
        }
        case LookAtStateAccordingToActivity.LOOK_AT_THROWN_OBJECT_PLACE_AT_END_OF_SHOOTING_BEAM:
        case LookAtStateAccordingToActivity.LOOK_FROZEN_DURING_STUN:
        {
            skipRotation = true;
            break;
        }
        case LookAtStateAccordingToActivity.LOOK_FORWARD_WHEN_RUNNING:
        {
            // Two unit vectors differ by a length between 0 and 2, with 2 meaning opposite
            // directions.
            float lookDifference = Mathf.Abs((_nextToLookAtVector3 - _lastCachedToLookAtVector3).magnitude);

            //nearly opposite directions would lerp through zero, so nudge the cached one a bit
            if (lookDifference >= 1.99f)
            {
                _lastCachedToLookAtVector3.Set(_lastCachedToLookAtVector3.x + 0.01f, _lastCachedToLookAtVector3.y, _lastCachedToLookAtVector3.z + 0.01f);
            }

            // The turn speeds up with the angle; a difference of 1.5 adds a quarter of the base
            // speed, giving 1.25 times the base rate.
            float extraRotateSpeed = AnimationInfo.Player.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_RUNNING * lookDifference / 6f;
            _currentTargetToLookAtVector3 = Vector3.Lerp(_lastCachedToLookAtVector3, _nextToLookAtVector3,
                                                         (AnimationInfo.Player.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED_ON_RUNNING + extraRotateSpeed) * Time.deltaTime).normalized;
            UpdateAnimationAccordingToActivityState();
            break;
        }
        }

        if (skipRotation)
            return;

        // A zero vector cannot be turned into a look rotation, so the frame is skipped.
        if (_currentTargetToLookAtVector3 == Vector3.zero)
            return;

        // Cached before the y component is replaced, so the next lerp starts from the unflattened
        // vector.
        _lastCachedToLookAtVector3 = _currentTargetToLookAtVector3;
        _currentTargetToLookAtVector3.y = myTransform.forward.y;

        float newAngle = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(Vector3.zero, _currentTargetToLookAtVector3, true);
        float curAngle = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(myTransform, true);

        // The angle gap is folded with % 180, so a gap of exactly 180 degrees becomes 0 and no
        // turn happens this frame.
        float absAngleAltered = Mathf.Abs(newAngle - curAngle);
        absAngleAltered %= 180.0f;

        if (absAngleAltered != 0.0f)
        {
            // Turns the gap into a lerp factor between 0.15 and 0.30. A 90-degree gap gives 60,
            // clamped to 30, so 0.30; a 10-degree gap gives about 6.7, clamped to 15, so 0.15. A
            // zero gap gives 0, so the rotation is unchanged.
            absAngleAltered = Mathf.Clamp(absAngleAltered / 1.5f, 15, 30) * 0.01f;
        }

        myTransform.rotation = Quaternion.Lerp(Quaternion.LookRotation(myTransform.forward),
                                               Quaternion.LookRotation(_currentTargetToLookAtVector3),
                                               Mathf.Clamp(absAngleAltered, 0, 1));
    }

    /// <summary>
    /// Looping run at speed 1.2 plays only when running and not shooting, and looping shoot only
    /// when shooting and not running. Any other combination plays non-looping idle, unless
    /// PlayerAnimState.currentAnimState is 5, in which case the current animation keeps playing.
    /// </summary>
    private void UpdateAnimationAccordingToActivityState()
    {
        if (!_gridControl.isShooting && _gridControl.isRunning)
        {
            playAnimation(0, 1.2f, AnimationInfo.Player.ANIMATION_FADE_SPEED, true, false, false);
        } 
        else if (!_gridControl.isRunning && _gridControl.isShooting)
        {
            playAnimation(2, 1f, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_SHOOT, true, false, false);
        }
        else
        {
            if (PlayerAnimState.currentAnimState == 5) return;
            if(GameGlobalVariables.MenuElements.ZOOM_IS_ON)
            {
                    playAnimation(1, 1f, AnimationInfo.Player.ANIMATION_FADE_SPEED, false, false, false);
                    
            }
            else
            {
            playAnimation(1, 1f, AnimationInfo.Player.ANIMATION_FADE_SPEED, false, false, false);

            }
        }
    }
	
	public void OnEndGameFxDone()
	{
        // Hands the end-of-game effect to whichever state object is current.
        _animationState.onVictoryAlt();
	}

    public bool ValidateMovePossibility()
    {
        // Movement is refused while shooting or while any menu element is open.
        if (_gridControl.isShooting ||
            GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {   
            return false;
        }

        return true;
    }
    
    public void AssignNewRotationParamsWhenMoving(Float2 f2TargetPosition)
    {
        // The Float2's x and y map to world x and z at the player's current height.
        Vector3 worldPos = new Vector3(f2TargetPosition.x, myTransform.position.y, f2TargetPosition.y);
        _cachedLookAtVecWhenMoving = ( worldPos - myTransform.position ).normalized;
        // Setting the running target at once lets the running lerp turn toward the new cell on the
        // next frame.
        _nextToLookAtVector3 = _cachedLookAtVecWhenMoving; //so it doesnt wait to finish cycling

    }
    
    public void playChangeWeaponAnimation()
    {
        //check if last played animation is group one
        if(MainSwitchController.getInstance().determineGroup(_currentAnim) != 1) return;
        
        _currentAnim = AnimationInfo.Player.CHANGE_WEAPON;

        _myAnimation[_currentAnim].speed = 0.9f;
        _myAnimation.CrossFade(_currentAnim, 0.1f);
        _myAnimation.Play();
        
        StartCoroutine(waitForSecondsInChangeWeaponAnim(0.8f));
    }
    IEnumerator waitForSecondsInChangeWeaponAnim(float sec)
    {
        yield return new WaitForSeconds(sec);
        _currentAnim = string.Empty;
    }

    /// <summary>
    /// Clears both freeze flags, restores cursor facing and the idle state, plays looping idle and
    /// resets PlayerAnimIdle.LAST_TIME_IDLE to 0. The permanent lock from setDodgePose is left as
    /// it is.
    /// </summary>
    public void actionOnRevive()
    {
        _playLastAnimation = false;
        _playSingleShootAnimation = false;

        SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE);

        _animationState = _PLAYER_ANIM_IDLE;
        playAnimation(1, 1f, 2f,
            true, false, false);
        PlayerAnimIdle.LAST_TIME_IDLE = 0f;
    }
    
    /// <summary>
    /// Goes straight to the state object, bypassing every lock, shield, game-over and web-mode
    /// check in playAnimation.
    /// </summary>
    public void playAnimationImmediatly(int pAnimGroup, float speed = 1f, float fadeSpeed = 2f)
    {
        _animationState.playAnim(pAnimGroup, speed, fadeSpeed, AnimationInfo.Player.ShootAnimationType.SHOOT_FIRE, AnimationInfo.Player.ThrowObjectOffType.NONE);
    }
    
    /// <summary>
    /// The win sound coroutine is started by name after 0.48 seconds. Group 6 is forced, which sets
    /// _playLastAnimation and stops Update from driving the player, and it also passes the
    /// permanent lock.
    /// </summary>
    public void handleEndGameSequence()
    {
        StartCoroutine("waitBeforeWinSound", 0.48f);

        playAnimation(6, 1, AnimationInfo.Player.ANIMATION_FADE_SPEED, false, true, true);
    }
    IEnumerator waitBeforeWinSound(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (MainSwitchController.getInstance().currentCharacterId == 1)
            _gridControl.soundControl.playSound("PlayerMaleWin");
        else
            _gridControl.soundControl.playSound("PlayerMaleWin");
    
    }
    
    //possibility to set play anim always
    public void lockAnimPermanently(bool pLockPermanently)
    {
        _lockPermanently = pLockPermanently;
    }

    /// <summary>
    /// GAME_OVER is read once at the start. Entering the pose stops animation and running, plays
    /// group 0 at speed 0 and then crossfades "thrust" at triple speed, freezes facing and locks
    /// permanently. Leaving it plays group 1 at speed 0, restores cursor facing and unlocks, but
    /// after game over only the unlock happens.
    /// </summary>
    public void setDodgePose(bool pDodgePose)
    {
        bool copy = GameGlobalVariables.GAME_OVER;
        
        if(pDodgePose && !copy)
        {
            FinishedRunning();
        }
        
        if(!copy)
        {
            _myAnimation.Stop();
            _gridControl.isRunning = false;
        }
        
        if(pDodgePose)
        {
            _animationState.playAnim(0, 0f, 0f, AnimationInfo.Player.ShootAnimationType.NONE, AnimationInfo.Player.ThrowObjectOffType.NONE);
            _myAnimation["thrust"].speed = 3f;
            _myAnimation.CrossFade("thrust");
            
            FinishedRunning();                                                      //force look direction straight not cursor pointing one
            SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_FROZEN_DURING_STUN);
        }
        else if(!copy)
        {
            _animationState.playAnim(1, 0f, 0f, AnimationInfo.Player.ShootAnimationType.NONE, AnimationInfo.Player.ThrowObjectOffType.NONE);
            
            SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE);
        }
        
        lockAnimPermanently(pDodgePose);
    }

    /// <summary>
    /// Requests are checked in order: permanent lock (only 3 and 6 pass), lockAnim, group 7's
    /// shield and shooting checks, a null Animation, then forced or game-over idle. The web-mode
    /// substitution runs last. Example: group 12 requested 0.5 seconds after the last web input in
    /// web mode becomes group 16.
    /// </summary>
    public void playAnimation(
        int pAnimGroup,
        float speed = 1f,
        float fadeSpeed = 2f,
        bool isLoop = true,
        bool playOnce = false,
        bool forceThisAnimation = false,
        AnimationInfo.Player.ShootAnimationType shootAnimType = AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL)
	{
        if (_lockPermanently && pAnimGroup != 3 && pAnimGroup != 6)
            return;

        if (lockAnim) return;

        switch(pAnimGroup)
        {
        // A ranged hit reaction is dropped while a shield is up or the player is shooting.
        case 7:
        {
            if (GameGlobalVariables.Shield.PLAYER_HAS_SHIELD)
                return;

            if(_bulletMaker.playerIsShooting())
                return;
            
            break;
        }
        }
            
            if (_myAnimation == null)
            {
                print("_myAnimation NULL");
                return;
            }

            if (forceThisAnimation)
            {
                // A forced animation also freezes Update's facing and animation changes until
                // actionOnRevive.
                _playLastAnimation = true;
            }
            else if (pAnimGroup == 1 && GameGlobalVariables.GAME_OVER)
            {
                return;
            }
            
            int animGroupOffset = pAnimGroup;
            
            if(GameGlobalVariables.PLAYER_IS_IN_WEB_MODE &&
                Time.time - _lastInputForbeingReleasedFromWeb < 0.8f)
            {
                if(animGroupOffset == 1 ||
                    (animGroupOffset >= 11 && animGroupOffset <= 14))
                {
                    animGroupOffset = 16;
                }
            }
        
        _animationState.playAnim(animGroupOffset, speed, fadeSpeed, shootAnimType, AnimationInfo.Player.ThrowObjectOffType.NONE);
    }

    /// <summary>
    /// After game over, pauses leave the animation alone. A lift pause shows idle at speed 0
    /// instead of caching. Any other pause caches the playing clip and the matching unpause
    /// restores it.
    /// </summary>
    protected override void handlePause(CustomEvent e)
    {
        base.handlePause(e);
        PauseEvent pauseEvent = e as PauseEvent;

        if (GameGlobalVariables.GAME_OVER)
            return;

        if (isPaused && pauseEvent.isPauseOnUsingLift)
        {
            _animationState.playAnim(1, 0f, 0f, AnimationInfo.Player.ShootAnimationType.NONE, AnimationInfo.Player.ThrowObjectOffType.NONE);
            return;
        }

        if (isPaused)
        {
            _animPauseContainer.cacheLastAnimation(_myAnimation);
        }
        else
        {
            _animPauseContainer.restoreLastAnimation(_myAnimation);
        }
    }
    
    /// <summary>
    /// Group 15 is the only path here that carries a throw-off type to the state object.
    /// </summary>
    private void playThrowOffObjectAnim(
        float speed = 1,        
        float fadeSpeed = 2f,
        AnimationInfo.Player.ThrowObjectOffType throwObjectOffType = AnimationInfo.Player.ThrowObjectOffType.NONE)
    {
        _animationState.playAnim(
            15, 
            speed, 
            fadeSpeed, 
            AnimationInfo.Player.ShootAnimationType.NONE, 
            throwObjectOffType);
    }
    
    /// <summary>
    /// Groups 1, 3 and 6 all select idle; 2 and 10 select shoot, passing the specific clip index.
    /// Numbers with no branch, such as 7, 9, 15 or 16, leave the current state unchanged.
    /// </summary>
    public void setAnimState(int pAnimGroup, int pSpecificAnim = -1)
    {
        if(pAnimGroup == 1){
            _animationState = _PLAYER_ANIM_IDLE;
        }
        else if(pAnimGroup == 13){
            _animationState = _PLAYER_ANIM_IDLE_TURN_RIGHT;
        }
        else if(pAnimGroup == 14){
            _animationState = _PLAYER_ANIM_IDLE_TURN_LEFT;
        }
        else if(pAnimGroup == 11){
            _animationState = _PLAYER_ANIM_IDLE_LOOK_RIGHT;
        }
        else if(pAnimGroup == 12){
            _animationState = _PLAYER_ANIM_IDLE_LOOK_LEFT;
        }
        else if(pAnimGroup == 0){
            _animationState = _PLAYER_ANIM_RUN;
        }
        else if(pAnimGroup == 2 || pAnimGroup == 10){
            _PLAYER_ANIM_SHOOT.currentAnimGroup = pSpecificAnim;
            _animationState = _PLAYER_ANIM_SHOOT;
        }
        else if(pAnimGroup == 5)
        {
            _animationState = _PLAYER_ANIM_PUT_MINE;
        }
        else if(pAnimGroup == 3)
        {
            _animationState = _PLAYER_ANIM_IDLE;
        }
		else if (pAnimGroup == 6) 
		{
			_animationState = _PLAYER_ANIM_IDLE;
		}
    }
    
    public void updateLookAt()
	{
        // A fixed world point, not a direction; a player at the origin ends up facing +z.
        Vector3 lookat = new Vector3(0, transform.position.y, 1);
        
        if(myTransform == null)
        {
            myTransform = GetComponent<Transform>();
        }
        
		myTransform.LookAt(lookat);
	}
    
    IEnumerator waitForEndGetHitAnim(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }
    #endregion

    #region projectile play animation

    /// <summary>
    /// Plays group 10 with the given shoot type through the usual checks, clears GridControl's
    /// running flag and freezes a flattened, normalized direction toward the bolt's target, or the
    /// grid light when there is none. Switching to the target-facing mode makes the next frames
    /// lerp toward that direction.
    /// </summary>
    public void playShootProjectileAnimation(
        float timeToPlay, 
        AnimationInfo.Player.ShootAnimationType shootAnimType, 
        float animSpeedFactor = 1f)
    {

        playAnimation(10, 
                    animSpeedFactor, 
                    AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_SHOOT, 
                    true, 
                    false,
                    false,
                    shootAnimType);

            _gridControl.isRunning = false;
            _playSingleShootAnimation = true;
        

        if (_playerLightningBolt != null && _playerLightningBolt.target != null)
        {
            _cachedFrozenToLookAtVector3OnShoot = (new Vector3(_playerLightningBolt.target.position.x, myTransform.position.y, _playerLightningBolt.target.position.z) - myTransform.position);
        }
        else
        {
            _cachedFrozenToLookAtVector3OnShoot = (new Vector3(_gridControl.gridLightPosition.x, myTransform.position.y, _gridControl.gridLightPosition.z) - myTransform.position);
        }

        _cachedFrozenToLookAtVector3OnShoot.Normalize();

        SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_TARGET_WHEN_SHOOTING);
    }

    public void stopPlayingShootAnimation()
    {
        // Clears the flag and returns to cursor facing whatever the current facing mode is.
        _playSingleShootAnimation = false;

        SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE);
    }

    /// <summary>
    /// Delayed stop that switches facing back only if the target-facing mode is still active.
    /// </summary>
    private IEnumerator waitBeforeStopShootAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        _playSingleShootAnimation = false;
        
        if (_lookAtStateAccordingToActivity == LookAtStateAccordingToActivity.LOOK_AT_TARGET_WHEN_SHOOTING)
        {
            SetCurrentLookAtStateAccordingToActivity(LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE);
        }
    }
    
    public bool isPlayingShootAnimation()
    {
        return _playSingleShootAnimation;
    }

    public float getDropAnimationLength ()
    {
        return 4f;
    }
    
    #endregion

    #region Multiplayer behaviours
    
    public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue)
    {
    }

    
    #endregion


    #region util
    
        /// <summary>
        /// Kill player, delay has no effect
        /// </summary>
        public void kill(float delay = 0f){
            // After game over this does nothing. Otherwise it blocks zoom, sets energy to 0, turns
            // fire off through BulletMaker and shows the lose popup.
            if(GameGlobalVariables.GAME_OVER) return;

            NewGuiZoom.getInstance().blockZoom = true;

            GameGlobalVariables.LevelStats.ENERGY = 0f; //explicit call

            BulletMaker.getInstance().switchFire(false, false, false, true, true);
            _main.showLoosePopup();
        }

    #endregion

    public void stopSounds(){
        playerRunAudioSource.Stop();
    }

    public void step_01(){
        // Volume and audible range come from the sound config entry named after the clip, applied
        // to the shared source before playing.
        SoundsXMLConfigController.SoundStruct stepEffect = SoundsXMLConfigController.GetMySoundStruct(_step01.name);
        playerRunAudioSource.volume = stepEffect.volume; 
        playerRunAudioSource.minDistance = stepEffect.min; 
        playerRunAudioSource.maxDistance = stepEffect.max; 

        // The clip plays only while the run audio source is enabled.
        if(playerRunAudioSource.enabled)
            playerRunAudioSource.PlayOneShot( _step01 );
    } 

    public void step_02(){
        SoundsXMLConfigController.SoundStruct stepEffect = SoundsXMLConfigController.GetMySoundStruct(_step02.name);
        playerRunAudioSource.volume = stepEffect.volume; 
        playerRunAudioSource.minDistance = stepEffect.min; 
        playerRunAudioSource.maxDistance = stepEffect.max; 
        playerRunAudioSource.PlayOneShot( _step02 );
    } 

    /// <summary>
    /// Forced looping idle; like every forced request it sets _playLastAnimation and freezes
    /// Update's animation changes.
    /// </summary>
    public void PlayIdleAnim(){
        playAnimation(1, 1.2f, 0.3f,
            true, false, true);
    }

    public void PlayRunAnim(){
        playAnimation(0, 1.2f, 0.3f,
            true, false, true);
    }
    
    void OnDestroy()
    {
        // Removes the listener registered in Awake.
        _animPauseContainer.clean();
        ContextPausingManager.getInstance().removeEventListener("pause_event", handlePause);
    }
    
    public class GetHitManager{
        
        public const int ATTACK_TYPE_SHOOT = 0;
        public const int ATTACK_TYPE_MEELE = 1;

        public const int ATTACK_POWER_SMALL = 1;
        public const int ATTACK_POWER_MEDIUM = 1;
        public const int ATTACK_POWER_STRONG= 1;
    }
}
