/*
 * Runs one enemy robot's combat state: damage through shield and health, short status effects,
 * wind lift and stomp, knockback across the level grid, alarms passed to nearby robots, and the
 * kill sequence with its effects and loot. Awake caches singletons and components and loads
 * dissolve textures. Start reads the object id, prepares materials and shield visuals, applies
 * per-type settings, finds the bullet maker and subscribes to briefing and pause events.
 * decreaseHealth is the hub: it starts knockback, stun, slow and vulnerability windows, takes
 * power off the shield and then adds the rest to _health, and calls kill once _health reaches
 * maxHealth with no shield left. Timed effects run as coroutines started by name, so StopCoroutine
 * with the same string restarts them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FFramework;

public class RobotControl : GameElement {

    /// <summary>
    /// Event name that showSnareEffect dispatches when no slow is active any more; the snare effect
    /// objects spawned in iShowSnareEffect receive this robot through initExternalCleanListener.
    /// </summary>
    public const string REMOVE_SNARE_EFFECT_IMMEDIETLY = "rem_snare_eff";

    [HideInInspector]
    public float chaseCountTime;
    /// <summary>
    /// Assigned in Start from the grid ground level that matches the MBInteractiveObject's level.
    /// </summary>
    public GroundLevel groundLevel;

    AudioClip[][] _enemyDestroySoundsArray;
    /// <summary>
    /// _hitByReflectedFire is set by switchIAmHitByReflectedFire and counted into mirror statistics
    /// on kill. _alarmingUnlocked starts true and stays false while startAlarming runs, so only one
    /// alarm pass runs at a time.
    /// </summary>
    bool _hitByReflectedFire, _performReactionOnBeingShoot, _alarmingUnlocked = true;
    /// <summary>
    /// Filled in Start by the first MonoBehaviour on this object that implements IRobotBulletMaker.
    /// </summary>
    IRobotBulletMaker _myRobotBulletMaker;
    /// <summary>
    /// The countdown is lowered every frame in Update and reset by setMySettings. The radius stays
    /// 10 unless setMySettings finds a matching robot type.
    /// </summary>
    float _countTimeForReactionOnBeingShoot, _mySupportRadius = 10;
    ContextPausingManager _contextPausingManager;
    IRobotAnimationControl _animControl;
    IRobotControl _robotControl;
    /// <summary>
    /// Time.time of the last onDamageTaken message; decreaseHealth sends that message at most once
    /// per CRYSTAL_COOLDOWN.
    /// </summary>
    float _lastTimePlayedHitSound = 0;
    /// <summary>
    /// _isDrainEffect records whether the killing hit was DRAIN, which makes kill take the drain
    /// path and Update keep running the dissolve. _shieldIsVulnerable is the timed flag controlled
    /// by makeShieldVulnerable.
    /// </summary>
    bool _isDrainEffect, _shieldIsVulnerable;

    /// <summary>
    /// isSlowed combines the drain, snaring and external slow flags. The remaining flags are raised
    /// for ten frames by the vulnerability coroutines below.
    /// </summary>
    public bool isAffectedBySnaring, isAffectedByDrain, isAffectedByExternalSlow, isAffectedByExternalAttackSpeedSlow, isShieldVulnerable;
    public void showShieldEffect() {
        // Sets _ProgressShield to 0 when shield is above 1 and to 1 otherwise. idestroyShield
        // animates toward 1 once the shield is gone, so 1 matches the destroyed look.
        sliceHideShield(shield > 1f ? 0.0f : 1.0f);
    }

    public bool shieldIsVulnerable() {
        return _shieldIsVulnerable;
    }

    public void makeShieldVulnerable(float pSeconds) {
        // Stopping first means a repeated call restarts the timer. For example, a 5 s call
        // followed by another 5 s call three seconds later keeps the flag true until second 8,
        // instead of clearing it at second 5.
        StopCoroutine("iMakeShieldVulnerable");
        StartCoroutine("iMakeShieldVulnerable", pSeconds);
    }

    IEnumerator iMakeShieldVulnerable(float pSeconds) {
        _shieldIsVulnerable = true;
        yield return new WaitForSeconds(pSeconds);
        _shieldIsVulnerable = false;
    }


    void Awake() {
        // Both textures are loaded once here. setTexturetoShader(true) and changeTextureInShader
        // use the second one; setTexturetoShader(false) uses the first.
        _uniformDissolveTex2D = (Texture2D)Resources.Load("DestoryObjectResources/DestroyPrefab/4");
        _hairStyleDissolveTex2D = (Texture2D)Resources.Load(@"newEffects/DestoryingRobots/hair_texture1654");

        _player = PlayerAnimationControl.getInstance().transform;
        // This patrol group list is static and shared by every robot; the first robot to wake
        // creates it.
        if (IRobotControl.PatrolControl.allRobotControlsInPatrolGroup == null) {
            IRobotControl.PatrolControl.allRobotControlsInPatrolGroup = new List<List<IRobotControl>>();
        }
        _contextPausingManager = ContextPausingManager.getInstance();
        _robotControl = gameObject.GetComponent<IRobotControl>();
        _mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();

        // The knockback tween receives onCheckIfTileIsEmpty, which takes a candidate position,
        // returns whether it can be entered, and moves the grid registration when it can.
        _knockBackTween = new FTween(onCheckIfTileIsEmpty);
        _levelGridControl = LevelGridControl.getInstance();
    }

    /// <summary>
    /// Shared by all instances and built once by initMapOfTypes, on the first call to
    /// determineHybrydType.
    /// </summary>
    static Dictionary<int, HybridFullType> _mapOfTypes;




    #region destructions and drain
    /// <summary>
    /// True between the start of a wind lift and the stomp; while it is set, iShowSnareEffect
    /// spawns no snare effects.
    /// </summary>
    bool _hasBeenLifted;

    FTween _knockBackTween;
    LevelGridControl _levelGridControl;

    /// <summary>
    /// Prefab spawned by kill on a non-drain death. It stays NONE unless setMySettings recognises
    /// the robot type or setDestroyPrefabEnum sets it.
    /// </summary>
    PrefabEnum _destroyPrefabEnum = PrefabEnum.NONE;

    public void setDestroyPrefabEnum(PrefabEnum pPrefabEnum) {
        _destroyPrefabEnum = pPrefabEnum;
    }
    #endregion
    [HideInInspector]
    public float myShootingTime, myCountHideTime;

    Transform _player;

    [HideInInspector]
    public bool myUpdateAfterBrifing;

    [HideInInspector]
    public int myEscapingDistance = 4;





    /// <summary>
    /// A value of 1 means no effect. The vulnerability and slow coroutines set these for ten frames
    /// and then put them back to 1. decreaseHealth multiplies onShieldPower by the shield factor,
    /// so a factor of 1.5 turns a shield power of 4 into 6.
    /// </summary>
    public float externalSlowFactor = 1, externalAttackSpeedSlowFactor = 1, externalShieldVulnerabilityFactor = 1;

    Texture2D _hairStyleDissolveTex2D, _uniformDissolveTex2D;
    /// <summary>
    /// Start sets this from the starting shield, where a shield of 1 or less counts as destroyed.
    /// onShieldChangeFunc uses it to replay the shield flash when the shield comes back.
    /// </summary>
    bool _shieldIsDestroyed = false;
    GameObject _shieldEffect, _slowEffect;


    Material _shieldMaterial;

    public void refreshHp() {
        // Passes false for the drain flag, unlike decreaseHealth, which passes whether the hit was
        // DRAIN.
        _textControl.changeHpProgress((int)_health, (int)maxHealth, false);
    }
    /// <summary>
    /// Time.time of the last shield flash; decreaseHealth allows a flash at most every 0.45 s.
    /// </summary>
    float _lastShieldEffect = 0;

    /// <summary>
    /// Returns a fresh NONE with 0 stars when there is no MBInteractiveObject or the id is not in
    /// the map. For a known id it returns the shared map entry itself, so changing the result would
    /// affect every robot with that id.
    /// </summary>
    HybridFullType determineHybrydType() {
        if (_mapOfTypes == null) {
            initMapOfTypes();
        }
        if (_mbInteractiveObject == null) {
            return new HybridFullType(HybridType.NONE, 0);
        }
        int lId = _mbInteractiveObject.interactiveObject.getId();
        if (!_mapOfTypes.ContainsKey(lId)) {
            return new HybridFullType(HybridType.NONE, 0);
        }
        return _mapOfTypes[lId];
    }

    /// <summary>
    /// Pairs a hybrid type with a star count; reInitHealthBar receives both in Start.
    /// </summary>
    public class HybridFullType {
        public HybridType hybridType;
        public int stars;
        public HybridFullType(HybridType pType, int pStars) {
            hybridType = pType;
            stars = pStars;
        }
    }

    /// <summary>
    /// Keys are interactive object ids. Dictionary.Add throws on a duplicate key, so any new entry
    /// must use an id that is not already listed.
    /// </summary>
    static void initMapOfTypes() {
        _mapOfTypes = new Dictionary<int, HybridFullType>();
        _mapOfTypes.Add(2, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(688, new HybridFullType(HybridType.SCOUT, 2));
        _mapOfTypes.Add(689, new HybridFullType(HybridType.SCOUT, 3));
        _mapOfTypes.Add(687, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(989, new HybridFullType(HybridType.SCOUT, 2));
        _mapOfTypes.Add(987, new HybridFullType(HybridType.SCOUT, 2));
        _mapOfTypes.Add(986, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(988, new HybridFullType(HybridType.SCOUT, 3));
        _mapOfTypes.Add(1015, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1016, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1017, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1025, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1026, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1080, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1081, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1082, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1085, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1086, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1087, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1088, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1064, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1083, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1084, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(1066, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(642, new HybridFullType(HybridType.SCOUT, 0));
        _mapOfTypes.Add(1108, new HybridFullType(HybridType.SCOUT, 0));
        _mapOfTypes.Add(280, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(680, new HybridFullType(HybridType.SCOUT, 0));
        _mapOfTypes.Add(993, new HybridFullType(HybridType.SCOUT, 1));
        _mapOfTypes.Add(641, new HybridFullType(HybridType.SCOUT, 0));
        _mapOfTypes.Add(992, new HybridFullType(HybridType.SCOUT, 1));

        _mapOfTypes.Add(85, new HybridFullType(HybridType.TROOPER, 1));
        _mapOfTypes.Add(639, new HybridFullType(HybridType.TROOPER, 2));
        _mapOfTypes.Add(640, new HybridFullType(HybridType.TROOPER, 3));
        _mapOfTypes.Add(681, new HybridFullType(HybridType.TROOPER, 1));
        _mapOfTypes.Add(1103, new HybridFullType(HybridType.TROOPER, 2));
        _mapOfTypes.Add(1102, new HybridFullType(HybridType.TROOPER, 3));
        _mapOfTypes.Add(945, new HybridFullType(HybridType.TROOPER, 1));
        _mapOfTypes.Add(1091, new HybridFullType(HybridType.TROOPER, 2));
        _mapOfTypes.Add(1239, new HybridFullType(HybridType.TROOPER, 3));
        _mapOfTypes.Add(19, new HybridFullType(HybridType.TROOPER, 1));
        _mapOfTypes.Add(637, new HybridFullType(HybridType.TROOPER, 2));
        _mapOfTypes.Add(638, new HybridFullType(HybridType.TROOPER, 3));
        _mapOfTypes.Add(679, new HybridFullType(HybridType.TROOPER, 1));
        _mapOfTypes.Add(1104, new HybridFullType(HybridType.TROOPER, 2));
        _mapOfTypes.Add(1105, new HybridFullType(HybridType.TROOPER, 3));
        _mapOfTypes.Add(946, new HybridFullType(HybridType.TROOPER, 1));
        _mapOfTypes.Add(1090, new HybridFullType(HybridType.TROOPER, 2));
        _mapOfTypes.Add(1106, new HybridFullType(HybridType.TROOPER, 3));

        _mapOfTypes.Add(930, new HybridFullType(HybridType.DESTROYER, 0));
        _mapOfTypes.Add(499, new HybridFullType(HybridType.DESTROYER, 0));
        _mapOfTypes.Add(990, new HybridFullType(HybridType.DESTROYER, 1));
        _mapOfTypes.Add(938, new HybridFullType(HybridType.DESTROYER, 0));
        _mapOfTypes.Add(1014, new HybridFullType(HybridType.DESTROYER, 0));
        _mapOfTypes.Add(1010, new HybridFullType(HybridType.DESTROYER, 0));
        _mapOfTypes.Add(1031, new HybridFullType(HybridType.DESTROYER, 0));

        _mapOfTypes.Add(1107, new HybridFullType(HybridType.SCOUT, 3));
    }

    static public Texture2D getDisolveTexture() {
        // Loads through Resources on every call; nothing is cached.
        return (Texture2D)Resources.Load("Textures/DissolveGuide");
    }

    private void createShield() {
        // The shield prefab is parented to the robot at zero local offset, so it follows the
        // robot's movement.
        _shieldEffect = (GameObject)Instantiate(Resources.Load(@"Shield/Shield"));
        _shieldEffect.transform.parent = this.transform;
        _shieldEffect.transform.localPosition = Vector3.zero;
    }

    private void Start() {
        // Materials are collected before the shader and slice calls below, because sliceHideShield
        // and changeTextureInShader work on _myMaterials.
        initBase(false, true, false);

        // myID must be set here, because setMySettings and decreaseHealth switch on
        // GameElements.getRobotTypeID(myID).
        myID = _mbInteractiveObject.interactiveObject.getId();
        collectMaterials();
        changeShader(GameGlobalVariables.Shaders.SHADER_IDLE_ROBOTS, Color.white, false);
        changeTextureInShader();
        // Assigns onShieldChangeFunc as the shield-change callback before any damage is processed.
        onShieldChange = onShieldChangeFunc;
        // A robot with Robot01SpringBulletMaker always starts with _ProgressShield at 1, whatever
        // its shield. Every other robot gets 0 when shield is above 1.
        if (gameObject.GetComponent<Robot01SpringBulletMaker>() == null) {
            sliceHideShield(shield > 1f ? 0.0f : 1.0f);
        } else {
            sliceHideShield(1f);
        }
        // Uses the same threshold as onShieldChangeFunc: a shield of exactly 1 already counts as
        // destroyed.
        _shieldIsDestroyed = shield > 1f ? false : true;

        HybridFullType pairTypeStars = determineHybrydType();

        // firstSet is false, so the reaction countdown is loaded along with the support radius and
        // destroy prefab.
        setMySettings(false);

        reInitHealthBar(pairTypeStars.hybridType, pairTypeStars.stars);
        MBInteractiveObject lMBInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
        JSCallControl.statistics.addPlacedStatistic(lMBInteractiveObject.interactiveObject.getId());
        groundLevel = LevelGridControl.getInstance().getGroundLevel(lMBInteractiveObject.getLevel());

        _main = Main.getInstance();
        _gridControl = GridControl.getInstance();
        _playerBulletMaker = BulletMaker.getInstance();

        // Takes the first matching component and stops there. When none is found, it only logs.
        MonoBehaviour[] lComponents = gameObject.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour lComponent in lComponents) {
            if (lComponent is IRobotBulletMaker) {
                _myRobotBulletMaker = lComponent as IRobotBulletMaker;
                break;
            }
        }

        if (_myRobotBulletMaker == null) {
            Debug.Log(gameObject + " _myRobotBulletMaker == null");
        }

        // The close handler removes itself, so it runs only once whether it is called by the event
        // or directly.
        if (Briefing.BRIEFING_IS_ENABLED) {
            Briefing.getInstance().addEventListener("on_close", handleCloseBriefingPreview);
        } else {
            handleCloseBriefingPreview(null);
        }

        if (GameGlobalVariables.EasterEggs.ENEMY_PAPER) {
            // Flattens the robot along local z to 0.01 while the paper easter egg is on.
            _myTransform.localScale = new Vector3(_myTransform.localScale.x, _myTransform.localScale.y, 0.01f);
        }

        _animControl = gameObject.GetComponent<IRobotAnimationControl>();
        // Attached here and detached in OnDisable, so a disabled robot no longer follows pause
        // events.
        attachPauseEvent();

    }

    void OnDisable() {
        detachPauseEvent();
    }

    public void attachPauseEvent() {
        _contextPausingManager.addEventListener("pause_event", handlePauseEvent);
    }

    public void detachPauseEvent() {
        _contextPausingManager.removeEventListener("pause_event", handlePauseEvent);
    }

    void onWindReact() {
        // Both Robot01 variants skip the lift and take the stomp damage at once.
        if (gameObject.GetComponent<Robot01BulletMaker>() || gameObject.GetComponent<Robot01SpringBulletMaker>()) {
            onLiftCompleteTween();
            return;
        }

        _hasBeenLifted = true;
        // Raises the robot 1.2 units. iTween then calls onCompleteTweenAnimationDragUp by name on
        // this object, which starts the fall.
        iTween.MoveTo(gameObject, iTween.Hash(
            "time", DevicesLevelValues.WIND_DRAG_UP_DURATION,
            "easetype", iTween.EaseType.easeOutSine,
            "position", transform.position + Vector3.up * 1.2f,
            "oncomplete", "onCompleteTweenAnimationDragUp"
        ));
        // "stop" and the lift animation halt the robot's own movement while it hangs in the air.
        gameObject.SendMessage("stop", SendMessageOptions.DontRequireReceiver);
        _animControl.playBeingLiftedAnimation();
    }

    public void onCompleteTweenAnimationDragUp() {
        // Calls the player BulletMaker's switchFire with these fixed flags each time a lifted
        // robot starts to fall.
        BulletMaker.getInstance().switchFire(false, false, false, true, true);
        MBInteractiveObject lmbmInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
        // Removes the finished rise tween component so the fall tween does not run alongside it.
        if (gameObject.GetComponent<iTween>() != null) {
            Destroy(gameObject.GetComponent<iTween>());
        }
        // Landing height is the object's add-Y offset plus 5 per level. At level 2 with an offset
        // of 0.5, the robot lands at y = 10.5.
        iTween.MoveTo(gameObject, iTween.Hash(
            "time", DevicesLevelValues.WIND_FALL_DOWN_DURATION,
            "easetype", iTween.EaseType.easeInSine,
            "position", new Vector3(_myTransform.position.x, GameElements.getAddYForThisObject(lmbmInteractiveObject.interactiveObject.getId()) + lmbmInteractiveObject.getLevel() * 5f, _myTransform.position.z),
            "oncomplete", "onLiftCompleteTween"
        ));
    }

    void onLiftCompleteTween() {
        dealDamageAfterStomp();
        // Sent without DontRequireReceiver, so Unity logs an error when no component handles
        // updateStateOnLiftComplete.
        gameObject.SendMessage("updateStateOnLiftComplete");
    }

    public void dealDamageAfterStomp() {
        // Clearing the lift flag first lets iShowSnareEffect spawn snare effects again.
        _hasBeenLifted = false;
        DecreaseHealthObject lDecreaseHealthObject;
        lDecreaseHealthObject = new DecreaseHealthObject();
        if (!shieldIsVulnerable()) {
            lDecreaseHealthObject.onShieldPower = DevicesLevelValues.WIND_STOMP_DESTROY_SHIELD_POWER[DevicesLevelValues.WIND_DEVICE_LEVEL];
            lDecreaseHealthObject.normalPower = DevicesLevelValues.WIND_STOMP_DESTROY_POWER;
        } else {
            gameObject.SendMessage("runWaterAirSoundOnStomp", SendMessageOptions.DontRequireReceiver);
            // In a vulnerability window, the shield power at the current wind device level is
            // scaled and rounded up. A base of 3 with a multiplier of 1.5 gives ceil(4.5) = 5.
            // Normal power is the same in both branches.
            lDecreaseHealthObject.onShieldPower = Mathf.Ceil(DevicesLevelValues.WIND_STOMP_DESTROY_SHIELD_POWER[DevicesLevelValues.WIND_DEVICE_LEVEL] * DevicesLevelValues.WIND_ADD_SHIELD_VULNERABLE_DAMAGE);
            lDecreaseHealthObject.normalPower = DevicesLevelValues.WIND_STOMP_DESTROY_POWER;
        }
        lDecreaseHealthObject.skillType = DecreaseHealthType.WIND;

        decreaseHealth(lDecreaseHealthObject);
    }

    void handlePauseEvent(CustomEvent e) {
        // The first data item is the pause state; pausing and resuming affect only iTweens on this
        // object.
        bool lIsPaused = (bool)e.getDataAt(0);
        if (lIsPaused) {
            iTween.Pause(this.gameObject);
        } else {
            iTween.Resume(this.gameObject);
        }
    }

    public void handleCloseBriefingPreview(CustomEvent customEvent) {
        Briefing.getInstance().removeEventListener("on_close", handleCloseBriefingPreview);
        myUpdateAfterBrifing = true;
    }

    protected override void OnMouseUpOutsideOffScreen() {
        // On pointer release, clears the press flag. When the release happens off the game screen,
        // the frozen cursor is also released.
        if (_ifMouseDownOnMe) {
            if (GameplayInput.MainInputPointer.up) {
                _ifMouseDownOnMe = false;
                if (!GFTools.isMousePositionOnGameScreen()) {
                    GameGlobalVariables.FREEZED_MOUSE_CURSOR = false;
                }
            }
        }
    }

    private void Update() {
        OnMouseUpOutsideOffScreen();
        // After a drain kill, kill(0) is called every frame. kill returns early once killed but
        // still sends stopHybrid first. maySetSliceAmount makes sliceAmount reset only once before
        // the dissolve continues.
        if (killed && _isDrainEffect) {
            kill(0);

            if (maySetSliceAmount) {
                sliceAmount = 0;
                maySetSliceAmount = false;
            }
            sliceHide();

            return;
        }

        // While any menu is open, the stun, chase, reaction and slow timers stay frozen.
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) {
            return;
        }

        // While blockStunForSec is above 0, it counts down and stunTime is forced to 0. Stun
        // counts down only after the block has ended.
        if (blockStunForSec <= 0) {
            if (stunTime > 0)
                stunTime -= Time.deltaTime;
        } else {
            blockStunForSec -= Time.deltaTime;
            stunTime = 0;
        }

        chaseCountTime -= Time.deltaTime;
        _countTimeForReactionOnBeingShoot -= Time.deltaTime;
        slowDownTime -= Time.deltaTime;

        // slowDownTime keeps dropping below 0, so slowDownFactor is put back to 1 on every frame
        // after the slow ends.
        if (slowDownTime <= 0)
            slowDownFactor = 1f;
    }

    private bool isClearPathToPlayer() {
        // The player's height is set to the robot's, so the ray runs horizontally and is limited
        // to the horizontal distance.
        Vector3 lRootPos = transform.position;
        Vector3 lPlayerPos = _player.position;
        lPlayerPos.y = lRootPos.y;
        RaycastHit lRaycastHit;
        // The mask includes every layer except layer 14.
        int lLayerMask = ~(1 << 14);
        if (Physics.Raycast(new Ray(lRootPos, lPlayerPos - lRootPos), out lRaycastHit, Vector3.Distance(lRootPos, lPlayerPos), lLayerMask)) {
            // True only when the first collider hit belongs to a hierarchy whose root is named
            // "Player". When nothing is hit, the result is false.
            return lRaycastHit.transform.root.name == "Player";
        } else {
            return false;
        }
    }

    void stunOnTime(float pTime) {
        _animControl.stun(pTime);
    }

    void knockBack(Vector3 pVec3, float pDistance) {
        // A new knockback is ignored while one is running, when the distance is zero or less, and
        // for both Robot01 variants.
        if (_knockBackTween.isRunning()) {
            return;
        }

        // The vertical part is dropped before scaling, so knockback moves only in the ground
        // plane.
        pVec3.y = 0;
        if (pDistance <= 0) {
            return;
        }

        if (_robotControl != null) {
            if (_robotControl is Robot01BulletMaker || _robotControl is Robot01SpringBulletMaker) {
                return;
            }
        }

        // The hit animation gets the same 0.15 s as the tween, so the robot looks stunned for
        // exactly the knockback.
        float lTweenDuration = 0.15f;

        pVec3 = pVec3.normalizeV3() * pDistance;

        // Path movement is stopped so the pathfinder does not work against the tween.
        if (_animControl.getPathFinder() != null) {
            _animControl.getPathFinder().StopMovement();
        }

        float lStunTime = lTweenDuration;

        _animControl.playBeingHitAnimation(lStunTime);

        FTweenConfig lTweenConfig = new FTweenConfig(transform.position + pVec3, lTweenDuration, gameObject);
        _knockBackTween.play(lTweenConfig);
    }

    private bool onCheckIfTileIsEmpty(Vector3 pNextStep) {
        // A killed robot never takes a tile.
        if (killed) {
            return false;
        }

        // Rounds to the nearest cell, so a step at (3.6, y, 4.4) checks cell (4, 4).
        Int2 lNextCoordinates = new Int2(Mathf.RoundToInt(pNextStep.x), Mathf.RoundToInt(pNextStep.z));

        GroundLevel lGroundLevel = _levelGridControl.getGroundLevel(_mbInteractiveObject.getLevel());
        IInteractiveObject lInteractiveObject = lGroundLevel.getInteractiveObject(lNextCoordinates.x, lNextCoordinates.y);
        // A cell holding another interactive object blocks the move; the robot's own object does
        // not.
        if (lInteractiveObject != null && lInteractiveObject != _mbInteractiveObject.interactiveObject) {
            return false;
        }
        // A grid value of 27 marks the cell as blocked; any other value allows the move.
        bool lIsEmpty = lGroundLevel.getLevelGridValueAtPosition(lNextCoordinates.x, lNextCoordinates.y) != 27;
        if (lIsEmpty) {
            // The object is unregistered from its old cell before being filled into the new one,
            // so the grid has it in only one place.
            _mbInteractiveObject.interactiveObject.unRegister();
            lGroundLevel.fillInteractiveObject(_mbInteractiveObject.interactiveObject, lNextCoordinates.x, lNextCoordinates.y);
            if (_animControl.getPathFinder() != null) {
                _animControl.getPathFinder().StopMovement();
            }
        }
        return lIsEmpty;
    }

    IEnumerator waitFewFramesAndDisableSlowCausedByDecreaseHealthObject(float pSlow) {
        // Slow factor for this ten-frame window. At the end, the flag and factor are cleared, and
        // the snare display is refreshed only if no drain or snaring slow is still active.
        externalSlowFactor = pSlow;
        if (isSlowed() == false) {
            isAffectedByExternalSlow = true;
            showSnareEffect();
        }
        isAffectedByExternalSlow = true;
        for (int i = 0; i < 10; i++) {
            yield return null;
        }
        isAffectedByExternalSlow = false;
        externalSlowFactor = 1f;
        if(isSlowed() == false) {
            showSnareEffect();
        }
    }

    bool isSlowed() {
        return isAffectedByDrain || isAffectedBySnaring || isAffectedByExternalSlow;
    }

    void slowDownSpeed(float pSlowFactor) {
        // The flag is raised before the coroutine restarts. Restarting resets the ten-frame
        // window, so repeated hits within ten frames keep the slow going.
        isAffectedByExternalSlow = true;
        StopCoroutine("waitFewFramesAndDisableSlowCausedByDecreaseHealthObject");
        StartCoroutine("waitFewFramesAndDisableSlowCausedByDecreaseHealthObject", pSlowFactor);
    }

    void slowDownAttackSpeed(float pSlowFactor) {
        // Restarting resets the ten-frame window for the attack speed factor.
        StopCoroutine("waitFewFramesAndDisableAttackSpeedSlowCausedByDecreaseHealthObject");
        StartCoroutine("waitFewFramesAndDisableAttackSpeedSlowCausedByDecreaseHealthObject", pSlowFactor);
    }

    IEnumerator waitFewFramesAndDisableAttackSpeedSlowCausedByDecreaseHealthObject(float pSlow) {
        // Holds the attack speed factor for ten frames and then restores it to 1.
        isAffectedByExternalAttackSpeedSlow = true;
        externalAttackSpeedSlowFactor = pSlow;
        for (int i = 0; i < 10; i++) {
            yield return null;
        }
        isAffectedByExternalAttackSpeedSlow = false;
        externalAttackSpeedSlowFactor = 1f;
        // just in case if any other element is affecting the enemie
        _animControl.adjustSpeed(false);
    }

    IEnumerator waitFewFramesAndDisableDrainVulnerabilityCausedByDecreaseHealthObject(float pDrainMultiplier) {
        // Marks the robot drain-vulnerable with the given multiplier for ten frames, then clears
        // both.
        isDrainVulnerable = true;
        externalDrainVulnerabilityFactor = pDrainMultiplier;
        for (int i = 0; i < 10; i++) {
            yield return null;
        }
        isDrainVulnerable = false;
        externalDrainVulnerabilityFactor = 1f;
    }

    void doesDrainVulnerable(float pDrainMultiplier) {
        // Restarting means only the latest hit's multiplier and window apply.
        StopCoroutine("waitFewFramesAndDisableDrainVulnerabilityCausedByDecreaseHealthObject");
        StartCoroutine("waitFewFramesAndDisableDrainVulnerabilityCausedByDecreaseHealthObject", pDrainMultiplier);
    }

    IEnumerator waitFewFramesAndDisableShieldVulnerabilityCausedByDecreaseHealthObject(float pShieldMultiplier) {
        // For ten frames, decreaseHealth multiplies onShieldPower by this factor; after that the
        // factor goes back to 1.
        isShieldVulnerable = true;
        externalShieldVulnerabilityFactor = pShieldMultiplier;
        for (int i = 0; i < 10; i++) {
            yield return null;
        }
        isShieldVulnerable = false;
        externalShieldVulnerabilityFactor = 1f;
    }

    void doesShieldVulnerable(float pShieldMultiplier) {
        StopCoroutine("waitFewFramesAndDisableShieldVulnerabilityCausedByDecreaseHealthObject");
        StartCoroutine("waitFewFramesAndDisableShieldVulnerabilityCausedByDecreaseHealthObject", pShieldMultiplier);
    }



    /// <summary>
    /// Early exits come first, then a player alert that runs even on a killed robot, then the
    /// status effects, shield absorption, alarming, the reaction check and the health update. The
    /// call ends in kill, or in a throttled onDamageTaken message.
    /// </summary>
    public void decreaseHealth(DecreaseHealthObject decreaseHealthObject) {

        //* Extra protection against rare bugs
        if (decreaseHealthObject.skillType == DecreaseHealthType.THROW && GameElements.isSpecialThrowableObject(decreaseHealthObject.id_object_that_has_been_thrown)) return;
        // GetType is compared exactly, so a subclass of Robot07Control does not take this path.
        // Until its ambush is released, such a robot ignores all damage.
        if (GameElements.getRobotTypeID(myID) == 930 && this._robotControl.GetType() == typeof(Robot07Control)) {
            Robot07Control lRobot07Control = (Robot07Control)this._robotControl;
            if (lRobot07Control != null && !lRobot07Control.hasAmbushBeenReleased()) {
                return;
            }
        }

        float lNormalPower = decreaseHealthObject.normalPower;
        // Only hits with positive normal power alert a robot that does not see the player, and
        // only when the raycast finds a clear path.
        if (lNormalPower > 0 && this._robotControl != null) {
            if (!this._robotControl.playerInView) {
                if (isClearPathToPlayer()) {
                    this._robotControl.playerIsShootingMe();
                }
            }
        }

        // A killed robot still alerts the check above but takes no further effects or damage.
        if (killed) {
            return;
        }
        if (decreaseHealthObject.knockback) {
            knockBack(decreaseHealthObject.knockbackVec3, decreaseHealthObject.knockbackDistance);
        }

        if (decreaseHealthObject.stunTime > 0) {
            stunOnTime(decreaseHealthObject.stunTime);
        }

        if (decreaseHealthObject.slow > 0) {
            slowDownSpeed(decreaseHealthObject.slow);
        }

        if (decreaseHealthObject.attack_slow > 0) {
            slowDownAttackSpeed(decreaseHealthObject.attack_slow);
        }

        if (decreaseHealthObject.drainVulnerability > 0) {
            doesDrainVulnerable(decreaseHealthObject.drainVulnerability);
        }

        if (decreaseHealthObject.shieldVulnerability > 0) {
            doesShieldVulnerable(decreaseHealthObject.shieldVulnerability);
        }

        decreaseHealthObject.onShieldPower *= externalShieldVulnerabilityFactor;
        bool lHitSound = true;

        if (shield > 0) {

            if (decreaseHealthObject.onShieldPower > 0) {
                // The shield flashes at most once per 0.45 s. Within that window, any non-crystal
                // hit is also silenced.
                if (Time.time - _lastShieldEffect > 0.45f) {
                    _lastShieldEffect = Time.time;
                    showDrainEffectWithoutSnaring();
                } else {
                    if (decreaseHealthObject.skillType != DecreaseHealthType.CRYSTAL) {
                        lHitSound = false;
                    }
                }
            }


            // Overflow passes into health in proportion. With shield 3 and shield power 5, the
            // shield drops to 0 and normal power is multiplied by 1 - 3/5 = 0.4. With shield 6,
            // the shield keeps 1 and normal power becomes 0.
            float lShieldCurrentPower = shield;

            shield -= decreaseHealthObject.onShieldPower;

            if (shield <= 0) {
                shield = 0;
                lNormalPower *= (1 - (lShieldCurrentPower) / (decreaseHealthObject.onShieldPower));
            } else {
                lNormalPower = 0;
            }
        }

        // The alarm pass starts only when none is running; startAlarming locks itself.
        if (_alarmingUnlocked) {
            StartCoroutine("startAlarming");
        }

        // Listed robot types have their reaction flag forced on or off; other types keep theirs. A
        // crystal-power hit triggers this even when the flag is off.
        if (this._performReactionOnBeingShoot || decreaseHealthObject.normalPower == DevicesLevelValues.CRYSTAL_DESTORY_POWER) {
            switch (GameElements.getRobotTypeID(myID)) {
                case 1015:
                case 2:
                    _performReactionOnBeingShoot = true;
                    break;
                case 1010:
                case 1014:
                case 499:
                case 502:
                case 19:
                case 85:
                case 280:
                case 930:
                case 938:
                case 1031:
                case 10001:
                    _performReactionOnBeingShoot = false;
                    break;
            }
            testPlayerIsShootingMe();
        }

        bool lIsDrainEffect = decreaseHealthObject.skillType == DecreaseHealthType.DRAIN;

        // Normal power is added to _health. The clamp uses the integer cast, so 0.7 also casts to
        // 0 and is reset to 0.
        _health += lNormalPower;
        if ((int)_health <= 0) {
            _health = 0;
        }

        _textControl.changeHpProgress((int)_health, (int)maxHealth, lIsDrainEffect);

        // Death requires _health at or above maxHealth with no shield. _isDrainEffect is set
        // before kill so kill picks the drain path. Statistics are counted only for a robot that
        // is not yet killed.
        if (_health >= maxHealth && shield <= 0) {
            _isDrainEffect = lIsDrainEffect;

            _myRobotBulletMaker.switchFire(false);
            if (!killed) {
                countToStatistics(decreaseHealthObject.skillType);
                kill(decreaseHealthObject.delayIfKillAppears);
            }
            return;
        }

        // A suppressed hit sound returns without updating the timestamp, so the next hit can still
        // play it.
        if (Time.time >= _lastTimePlayedHitSound + DevicesLevelValues.CRYSTAL_COOLDOWN) {
            if (!lHitSound) {
                return;
            }
            _lastTimePlayedHitSound = Time.time;

            gameObject.SendMessage("onDamageTaken", SendMessageOptions.DontRequireReceiver);
        }


    }

    void countToStatistics(DecreaseHealthType pWeaponModes) {
        JSCallControl.statistics.increaseEnemiesDeath(pWeaponModes);
    }

    IEnumerator startAlarming() {
        // The lock is set before the first yield. When the robot dies during the pass, yield break
        // leaves the lock false, so that robot never alarms again.
        _alarmingUnlocked = false;
        yield return null;
        List<RobotControl> lRobotsOnMap = _main.robotControlsOnLevel;

        // Handles one robot per frame and forces the alarm on active robots at the same level,
        // skipping itself and null entries.
        for (int i = 0; i < lRobotsOnMap.Count; i++) {
            yield return null;
            if (killed) {
                yield break;
            }
            if (lRobotsOnMap[i] == this) {
                continue;
            }
            if (lRobotsOnMap[i] != null && lRobotsOnMap[i].gameObject.activeSelf && lRobotsOnMap[i].getLevel() == getLevel()) {
                lRobotsOnMap[i].startAlarmOnPosition(this.transform, true);
            }
        }
        _alarmingUnlocked = true;
    }

    int getLevel() {
        // Returns level 0 when there is no MBInteractiveObject.
        if (_mbInteractiveObject == null) return 0;
        return _mbInteractiveObject.getLevel();
    }

    void onShieldChangeFunc() {
        if (!gameObject.activeSelf) {
            return;
        }
        // A shield above 1 counts as present. When it comes back after being destroyed, the shield
        // flash replays.
        bool lShieldIsaFloat = shield > 1;
        if (lShieldIsaFloat) {
            if (_shieldIsDestroyed) {
                StopCoroutine("ishowDrainEffect");
                StartCoroutine("ishowDrainEffect");
            }
            _shieldIsDestroyed = false;
        }
        else {
            _shieldIsDestroyed = true;
            // _health above 0 plays the overpower sound. With _health exactly 0 and maxHealth
            // above 0, the shield-down sound plays instead.
            if (_health > 0) {
                gameObject.SendMessage("runShieldOverpowerSound", SendMessageOptions.DontRequireReceiver);
            } else if (_health < maxHealth) {
                gameObject.SendMessage("runShieldDownSound", SendMessageOptions.DontRequireReceiver);
            }
            // Every call with a shield at or below 1 zeroes the shield, restarts the dissolve and
            // spawns the smash effect.
            setShieldWithoutSetter(0);
            StopCoroutine("idestroyShield");
            StartCoroutine("idestroyShield");
            DestroyRobotMangaExplosion.createOnlySmash(transform.position);
        }
    }

    IEnumerator idestroyShield() {
        // Nothing is animated unless the first material has _ProgressShield.
        if (_myMaterials == null || _myMaterials.Length == 0) {
            yield break;
        }
        if (!_myMaterials[0].HasProperty("_ProgressShield")) {
            yield break;
        }
        Vector3 lBlastPos = transform.position - Vector3.up * 0.3f;
        GameObjectFactory.getGameObject(PrefabEnum.WEAPON_EARTH_BLAST, true, lBlastPos, Quaternion.identity, 1);
        float lValue = _myMaterials[0].GetFloat("_ProgressShield");
        bool lcond = true;
        float lSpeed = 3;

        // Switches the slice guide to the hole texture before the dissolve starts.
        setTexturetoShader(true, _myMaterials);

        // Moves _ProgressShield at 3 per second toward 1 while the shield is gone, or back toward
        // 0 if the shield returns mid-way. Going from 0 to 1 takes about a third of a second. Each
        // step waits one frame's worth of time.
        while (lcond) {
            bool lIsShield = shield > 1;
            if (!lIsShield) {
                lValue += Time.deltaTime * lSpeed;
                lcond = lValue < 1;
                if (lValue > 1) {
                    lValue = 1;
                }
            }
            else {
                lValue -= Time.deltaTime * lSpeed;
                lcond = lValue > 0;
                if (lValue < 0) {
                    lValue = 0;
                }
            }
            sliceHideShield(lValue);
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    void showDrainEffect(bool pShow) {
        // Flashes the shield, sets the drain flag and refreshes the snare display from the
        // combined slow state.
        showDrainEffectWithoutSnaring();
        isAffectedByDrain = pShow;
        showSnareEffect();
    }

    public void showSnareEffect() {
        // Both Robot01 variants never show snare effects.
        if (gameObject.GetComponent<Robot01SpringBulletMaker>() != null || gameObject.GetComponent<Robot01BulletMaker>() != null) {
            return;
        }
        bool lShow = isSlowed();

        // The running spawner is stopped first, so no more than one spawner runs. When nothing
        // slows the robot, the remove event clears the existing effects.
        StopCoroutine("iShowSnareEffect");
        if (lShow) {
            StartCoroutine("iShowSnareEffect");
        } else {
            dispatchEvent(REMOVE_SNARE_EFFECT_IMMEDIETLY);
        }
    }

    IEnumerator iShowSnareEffect() {
        // Spawns the first effect after 0.45 s and then one every 0.28 s until stopped. While the
        // robot is lifted, spawning is skipped.
        float lInittime = Time.time;
        yield return new WaitForSeconds(0.45f);
        while (true) {
            if (!_hasBeenLifted) {
                Vector3 lPos = transform.position - Vector3.up * 0.45f - transform.forward * 0.3f;
                GameObject lEffect = GameObjectFactory.getGameObject(PrefabEnum.ROBOT_SLOW, true, lPos);

                // The look target is one unit ahead of the effect, along the robot's forward, at
                // the effect's own height, so the effect faces the robot's heading without
                // tilting.
                Vector3 lLookAtVector = transform.forward + lEffect.transform.position;
                lLookAtVector.y = lEffect.transform.position.y;
                lEffect.transform.LookAt(lLookAtVector);

                lEffect.GetComponent<RobotSnareEffect>().reinit();
                lEffect.GetComponent<RobotSnareEffect>().initExternalCleanListener(this);
            }

            yield return new WaitForSeconds(0.28f);
        }
    }

    void turnOnSlowParticlesEmission(GameObject pEffect, bool pShow) {
        // Expects children named A and B with particle systems.
        pEffect.transform.Find("A").gameObject.particleSystem.enableEmission = pShow;
        pEffect.transform.Find("B").gameObject.particleSystem.enableEmission = pShow;
    }

    void showDrainEffectWithoutSnaring() {
        StopCoroutine("ishowDrainEffect"); StartCoroutine("ishowDrainEffect");
    }



    void setTexturetoShader(bool pWithDissolvedHole, Material[] pMaterials = null) {
        // Uses getMaterials() when no array is passed. Only the first material is checked for
        // _ProgressShield.
        Material[] lMaterials = pMaterials != null ? pMaterials : getMaterials();
        Texture2D lTexture2D = pWithDissolvedHole ? _hairStyleDissolveTex2D : _uniformDissolveTex2D;
        if (!lMaterials[0].HasProperty("_ProgressShield")) {
            return;
        }
        for (int i = 0; i < lMaterials.Length; i++) {
            lMaterials[i].SetTexture("_SliceGuide", lTexture2D);
        }
    }

    IEnumerator ishowDrainEffect() {
        // Pulses _ProgressShield and _Brightness from their current value up to 0.5 and back down
        // to 0, at 3 per second per frame, so each half takes about 0.17 s from 0. It stops early
        // if the robot dies or the shield drops to 1 or below.
        if (killed) { yield break; }
        if (_myMaterials == null || _myMaterials.Length == 0) {
            yield break;
        }
        if (!_myMaterials[0].HasProperty("_ProgressShield")) {
            yield break;
        }
        float lValue = _myMaterials[0].GetFloat("_ProgressShield");
        bool lcond = true;
        float lSpeed = 3;
        float lLimit = 0.5f;

        // The flash uses the uniform slice texture instead of the hole texture.
        if (shield > 1) {
            setTexturetoShader(false, null);
            lLimit = 0.5f;
        }

        while (lcond) {
            if (killed) yield break;
            bool lIsShield = shield > 1;
            if (!lIsShield) {
                yield break;
            }

            lValue += Time.deltaTime * lSpeed;
            lcond = lValue < lLimit;
            // A value already above 0.5 is clamped to 0.5 in the first step, so the pulse jumps
            // there and starts falling.
            if (lValue > lLimit) {
                lValue = lLimit;
            }
            sliceHideShield(lValue);
            FMaterialUtil.changeMaterialFloatProperty(_myMaterials, lValue, "_Brightness");
            yield return new WaitForEndOfFrame();
        }

        lLimit = 0f;
        lcond = true;
        while (lcond) {
            if (killed) yield break;
            bool lIsShield = shield > 1;
            if (!lIsShield) {
                yield break;
            }
            lValue -= Time.deltaTime * lSpeed;
            lcond = lValue > lLimit;
            if (lValue < lLimit) {
                lValue = lLimit;
            }
            sliceHideShield(lValue);
            FMaterialUtil.changeMaterialFloatProperty(_myMaterials, lValue, "_Brightness");
            yield return new WaitForEndOfFrame();
        }
    }

    private void sliceHideShield(float pValue) {
        // Does nothing unless materials exist and the first one has _ProgressShield; all materials
        // are then set together.
        if (_myMaterials == null || _myMaterials.Length == 0) {
            return;
        }
        if (!_myMaterials[0].HasProperty("_ProgressShield")) {
            return;
        }
        for (int i = 0; i < _myMaterials.Length; i++) {
            _myMaterials[i].SetFloat("_ProgressShield", pValue);
        }
    }

    private void changeTextureInShader() {
        // Collects materials when needed, then puts the hole texture in every material's slice
        // guide.
        if (_myMaterials == null) {
            collectMaterials();
        }
        for (int i = 0; i < _myMaterials.Length; i++) {
            _myMaterials[i].SetTexture("_SliceGuide", _hairStyleDissolveTex2D);
        }
    }

    public void testPlayerIsShootingMe() {
        // Sent without DontRequireReceiver. setMySettings then reloads the reaction countdown for
        // the robot's type.
        gameObject.SendMessage("playerIsShootingMe");
        setMySettings();
    }

    public void killImmedietly(float delay = 0) {
        // Kills the robot through kill, with the same delay handling.
        kill(delay);
    }

    void playDrainDestroySound(bool pIsCombo) {
        // The drain destroy sound always plays; the combo sound is added when pIsCombo is true.
        // kill passes the negation of the combo result.
        DynamicSoundObject lDynamicSound = new DynamicSoundObject(GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_WITH_DRAIN, true, this.gameObject.transform.position, null, 3));
        lDynamicSound.playSound(SoundParams.getDefaultWithSoundType("rDrainDestr"));
        if (pIsCombo) {
            lDynamicSound.playSound(new SoundParams("rDrainDestrCombo", -1, false, true, false, false, false, new Vector3(), string.Empty, 0, false, 0.1f));
        }
    }

    public void kill(float delay = 0) {

        //* REQUIRED! After destroying the finish line robot keep moving around
        gameObject.SendMessage("stopHybrid", SendMessageOptions.DontRequireReceiver);

        // stopHybrid above is sent even when these checks return.
        if (killed) {
            return;
        }
        // No kill while the restart popup is open; the robot stays alive.
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuResrtarPopup")) {
            return;
        }
        if (_isDrainEffect) {
            OnGroundDrainEffect.run(transform.position - Vector3.up * 0.45f);
        }

        // The combo multiplier and kill score are updated for drain kills, or for any kill while
        // the global combo flag is set.
        if (GamePlay.Score.COMBO_MULTIPLIER_ACTIVATED_BY_KILL_WITH_ANY_WEAPON || _isDrainEffect) {
            bool lIsCombo = GameGlobalVariables.LevelStats.IncreaseDrainComboMultiplier();
            GameGlobalVariables.LevelStats.AddDrainScoreForKill(scoreForThisElement);
            if (_isDrainEffect) {
                playDrainDestroySound(!lIsCombo);
            }

        }


        // A non-drain kill always forces delay to 0.7, whatever the caller passed. Because of
        // this, delay stays 0 only on a drain kill called with 0.
        if (!_isDrainEffect) {
            if (_hasBeenSpawnedWithHP) {
                _gridControl.soundControl.playSoundIncludingDelay(SoundParams.getDefaultWithSoundType("pkillHybrid"), GameGlobalVariables.Sounds.Random.CHANCE);
            }
            GameObjectFactory.getGameObject(_destroyPrefabEnum, true, this.gameObject.transform.position, null, 3);
            delay = 0.7f;
            DestroyRobotMangaExplosion.createEffectAtPosition(transform, delay);
        }
        killed = true;
        _animControl.stopOnBeingDeath();

        // Sent without DontRequireReceiver. Killed is set first, so Update and repeated kill calls
        // stop before reaching this.
        gameObject.SendMessage("unregistedFromPatrol");
        if (_hitByReflectedFire) {
            JSCallControl.statistics.mirrorStatistics.enemies++;
        }
        // Freezing mode closes only for an instant (drain) kill of the lightning bolt's current
        // target.
        if (delay == 0 && _playerBulletMaker.lightnigBolt.target == transform) {
            _gridControl.closeFreezingMode(true);
        }
        _myRobotBulletMaker.switchFire(false);

        // The value passed is random between half of delay and delay, so 0.7 gives 0.35 to 0.7.
        // destoryObject waits only one frame for any nonzero value.
        StartCoroutine("destoryObject", (delay == 0) ? 0f : UnityEngine.Random.Range(delay / 2, delay));
    }

    IEnumerator destoryObject(float delay) {
        if (delay != 0) {
            // Waits one frame only; the delay value is used only as onKilled's flag.
            yield return null;
        }
        iAmAimed = GameGlobalVariables.PLAYER_IS_AIMING = false;
        _gridControl.tunrOnOffGridCursor(true, false);

        // The collider is disabled first, so the dead robot stops taking hits and raycasts.
        gameObject.GetComponent<Collider>().enabled = false;
        gameObject.GetComponent<IRobotControl>().handleGivePath();
        gameObject.SendMessage("onKilled", delay > 0);
        // showLoot waits 0.3 s before reading _lootPos, so setting it on the next line is still in
        // time.
        StartCoroutine("showLoot");
        _lootPos = transform.position;
    }

    Vector3 _lootPos = Vector3.zero;

    IEnumerator showLoot() {
        yield return new WaitForSeconds(0.3f);
        onGenerateLoot(_lootPos);
    }

    public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue) {
        // Stores whether the last hit came from reflected fire; kill counts it into mirror
        // statistics. A robot that does not see the player also turns on its reaction flag.
        _hitByReflectedFire = hitByMirrorFireMessageStructValue.isHit;
        if (!_myRobotBulletMaker.isPlayerInMyView()) {
            _performReactionOnBeingShoot = true;
        }
    }

    public int getMyID() {
        // Reads the id from the interactive object each time instead of using the cached myID.
        return _mbInteractiveObject.interactiveObject.getId();
    }

    /// <summary>
    /// Per-type values come from GamePlay.Enemy arrays indexed by getMyIDInArray(myID). With
    /// firstSet true, the reaction countdown is left alone. Unknown type ids keep the radius of 10
    /// and the current destroy prefab.
    /// </summary>
    private void setMySettings(bool firstSet = false) {

        switch (GameElements.getRobotTypeID(myID)) {
            case 2:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT01[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_01_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_01;
                break;
            case 85:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT02[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_02_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_02;
                break;
            case 19:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT03[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_03_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_03;
                break;
            case 280:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT04[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_04_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_04;
                break;
            case 499:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT05[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_05_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_05;
                break;
            case 502:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT06[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_06_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_06;

                break;
            case 930:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT07[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_07_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_07;
                break;
            case 938:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT08[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_08;
                break;
            case 1010:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT09[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_09_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_09;
                break;
            case 1014:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT10[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_10_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_10;
                break;
            case 1031:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT11[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_11_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_11;
                break;
            case 10001:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT12[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_12_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_12;
                break;
            // This type uses the spring arrays but the same destroy prefab as type 2.
            case 1015:
                if (!firstSet) {
                    _countTimeForReactionOnBeingShoot = GamePlay.Enemy.TIME_TO_NEXT_REACTION_ON_BEING_SHOOT_ROBOT01_SPRING[GamePlay.Enemy.getMyIDInArray(myID)];
                }
                _mySupportRadius = GamePlay.Enemy.ROBOT_01_SPRING_SUPPORT_RADIUS[GamePlay.Enemy.getMyIDInArray(myID)];
                _destroyPrefabEnum = PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_01;
                break;
        }
    }

    public void startAlarmOnPosition(Transform pSomeoneWhoIsAlarming, bool pForce = false) {
        // Type 1015 ignores all alarms. Unless forced, a robot that already sees the player
        // ignores them too.
        if (GameElements.getRobotTypeID(myID) == 1015) { return; }
        if (!pForce && _myRobotBulletMaker.isSeeingPlayer()) {
            return;
        }

        Vector3 lNOP = pSomeoneWhoIsAlarming.position;
        // Within ROBOT06_ALARM_RANGE, the alarm is passed to the bullet maker. Outside it, only
        // type 2 stops its current alarm.
        if (Vector3.Distance(this.transform.position, lNOP) < GamePlay.Enemy.ROBOT06_ALARM_RANGE) {
            _myRobotBulletMaker.startAlarmOnPosition(pSomeoneWhoIsAlarming);
        } else {
            if (GameElements.getRobotTypeID(myID) == 2) {
                _myRobotBulletMaker.stopAlarm();
            }
        }
    }

    public bool startSupportAlarmOnPosition(Transform pSomeoneWhoIsAlarming, int fromTaskMasterWithIDInfo = -1) {
        // Returns whether this robot is within support range. Inactive robots return false. A
        // robot that is already engaged reports only whether it is in range, without being alarmed
        // again.
        if (!gameObject.activeSelf) {
            return false;
        }

        if (_myRobotBulletMaker.isSeeingPlayer() || _myRobotBulletMaker.isAlarmed()) {
            Vector3 lNOP1 = pSomeoneWhoIsAlarming.position;
            float lDistance1 = Vector3.Distance(_myTransform.position, lNOP1);
            // A task master id other than -1 picks the global support radius for that id;
            // otherwise the robot's own radius applies. With the default radius of 10, a robot 8
            // units away returns true.
            if (lDistance1 <= (fromTaskMasterWithIDInfo != -1 ? GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS_GLOBAL[fromTaskMasterWithIDInfo] : _mySupportRadius)) {
                return true;
            }
            return false;
        }

        Vector3 lNOP = pSomeoneWhoIsAlarming.position;
        float lDistance = Vector3.Distance(_myTransform.position, lNOP);
        // A robot that is not yet engaged and is in range is alarmed without force, so
        // startAlarmOnPosition can still turn it down.
        if (lDistance <= (fromTaskMasterWithIDInfo != -1 ? GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS_GLOBAL[fromTaskMasterWithIDInfo] : _mySupportRadius)) {
            startAlarmOnPosition(pSomeoneWhoIsAlarming, false);
            return true;
        }
        return false;
    }
}
