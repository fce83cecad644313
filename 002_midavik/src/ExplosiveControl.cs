/*
 * Runs an explosive object on the level grid. It takes damage, and once its health reaches
 * maxHealth it blows up after a random delay and applies one of four area effects, chosen by its
 * interactive-object id. Start looks up the explosion type in a static id table, binds the
 * matching effect method to _funcOnDestroy and builds hidden preview tiles that cover the effect
 * range. decreaseHealth and kill lead to the destoryObject coroutine, which runs the effect,
 * spawns the explosion sound, unregisters the interactive object and destroys the GameObject. If
 * kill is called while a menu is open after game over, an update timer retries the kill once the
 * menu closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplosiveControl : GameElement {
    /// <summary>
    /// Lifetime and vertical offset for explosion effects; only the Y offset and the sound duration
    /// are used in this class.
    /// </summary>
    public static readonly float DESTROY_EXPLO_AND_SMOKE_DURATION = 2.7f;
    public static readonly float DESTROY_DYNAMIC_SOUND_DURATION = 3;
    public static readonly Vector3 DESTROY_EXPLO_AND_SMOKE_Y_OFFSET = Vector3.up * 0.2f;

    private LevelGridControl _levelGridControl;
    private GridReservationManager _gridReservationManager;
    
    private BulletMaker _bulletMaker;
    private bool _hitByReflectedFire;
    /// <summary>
    /// Set by kill before the destroy coroutine starts, so later kill calls return early and the
    /// effect runs once.
    /// </summary>
    private bool _iAmToBeDestoryed;

    /// <summary>
    /// Together with _onReturnFromPauseKillDelay, this holds a kill that was deferred by kill's
    /// pause branch until fUpdate can replay it.
    /// </summary>
    private bool _onReturnFromPauseKillMeAgain;
    private float _onReturnFromPauseKillDelay;

    //objectes
    private CameraMovement _cameraMovement;
    /// <summary>
    /// Preview tiles laid out in a square grid by initExplosiverange; they stay inactive until
    /// showRange(true).
    /// </summary>
    private GameObject[] _rangeObjects;

    /// <summary>
    /// Used as skillType on the damage objects sent by the 3x3 tile explosion; public, so it can be
    /// changed per instance.
    /// </summary>
    public DecreaseHealthType decreaseHealthtype = DecreaseHealthType.SPECIAL_CASE;
    /// <summary>
    /// Area effect bound by adjustFuncOnDestroy and invoked from destoryObject. Every
    /// TypeOfExplosion value has a case, so it is set once the id lookup succeeds.
    /// </summary>
    private ImpactOnOjectsAroundMe _funcOnDestroy;
    private TypeOfExplosion _myTypeOfExplosion;
    /// <summary>
    /// Shared by all instances and built lazily on first use; it maps interactive-object ids to
    /// explosion types. An id missing from it makes the indexer throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<int, TypeOfExplosion> _staticTypesOfFuncPerformOnExplosion;
    /// <summary>
    /// Created only by kill's pause branch; it drives fUpdate and is released in fUpdate and
    /// OnDestroy.
    /// </summary>
    private FTimer _updateTimer;
    public delegate void ImpactOnOjectsAroundMe();

    private enum TypeOfExplosion { TILE_3x3, ELECTRIC_WAVE, STUN_WAVE, ACID }
    private void Awake() {
        maxHealth = GamePlay.GameElements.EXPLOSIVES_OBJECTS_HEALTH;
        initBase(true, false, false);        
    }
    /// <summary>
    /// Order matters: initTypeOfExplosion builds the static table, and getExplosionRange (called
    /// from initExplosiverange) indexes that table without a null check.
    /// </summary>
    private void Start() {        
        initTypeOfExplosion();
        adjustFuncOnDestroy();
        _mbInteractiveObject = gameObject.transform.root.gameObject.GetComponent<MBInteractiveObject>();
        _cameraMovement = CameraMovement.getInstance();
        _gridReservationManager = GridReservationManager.getInstance();
        _levelGridControl = LevelGridControl.getInstance();
        _bulletMaker = BulletMaker.getInstance();        
        
        initExplosiverange();
        GFTools.ResizeColliderOfGameObject(gameObject ,1f,1f);
    }

    /// <summary>
    /// Instantiates (2r+1)^2 inactive preview tiles centred on this object, where r is the range
    /// for its explosion type. Example with r=1: nine tiles at x,z offsets -1..1 in rows, with x
    /// running fastest.
    /// </summary>
    private void initExplosiverange() {
        int lRangeOfExplosion = getExplosionRange();
        // Pow returns a float, so the count is rounded back to an int; r=2 gives 5^2 = 25.
        _rangeObjects = new GameObject[Mathf.RoundToInt(Mathf.Pow(lRangeOfExplosion * 2 + 1, 2))];
        GameObject lTileForPreview = (GameObject)Resources.Load("Tiles/BadTile");

        int lLevel = _mbInteractiveObject.getLevel();
        // X and Z start at the negative range and are offset from the object's position. Y is
        // absolute because lDefaultPos.y is zeroed: 5 units per level plus 0.2.
        Vector3 lPosition = new Vector3(-lRangeOfExplosion, lLevel * 5 + 0.2f,-lRangeOfExplosion);
        int lTransformStatus = 0;
        Vector3 lDefaultPos = transform.position; Quaternion lDefaultRot = lTileForPreview.transform.rotation;
        lDefaultPos.y = 0;
        int lMaxInLine = lRangeOfExplosion * 2 + 1;
        for(int i =0; i < _rangeObjects.Length; i++) {
            _rangeObjects[i] = (GameObject)GameObjectFactory.InstantiateWithDebug(lTileForPreview, lPosition + lDefaultPos, lDefaultRot);
            _rangeObjects[i].SetActive(false);
            _rangeObjects[i].transform.parent = transform;
            lPosition.x++;
            // After every lMaxInLine tiles, the next row starts: x resets to -r and z advances one
            // cell.
            if ((++lTransformStatus) % lMaxInLine == 0) {
                lPosition.x = -lRangeOfExplosion;
                lPosition.z++;

            }
        }
    }

    /// <summary>
    /// Tolerates a missing array and destroyed entries, so it can run before initExplosiverange or
    /// after children are gone.
    /// </summary>
    private void turnOnExplosiveRangePreview(bool pTurnOn) {
        if (_rangeObjects == null) return;
        for(int i =0; i < _rangeObjects.Length; i++) {
            if(_rangeObjects[i] != null)
            _rangeObjects[i].SetActive(pTurnOn);
        }
    }
    private void initTypeOfExplosion() {
        if (_staticTypesOfFuncPerformOnExplosion == null) initFuncPerformOnExplosion();
        _myTypeOfExplosion = _staticTypesOfFuncPerformOnExplosion[_mbInteractiveObject.interactiveObject.getId()];        
    }
    private static void initFuncPerformOnExplosion() {
        _staticTypesOfFuncPerformOnExplosion = new Dictionary<int, TypeOfExplosion>();        
        _staticTypesOfFuncPerformOnExplosion.Add(313, TypeOfExplosion.TILE_3x3);
        _staticTypesOfFuncPerformOnExplosion.Add(270, TypeOfExplosion.TILE_3x3);
        _staticTypesOfFuncPerformOnExplosion.Add(156, TypeOfExplosion.TILE_3x3);
        _staticTypesOfFuncPerformOnExplosion.Add(1060, TypeOfExplosion.TILE_3x3);
        _staticTypesOfFuncPerformOnExplosion.Add(1063, TypeOfExplosion.ACID);
        _staticTypesOfFuncPerformOnExplosion.Add(1062, TypeOfExplosion.ELECTRIC_WAVE);
        _staticTypesOfFuncPerformOnExplosion.Add(1061, TypeOfExplosion.STUN_WAVE);        
    }
    /// <summary>
    /// Picks the range for preview tiles by explosion type. ACID uses only the x extent of its
    /// rectangular area, so the preview is square even when the acid area is not.
    /// </summary>
    private int getExplosionRange() {
        int lId = _mbInteractiveObject.interactiveObject.getId();
        TypeOfExplosion lFunc = _staticTypesOfFuncPerformOnExplosion[lId];
        switch (lFunc) {
            case TypeOfExplosion.TILE_3x3: return GamePlay.ExplosiveSettings.getRangeOfExplosion( lId);
            case TypeOfExplosion.ACID: return GamePlay.ExplosiveSettings.getSettings( lId).leak_of_acid_area.x;
            case TypeOfExplosion.ELECTRIC_WAVE: return GamePlay.ExplosiveSettings.getSettings( lId).range_of_explosion_wave;
            case TypeOfExplosion.STUN_WAVE: return GamePlay.ExplosiveSettings.getSettings(lId).range_of_stun;
        }
        // Reached only for a type with no case; the four current values all return above.
        return 1;
    }
    private void adjustFuncOnDestroy() {
        switch (_myTypeOfExplosion) {
            case TypeOfExplosion.TILE_3x3: _funcOnDestroy = findObjectAroundMeAndDestoryIt; break;
            case TypeOfExplosion.ELECTRIC_WAVE: _funcOnDestroy = createELectricWave; break;
            case TypeOfExplosion.STUN_WAVE: _funcOnDestroy = createStunOnObjecsAround; break;
            case TypeOfExplosion.ACID: _funcOnDestroy = leakAcid; break;
        }
    }  

    /// <summary>
    /// Damages and stuns every distinct object found in the wave range. The EMP particle burst gets
    /// faster with range: r=3 gives 8+3*2 = 14.
    /// </summary>
    private void createELectricWave() {
        GameElement.DecreaseHealthObject lDecreaseHealthObject = new GameElement.DecreaseHealthObject();
        int lId = _mbInteractiveObject.interactiveObject.getId();
        lDecreaseHealthObject.onShieldPower = GamePlay.ExplosiveSettings.getSettings(lId).shield_power;
        lDecreaseHealthObject.normalPower = GamePlay.ExplosiveSettings.getSettings(lId).explosion_power;
        lDecreaseHealthObject.skillType = DecreaseHealthType.SPECIAL_CASE;        
        int lRange = GamePlay.ExplosiveSettings.getRangeOfWaveOfExplosion(lId);
        GameObject[] lObjectsAround =  getGameObjectsAroundInRange(lRange);
        GameObject lEmp = GameObjectFactory.getGameObject(PrefabEnum.EMP, true, transform.position, null, 2f, null);
        lEmp.particleSystem.startSpeed = 8f + lRange * 2;
        lEmp.particleSystem.Emit(300);
        for (int i = 0; i < lObjectsAround.Length; i++) {
            // An object named "Player" also takes friendly-fire damage through damagePlayer, on
            // top of the decreaseHealth and stun messages below.
            if (lObjectsAround[i].gameObject.name == "Player") { 
                damagePlayer(lDecreaseHealthObject.normalPower);
            }
            // DontRequireReceiver lets objects without these handlers, such as scenery, be skipped
            // silently.
            lObjectsAround[i].SendMessage("decreaseHealth", lDecreaseHealthObject, SendMessageOptions.DontRequireReceiver);
            lObjectsAround[i].SendMessage("stun", GamePlay.ExplosiveSettings.getStunTime(lId), SendMessageOptions.DontRequireReceiver);
        }
    }
    
    /// <summary>
    /// Scans the (2r+1)^2 cells around the rounded position on this object's ground level and
    /// spawns an effect object in every cell. It returns each non-null object found once, excluding
    /// this object. Example: r=2 covers 25 cells, and an object that fills several cells appears
    /// once.
    /// </summary>
    private GameObject[] getGameObjectsAroundInRange(int pRangeOfExplosion, PrefabEnum pEnum = PrefabEnum.ENERGY_DESTROY) {
        
        int lX = MathTools.getRoundedInt(transform.position.x), lZ = MathTools.getRoundedInt(transform.position.z);
        int lLevel = _mbInteractiveObject.interactiveObject.getLevel();
        int lRange = pRangeOfExplosion;
        GroundLevel lGroundLevel = _levelGridControl.getGroundLevel(lLevel);
        List<GameObject> lTransforms = new List<GameObject>();
        GameObject lGameObj = null;
        Int2 lPos = new Int2();
        for (int i = -lRange; i <= lRange; i++) {
            lPos.x = i + lX;
            for (int j = -lRange; j <= lRange; j++) {
                lPos.y = j + lZ;
                createFxObject(pEnum, lPos);
                lGameObj = lGroundLevel.getGameObject(i + lX, j + lZ);
                if (lGameObj != null && lGameObj != gameObject) 
                    if(!lTransforms.Contains(lGameObj)) lTransforms.Add(lGameObj);
                
            }
        }
        return lTransforms.ToArray();
    }
    /// <summary>
    /// ENERGY_STUN_DESTROY effects get an ExplosiveStunControl set up with the cell, level and this
    /// explosive's settings. Any other prefab is spawned with a 0.4 s lifetime.
    /// </summary>
    private void createFxObject(PrefabEnum pEnum, Int2 pPos) {
        if (pEnum != PrefabEnum.ENERGY_STUN_DESTROY) GameObjectFactory.getGameObject(pEnum, true, new Vector3(pPos.x, transform.position.y, pPos.y), Quaternion.identity, 0.4f, null);
        else {
            ExplosiveStunControl lStunControl = GameObjectFactory.getGameObject(pEnum, true, new Vector3(pPos.x, transform.position.y, pPos.y)).GetComponent<ExplosiveStunControl>();
            lStunControl.init(pPos, _mbInteractiveObject.getLevel(), GamePlay.ExplosiveSettings.getSettings(_mbInteractiveObject.interactiveObject.getId()));
        }
    }
    /// <summary>
    /// The returned objects are not used; the stun comes from the ExplosiveStunControl that
    /// createFxObject sets up in each cell.
    /// </summary>
    private void createStunOnObjecsAround() {
        int lId = _mbInteractiveObject.interactiveObject.getId();
        getGameObjectsAroundInRange(GamePlay.ExplosiveSettings.getRangeOfStun(lId), PrefabEnum.ENERGY_STUN_DESTROY);
    }    
    /// <summary>
    /// Spawns one acid object per cell in a rectangle of (2x+1) by (2y+1) cells around the
    /// explosive. Range (1,2) gives 3 by 5 = 15 cells. Cells whose grid value is 27, and cells
    /// where an InteractiveLift trigger area lies, are skipped.
    /// </summary>
    private void leakAcid() {
        int lidOfMyObject = _mbInteractiveObject.interactiveObject.getId();
        Int2 lRange = GamePlay.ExplosiveSettings.getAcidRange(lidOfMyObject),lAcidPos = new Int2();
        
        GameObject lObj = null;
        Int2 lPos = new Int2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
        int lLevel = _mbInteractiveObject.interactiveObject.getLevel();
        GroundLevel lGroundLevel = _levelGridControl.getGroundLevel(lLevel);
        for (int i = -lRange.x; i <= lRange.x; i++) {
            for (int j = -lRange.y; j <= lRange.y; j++) {
                lAcidPos = new Int2(lPos.x + i, lPos.y + j);
                if (lGroundLevel.getLevelGridValueAtPosition(lAcidPos.x, lAcidPos.y) == 27) continue;
                if (lGroundLevel.isInteractiveObjectOnTriggeringArea<InteractiveLift>(lAcidPos)) continue;
                
                lObj = GameObjectFactory.getGameObject(PrefabEnum.ACID, true);
                float lAcidDuration = GamePlay.ExplosiveSettings.getSettings(lidOfMyObject).lifetime;
                lObj.GetComponent<AcidControl>().init(lAcidPos, lLevel, GamePlay.ExplosiveSettings.getSettings(lidOfMyObject));
                GameObject lLiquid = lObj.transform.Find("acidBallBase/acidMainBall/acidground").gameObject;
                // Setting min and max energy both to the lifetime makes each acid-ground particle
                // live exactly as long as the acid.
                lLiquid.particleEmitter.maxEnergy = lAcidDuration;
                lLiquid.particleEmitter.minEnergy = lAcidDuration;
            }
        }
    }

    private void showRange(bool pShow) {
        turnOnExplosiveRangePreview(pShow);
    }
    /// <summary>
    /// Runs only while the pause timer exists. It waits until no menu is open, then replays the
    /// deferred kill and destroys the timer, which stops further calls even though the flag stays
    /// set.
    /// </summary>
    private void fUpdate() {
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) return;//pause  
        OnMouseUpOutsideOffScreen();
               
        
        if (_onReturnFromPauseKillMeAgain) {
            kill(_onReturnFromPauseKillDelay);
            FTimer.destroyTimer(ref _updateTimer);
        }

    }
    public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue) {
        _hitByReflectedFire = hitByMirrorFireMessageStructValue.isHit;
    }
  

    //---------------------------------------------------
    //DestoryMethod and functinality for barrels and boxes
    //---------------------------------------------------
    public void decreaseHealth(GameElement.DecreaseHealthObject decreaseHealthObject) {        
        // Health counts up toward maxHealth here; reaching it triggers the explosion. Zero power
        // is ignored.
        if (decreaseHealthObject.normalPower == 0) return;
        // Caps the increase so health lands exactly on maxHealth. This also changes the caller's
        // object: max 100, health 80, power 30 makes normalPower 20 and health 100, which kills
        // the explosive.
        if(_health + decreaseHealthObject.normalPower > maxHealth) {
            decreaseHealthObject.normalPower -= (_health + decreaseHealthObject.normalPower) - maxHealth;
        }
        _health += decreaseHealthObject.normalPower;

        int lIntHealth = (int) _health;
        // Negative totals are clamped to 0 for stored health, but the progress bar gets the
        // unclamped int.
        if (lIntHealth <= 0) { _health = 0; } 
        if (_textControl != null) { 
            _textControl.changeHpProgress(lIntHealth, (int)maxHealth, decreaseHealthObject.skillType == DecreaseHealthType.DRAIN); 
        }
        if (_health >= maxHealth) kill(decreaseHealthObject.delayIfKillAppears);
    }


    /// <summary>
    /// Spawns small fire on every in-level cell of the square range and damages each distinct
    /// object in it. Cells whose grid value appears in PropertiesController.MIRRORS are left
    /// undamaged. Enemies and moveable objects get a decreaseHealth message, and the player takes
    /// friendly-fire damage.
    /// </summary>
    private void findObjectAroundMeAndDestoryIt() {
        int lX = MathTools.getRoundedInt(transform.position.x), lZ = MathTools.getRoundedInt(transform.position.z);
        GroundLevel lGroundLevel = _levelGridControl.getGroundLevel(_mbInteractiveObject.getLevel());
        int lIdOfInteractiveObject = _mbInteractiveObject.interactiveObject.getId();
        int lRange = GamePlay.ExplosiveSettings.getRangeOfExplosion( lIdOfInteractiveObject);
        List<GameObject> lTransforms = new List<GameObject>();
        bool lSoundExplo = false;
        for (int i = -lRange; i <= lRange; i++) {
            for (int j = -lRange; j <= lRange; j++) {
                if(_levelGridControl.isTileInsideLevel(lX + i, lZ + j)) {
                    GameObjectFactory.getGameObject(PrefabEnum.FIRE_SMALL, true, new Vector3(lX + i, transform.position.y, lZ + j), Quaternion.identity, 0.9f, null);
                    // Records that at least one cell was inside the level, which decides the
                    // camera shake after the loop.
                    if (!lSoundExplo) { lSoundExplo = true; }
                    if (System.Array.IndexOf(PropertiesController.MIRRORS, lGroundLevel.getLevelGridValueAtPosition(lX + i, lZ + j)) == -1) {
                        GameObject lGameObj = lGroundLevel.getGameObject(lX + i, lZ + j);
                        if (lGameObj == null) continue;
                        if (lGameObj == gameObject) continue; // not around me!
                        if (lGameObj.layer == 27) continue; //don't affect player shield
                        if (lTransforms.Contains(lGameObj)) continue; //allready taken
                        lTransforms.Add(lGameObj);
                        if (lGameObj.tag == "Enemy" || lGameObj.tag == "MoveableObject" || lGameObj.tag == "MoveableObjectOnFire") {
                            GameElement.DecreaseHealthObject lDecreaseHealthObject = new GameElement.DecreaseHealthObject();
                            lDecreaseHealthObject.delayIfKillAppears = GamePlay.GameElements.EXPLOTION_DELAY_ON_EXPLOSIVE_BOX;
                            lDecreaseHealthObject.normalPower = GamePlay.ExplosiveSettings.getSettings(lIdOfInteractiveObject).explosion_power;
                            lDecreaseHealthObject.onShieldPower = GamePlay.ExplosiveSettings.getSettings(lIdOfInteractiveObject).shield_power;
                            lDecreaseHealthObject.skillType = decreaseHealthtype;
                            // Only id 1060 adds stun and a knockback pushing the target directly
                            // away from the explosive's centre.
                            if (lIdOfInteractiveObject == 1060) { 
                                lDecreaseHealthObject.stunTime = GamePlay.ExplosiveSettings.getStunTime(lIdOfInteractiveObject);
                                lDecreaseHealthObject.knockback = true;
                                lDecreaseHealthObject.knockbackVec3 = (lGameObj.transform.position - transform.position).normalized;
                                lDecreaseHealthObject.knockbackDistance = GamePlay.ExplosiveSettings.getSettings(lIdOfInteractiveObject).knockbackDistance;
                            }
                            lGameObj.SendMessage("decreaseHealth", lDecreaseHealthObject, SendMessageOptions.DontRequireReceiver);
                        } else if (lGameObj.tag == "Player") { 
                            damageUpPlayer(lIdOfInteractiveObject);
                        }
                    }
                }
            }
        }
        if (lSoundExplo) { CameraShaking.getInstance().shake(); }
        // When this runs from destoryObject, _iAmToBeDestoryed is already set, so kill returns
        // early unless its pause branch applies first.
        killImmedietly(GamePlay.GameElements.EXPLOTION_DELAY_ON_EXPLOSIVE_BOX);
    }

    /// <summary>
    /// God mode skips damage. Damage is scaled by FRIENDLY_FIRE, and a true result from TakeDamage
    /// increments the explosion-death statistic.
    /// </summary>
    private void damagePlayer(float pDamage) {
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE) return;
        if (GameGlobalVariables.LevelStats.TakeDamage(pDamage * GamePlay.Player.FRIENDLY_FIRE, false, false, false)) {
            JSCallControl.statistics.death_explosion++;
            
        }
    }
    /// <summary>
    /// Like damagePlayer, but it reads explosion_power for the given id and also counts deaths
    /// while the player is thrusting. The hit sound plays even when no damage is dealt, except in
    /// god mode.
    /// </summary>
    private void damageUpPlayer(int pId) {
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE) return;
        if(GameGlobalVariables.LevelStats.TakeDamage(GamePlay.ExplosiveSettings.getSettings(pId).explosion_power * GamePlay.Player.FRIENDLY_FIRE, false, false, false)) {
            JSCallControl.statistics.death_explosion++;

            if (_bulletMaker.getDodgeController().playerIsThrusting) {
                JSCallControl.statistics.death_thrust_explosive++;
            }
        }
        SoundControl.getInstance().playSound("soundHitBang", false);
    }
    public void killImmedietly(float delay = 0) {
        kill(delay);
    }
    /// <summary>
    /// Defers the kill while a menu is open, the game is over and more than 0.3 s have passed since
    /// wonTime. Otherwise it destroys the object once, after a random delay between half the given
    /// delay and the full delay; a delay of 0 gives 0.
    /// </summary>
    public void kill(float delay = 0) {
        if(GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")
            && GameGlobalVariables.GAME_OVER && (Time.time - Main.getInstance().wonTime) > 0.3f
            ) {//pause
            if (_updateTimer == null) _updateTimer = FTimer.createUpdateTimer(fUpdate); 
            _onReturnFromPauseKillMeAgain = true;
            _onReturnFromPauseKillDelay = delay;            
            return;
        }

        if (_iAmToBeDestoryed) return;
        OnDestroyedByProjectile();
        JSCallControl.statistics.environmentStatistics.exploding_box++;

        // An immediate kill of the object the BulletMaker is targeting ends freezing mode and
        // stops firing.
        if (delay == 0 && _bulletMaker.compareTarget(transform)) {
            _gridControl.closeFreezingMode(true);
            _bulletMaker.switchFire(false, false, false, true, true);//stopfire
        }
        _iAmToBeDestoryed = true;
        // Started by method name so the float argument goes to the coroutine.
        StartCoroutine("destoryObject", Random.Range(delay/2, delay));
    }
    private IEnumerator destoryObject(float delay) {
        yield return new WaitForSeconds(delay);
        _cameraMovement.turnShakeForSeconds(GamePlay.GameElements.CAMERA_SHAKE_ON_EXPLOSIVE_BOX_KILL);
        // The area effect is skipped once the game is over, but the sound, unregistering and
        // destroy still happen.
        if (_funcOnDestroy != null) { if (!GameGlobalVariables.GAME_OVER) _funcOnDestroy(); }
        
       
        // Y comes from level and explosion constants rather than the object's own height, plus the
        // fixed offset on the next line.
        Vector3 lExploPos = new Vector3(_myTransform.position.x, LevelGridControl.CURRENT_LEVEL_ADD_Y + GameGlobalVariables.ADD_Y_FOR_EXPLOSIONS, _myTransform.position.z);
        lExploPos += DESTROY_EXPLO_AND_SMOKE_Y_OFFSET;
        GameObject lExploSoundGO = GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_EXPLOSIVE, true, lExploPos, 
                                                      _myTransform.rotation, DESTROY_DYNAMIC_SOUND_DURATION);
        overrideAudioParamsForExplosions(lExploSoundGO);
        _mbInteractiveObject.interactiveObject.unRegister();
        
        Destroy(gameObject);
    }
    /// <summary>
    /// Releases any pause timer so fUpdate is not called on a destroyed object.
    /// </summary>
    private void OnDestroy() {
        FTimer.destroyTimer(ref _updateTimer);
    }

    /// <summary>
    /// Public and static so other explosion sources can apply the same 150-unit hearing distance;
    /// objects without an AudioSource are left unchanged.
    /// </summary>
    public static void overrideAudioParamsForExplosions(GameObject pGO) {
        if(pGO.audio != null) {
            pGO.audio.maxDistance = 150;
        }
    }
}
