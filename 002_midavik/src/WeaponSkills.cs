/*
 * Implements player weapon skills. BaseWeaponSkill holds the state and helpers every skill shares,
 * and CrystalWeaponSkill fires crystal projectiles. A crystal shot goes through shoot, which faces
 * the target and starts the animation and cooldown, then waits 0.1 seconds on a timer before the
 * spawn code builds one of six variants chosen by GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE.
 * Cooldown progress is pushed to WeaponButtonController every frame by an update timer, and a
 * shared Pointer<bool> briefly blocks shooting after each launch. Pause events from
 * ContextPausingManager are relayed through the skill's own dispatchers to its shot timers, and a
 * game-over pause also sends them a destroy event.
 */
using System;

using FAssert;

using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// base skill contains common things for every weapon skill
/// </summary>
public class BaseWeaponSkill : CAudible
{
    /// <summary>
    /// Serves as the running flag. isCooldown is true while this is non-null, and onUpdateCooldown
    /// passes it by ref to FTimer.destroyTimer when the cooldown ends.
    /// </summary>
    protected FTimer _cooldownTimer;
    /// <summary>
    /// Seconds left in the running cooldown, counted down from _cooldown by onUpdateCooldown.
    /// </summary>
    protected float _currentCooldown;
    protected float _cooldown = 0.3f;
    protected bool _isPause;
    protected WeaponModes _skillIndex;
    /// <summary>
    /// Flag shared with the owner through Pointer&lt;bool&gt;. blockShooting sets it true, and a
    /// timer clears it after _blockShootingTime seconds.
    /// </summary>
    protected Pointer<bool> _blockShootingPtr;
    protected float _blockShootingTime = 0.1f;

    protected PlayerAnimationControl _playerControl;
    protected Transform _playerTransform;
    protected GridControl _gridControl;

    protected Transform lTarget;
    protected Transform _hand;
    protected BulletMaker _bulletMaker;

    /// <summary>
    /// Origin returned by the last successful defaultCanShootCondition. The crystal spawn code aims
    /// at it when the target's x is below 1.
    /// </summary>
    protected Vector3 _lastCollisionPoint;

    protected bool _isDirectionBasedShooting;
    protected Vector3 _dir;

    protected IPausableObjectsContainer _pausablesContainer;

    protected PlayerAnimationControl _playerAnimationControl;
    /// <summary>
    /// Relays pause state to timers registered through initPauseListener. _eventDestroyDispatcher
    /// plays the same role for the game-over destroy event.
    /// </summary>
    protected EventDispatcher _eventPauseDispatcher;
    protected EventDispatcher _eventDestroyDispatcher;

    /// <summary>
    /// Time.frameCount of the last shot that passed the target checks; getLastUseFrame returns it.
    /// </summary>
    protected int _lastUseFrame;

    protected FTimer _timer;

    /// <summary>
    /// Caches the grid, player, bullet maker and animation singletons. Takes the inherited
    /// _soundControl from BulletMaker and subscribes onPause to ContextPausingManager's
    /// pause_event. Main.GetPlayer must already return the player when any skill is built, because
    /// its transform is read here.
    /// </summary>
    public BaseWeaponSkill(WeaponModes pSkillIndex, Pointer<bool> pBlockShootingPtr) : base()
    {
        _gridControl = GridControl.getInstance();
        _playerTransform = Main.GetPlayer().transform;
        _blockShootingPtr = pBlockShootingPtr;
        _isPause = false;
        _skillIndex = pSkillIndex;
        _soundControl = BulletMaker.getInstance().getSoundControl();
        _playerControl = PlayerAnimationControl.getInstance();

        ContextPausingManager.getInstance().addEventListener("pause_event", onPause);

        _bulletMaker = BulletMaker.getInstance();

        _pausablesContainer = new PausableProjectilesContainer();

        _playerAnimationControl = PlayerAnimationControl.getInstance();

        _eventPauseDispatcher = new EventDispatcher();
        _eventDestroyDispatcher = new EventDispatcher();
    }

    protected void updateLastUse()
    {
        _lastUseFrame = Time.frameCount;
    }

    public int getLastUseFrame()
    {
        return _lastUseFrame;
    }

    /// <summary>
    /// True only when the target has an MBInteractiveObject whose interactiveObject is an
    /// InteractiveShieldNode. Objects without that component are allowed.
    /// </summary>
    public virtual bool objectIsForbiddenToBeTargetForThisSkill(Transform pTarget)
    {
        MBInteractiveObject mbInteractiveControl = pTarget.gameObject.GetComponent<MBInteractiveObject>();
        if (mbInteractiveControl == null)
            return false;

        IInteractiveObject interactiveObject = mbInteractiveControl.interactiveObject;
        if (interactiveObject is InteractiveShieldNode)
        {
            return true;
        }
        return false;
    }

    public virtual bool canShoot(Transform pTarget)
    {
        return defaultCanShootCondition(pTarget);
    }

    /// <summary>
    /// Leaves the path test to BulletMaker. Only on success does it store the returned origin in
    /// _lastCollisionPoint, so a failed test keeps the earlier point.
    /// </summary>
    protected bool defaultCanShootCondition(Transform pTarget)
    {
        Vector3 origin;
        Vector3 destination;

        bool result = _bulletMaker.isPathBetweenObjectsClearToExactOutTileArea(pTarget, out origin, out destination, false, true);
        if (result)
        {
            _lastCollisionPoint = origin;
        }

        return result;
    }

    /// <summary>
    /// Collects every hit along the segment from the player to the target, ignoring layers 8, 18
    /// and 24. It fails if any hit lies on a layer other than the target's own. With no hits, or
    /// only hits on the target's layer, it returns true.
    /// </summary>
    public bool playerHitsTargetDirectly(Transform pTarget)
    {
        Vector3 playerPosition = _playerTransform.position;
        Vector3 targetPosition = pTarget.position;
        Vector3 vecBetweenPlayerAndTarget = targetPosition - playerPosition;


        Ray ray = new Ray(playerPosition, vecBetweenPlayerAndTarget);
        Debug.DrawRay(playerPosition, vecBetweenPlayerAndTarget, Color.red);
        // This is a layer index, not a bit mask, and the loop below compares it with each hit's
        // layer index.
        int layerMask = pTarget.gameObject.layer;

        int finalLayerMask = ~((1 << 8) | (1 << 18) | (1 << 24));

        RaycastHit[] results = Physics.RaycastAll(ray, Vector3.Distance(playerPosition, targetPosition), finalLayerMask);
        for (int i = 0; i < results.Length; i++)
        {
            if (results[i].transform.gameObject.layer != layerMask)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Picks a world point under a screen position by casting up to 100 units against the two masks
    /// below. A hit on an interactive-buildings layer yields the collider's bounds center, so
    /// aiming anywhere on a building targets its middle. Any other hit yields the exact hit point.
    /// On a miss pIsHit becomes false and Vector3.zero comes back, so callers must test the flag
    /// rather than the vector.
    /// </summary>
    public Vector3 determineDir(Vector3 pInput, ref bool pIsHit)
    {
        RaycastHit hit;
        Ray ray = CameraSelection.getMainCamera().ScreenPointToRay(pInput);
        const int LAYER_GROUND_FORCE_FIELD = 512;
        const int LAYER_INTERRACTIVE_BUILDINGS = 100679680;
        const int FINAL_MASK = LAYER_GROUND_FORCE_FIELD | LAYER_INTERRACTIVE_BUILDINGS;
        if (Physics.Raycast(ray, out hit, 100, FINAL_MASK))
        {
            pIsHit = true;
            // Turns the hit's layer index into a bit (layer 5 becomes 32, for example) and tests
            // it against the buildings mask.
            if (((1 << hit.collider.gameObject.layer) & LAYER_INTERRACTIVE_BUILDINGS) != 0)
                return hit.collider.bounds.center;             
            else
                return hit.point;
        }
        pIsHit = false;
        return Vector3.zero;
    }

    public void onReinitPlayer(Transform phand)
    {
        _hand = phand;
    }

    /// <summary>
    /// Copies the target's x and z onto the player's own position, so LookAt turns the player only
    /// around the vertical axis. lTarget must be set first.
    /// </summary>
    protected void lookAtTarget()
    {
        Vector3 targetXZ = _playerTransform.position;
        targetXZ.x = lTarget.position.x;
        targetXZ.z = lTarget.position.z;
        _playerTransform.LookAt(targetXZ);
    }

    /// <summary>
    /// Builds a point ten units along _dir at the player's height, keeping the turn horizontal, and
    /// passes the same offset to the animation control.
    /// </summary>
    protected void lookInDir()
    {
        Vector3 dirXZ = _playerTransform.position + _dir * 10;
        dirXZ.y = _playerTransform.position.y;
        _playerTransform.LookAt(dirXZ);
        _playerAnimationControl.setLookAtVector3(_dir * 10);
    }

    /// <summary>
    /// Copies the global pause flag into _isPause, which freezes onUpdateCooldown, and rebroadcasts
    /// it as e_ext_pause on _eventPauseDispatcher. A pause caused by game over also fires
    /// e_ext_destroy. Unpausing never fires it.
    /// </summary>
    protected virtual void onPause(CustomEvent e)
    {
        PauseEvent eventPause = (PauseEvent)e;
        _isPause = eventPause.isPaused;

        CustomEvent temp = new CustomEvent("e_ext_pause");
        temp.addData(_isPause);
        _eventPauseDispatcher.dispatchEvent(temp);

        if (_isPause && eventPause.isPauseOnGameOver)
        {
            _eventDestroyDispatcher.dispatchEvent("e_ext_destroy");
        }
    }

    /// <summary>
    /// Subclasses override the overloads they use; the base versions throw.
    /// </summary>
    public virtual void shoot(Transform pTarget)
    {
        throw new NotImplementedException("func -> shoot is not implemented");
    }

    public virtual void shoot(Vector3 pTarget)
    {
        throw new NotImplementedException("func -> shoot is not implemented");
    }

    public void setCooldown(float pCooldown)
    {
        _cooldown = pCooldown;
    }

    public bool isCooldown()
    {
        return _cooldownTimer != null;
    }

    /// <summary>
    /// Precondition: no cooldown is running, which the assertion checks. A cooldown of zero or less
    /// returns before the button is touched or a timer is created, so onUpdateCooldown never
    /// divides by zero.
    /// </summary>
    public void runCooldown()
    {
        Assert.isNull(_cooldownTimer);
        _currentCooldown = _cooldown;
        if (_currentCooldown <= 0)
            return;

        WeaponButtonController.SetupCooldwon(_skillIndex, _currentCooldown);
        WeaponButtonController.SetCooldownEnabled(_skillIndex, true);

        _cooldownTimer = FTimer.createUpdateTimer(onUpdateCooldown);
    }

    /// <summary>
    /// Runs every frame while the timer exists. Paused frames return early, so the cooldown does
    /// not elapse during a pause.
    /// </summary>
    private void onUpdateCooldown()
    {
        if (_isPause)
            return;

        _currentCooldown -= Time.smoothDeltaTime;
        // Fraction elapsed. With _cooldown 0.3 and 0.15 seconds left, value is 1 - 0.5 = 0.5.
        // Values below 0 are raised to 0. Once the value reaches 1, the button's cooldown display
        // is switched off and the timer is destroyed, which ends isCooldown.
        float value = 1f - _currentCooldown / _cooldown;
        if (value < 0f)
            value = 0f;
        if (value < 1f)
            WeaponButtonController.UpdateCooldown(_skillIndex, value);
        else
        {
            WeaponButtonController.SetCooldownEnabled(_skillIndex, false);
            FTimer.destroyTimer(ref _cooldownTimer);
        }
    }

    /// <summary>
    /// Stops running, raises the shared block flag and schedules onReleaseShootingBlock after
    /// _blockShootingTime seconds. Each call starts its own one-shot timer.
    /// </summary>
    protected void blockShooting()
    {
        PlayerAnimationControl.getInstance().isRunning = false;
        _blockShootingPtr.Value = true;
        FTimer timer = FTimer.createTimer(_blockShootingTime, null, false);
        timer.addEventListener("e_timer_complete", onReleaseShootingBlock);
    }

    private void onReleaseShootingBlock(CustomEvent e)
    {
        _blockShootingPtr.Value = false;
    }

    public void clean()
    {
        _pausablesContainer = null;
    }
}

/// <summary>
/// CrystalWeaponSkill
///  contains the logic for firing a crystal
/// </summary>
public class CrystalWeaponSkill : BaseWeaponSkill
{
    private Vector3 _cachedForward;
    private ProjectileBehaviourConfig _config;
    /// <summary>
    /// Uses a near-zero shot block and the crystal cooldown from DevicesLevelValues, and builds the
    /// projectile config once.
    /// </summary>
    public CrystalWeaponSkill(Pointer<bool> pShootingBlockPtr) : base(WeaponModes.CRYSTAL, pShootingBlockPtr)
    {
        _blockShootingTime = 0.001f;
        _cooldown = DevicesLevelValues.CRYSTAL_COOLDOWN;
        initProjectileConfig();
    }

    /// <summary>
    /// Power values are left out here; setEffectAccordingToType fills them in before each launch.
    /// </summary>
    private void initProjectileConfig()
    {
        _config = new ProjectileBehaviourConfig();

        _config.layer = 100777985;
        _config.maxRange = 50;
        _config.owner = _playerTransform.gameObject;
        _config.prefabEnum = WeaponEffectFactory.getPrefabEnum(_skillIndex, GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE);
        _config.impactType = ProjectileImpactBehaviourType.CRYSTAL;
    } 

    /// <summary>
    /// Crystal shots skip the path check, so every target passes here. shoot still rejects null or
    /// killed targets.
    /// </summary>
    public override bool canShoot(Transform pTarget)
    {
        return true;
    }

    /// <summary>
    /// Checks the target, then records the use and the statistic, starts the animation and
    /// cooldown, and turns toward the target. The spawn is deferred 0.1 seconds to onShoot. The
    /// timer is hooked to this skill's dispatchers, so it receives the skill's pause and game-over
    /// destroy events.
    /// </summary>
    public override void shoot(Transform pTarget)
    {
        if (pTarget == null)
            return;

        GameElement targetGE = pTarget.GetComponent<GameElement>();
        if (targetGE == null || targetGE.killed)
            return;
        updateLastUse();
        JSCallControl.statistics.devicesStatistic[1].times++;

        PlayerAnimationControl.getInstance().isRunning = false;
        _playerControl.playShootProjectileAnimation(PlayerAnimationControl.SHOOT_ANIMATION_DURATION, AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL, 2.5f);
        runCooldown();
        lTarget = pTarget;
        lookAtTarget();

        // Forward at the moment of the shot. The projectile is later aimed with it even if the
        // player turns during the 0.1 second wait.
        _cachedForward = _playerTransform.forward;

        FTimer timer = FTimer.createTimer(0.1f, null, false);
        timer.addEventListener("e_timer_complete", onShoot);

        timer.initPauseListener(_eventPauseDispatcher);
        timer.initDestroyListener(_eventDestroyDispatcher);
    }

    /// <summary>
    /// Does nothing if the target was cleared. Otherwise it turns the player again, since the
    /// target may have moved during the delay.
    /// </summary>
    private void onShoot(CustomEvent e)
    {
        if (lTarget == null)
            return;
        lookAtTarget();
        setEffectAccordingToType();
    }

    private void setEffectAccordingToType()
    {
        string sound;
        switch (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE)
        {
            case 0:
                sound = "plShootCrystalOrig";
                break;
            default:
                sound = "plShootCrystalAlt";
                break;

        }
        playSound(sound);
        // Spawn point: one unit in front of the player and 0.6 up.
        Vector3 position = _playerTransform.position + _playerTransform.forward + Vector3.up * 0.6f;
        PrefabEnum pEnum = WeaponEffectFactory.getPrefabEnum(_skillIndex, GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE);
        GameObject projectile = null;
        if (lTarget == null)
            return;
        GameObject target = lTarget.gameObject;
        // Variants 0 and 1 use the same prefab and differ in which flame child is active. Variant
        // 1 also adds a BULLET_CRYSTAL_01 effect turned horizontally toward the target.
        if (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE == 0)
        {
            projectile = GameObjectFactory.getGameObject(pEnum, true, position, default(Quaternion?));
            projectile.transform.Find("Flame02").gameObject.SetActive(false);
            projectile.transform.Find("Flame").gameObject.SetActive(true);

        }
        else if (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE == 1)
        {
            projectile = GameObjectFactory.getGameObject(pEnum, true, position, default(Quaternion?));
            projectile.transform.Find("Flame02").gameObject.SetActive(true);
            projectile.transform.Find("Flame").gameObject.SetActive(false);

            GameObject effect = (GameObjectFactory.getGameObject(PrefabEnum.BULLET_CRYSTAL_01, true, position, Quaternion.identity, 1.05f));
            Vector3 effectDir = lTarget.position;
            effectDir.y = effect.transform.position.y;
            effect.transform.LookAt(effectDir);

        }
        else if (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE == 2)
        {
            // Variant 2 pushes the projectile toward the target with a force of 250 right away and
            // adds a BULLET_CRYSTAL_02 smash effect whose animation is played.
            Vector3 pos = position;
            projectile = GameObjectFactory.getGameObject(pEnum, true, pos, Quaternion.identity);
            projectile.transform.LookAt(lTarget.position);
            projectile.rigidbody.AddForce((lTarget.position - position).normalized * 250f);
            {
                GameObject smash = GameObjectFactory.getGameObject(PrefabEnum.BULLET_CRYSTAL_02, true, pos, Quaternion.identity, 0.3f);
                Vector3 pName = lTarget.position;
                pName.y = pos.y;
                smash.transform.LookAt(pName);

                smash.transform.Find("smashEffect").gameObject.animation.Play();
            }
        }
        else if (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE == 3)
        {
            // Differs from variant 2 in taking the force direction from the hand, so
            // onReinitPlayer must have set _hand, and in removing the effect's Smash child.
            Vector3 pos = position;
            projectile = GameObjectFactory.getGameObject(pEnum, true, pos, Quaternion.identity);
            projectile.transform.LookAt(target.transform.position);
            projectile.rigidbody.AddForce((target.transform.position - _hand.position).normalized * 250f);
            {
                GameObject smash = GameObjectFactory.getGameObject(PrefabEnum.BULLET_CRYSTAL_02, true, pos, Quaternion.identity, 0.3f);
                Vector3 tempPos = target.transform.position;
                tempPos.y = pos.y;
                smash.transform.LookAt(tempPos);

                smash.transform.Find("smashEffect").gameObject.animation.Play();
                Object.Destroy(smash.transform.Find("smashEffect/Smash").gameObject);
            }
        }
        else if (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE == 4)
        {
            // Variants 4 and 5 spawn three projectiles that FlyThereAndDestroy moves toward a
            // point 50 units along the player's forward. Only the first keeps its collider and
            // becomes the returned projectile. The other two disable their box colliders and list
            // the first in groupObjects, flagged to be destroyed along with it.
            GameObject p = Main.GetPlayer();
            float startAngle = Random.Range(0f, 100f) % Mathf.PI;
            FlyThereAndDestroy previous = null;
            for (int i = 0; i < 3; i++)
            {
                GameObject go = GameObjectFactory.getGameObject(pEnum, true, position, Quaternion.identity);
                FlyThereAndDestroy script = go.transform.Find("fireTrail").gameObject.GetComponent<FlyThereAndDestroy>();
                if (i != 0)
                {
                    go.GetComponent<BoxCollider>().isTrigger = false;
                    go.GetComponent<BoxCollider>().enabled = false;
                    script.groupObjects.Add(previous);
                    script.destroyIfSomeObjectFromGroupHaveBeenDestroyed = true;
                }
                else
                {
                    projectile = go;
                    previous = script;
                }
                script.parent = go.transform;
                script.origin = position;
                script.destination = p.transform.forward * 50 + position;
                // Adds 2π, π and 2π/3 for i = 0, 1 and 2 to a random base in [0, π).
                script.startAngle = startAngle + (Mathf.PI * 2) / (i + 1);
                script.changingScaleEnabled = false;
                // Flight time grows with distance. The player's forward is a unit vector, so the
                // path is 50 units and time is 5.
                script.time = Vector3.Distance(script.origin, script.destination) * 0.10f;
                script.setScaleChanger(0.1f, 1f, 0.04f);
            }
        }
        else if (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE == 5)
        {
            // Same as variant 4, except the path starts at the hand and the scale changer's last
            // argument is 0.012 instead of 0.04.
            GameObject p = Main.GetPlayer();
            float startAngle = Random.Range(0f, 100f) % Mathf.PI;
            FlyThereAndDestroy previous = null;
            for (int i = 0; i < 3; i++)
            {
                GameObject go = GameObjectFactory.getGameObject(pEnum, true, position, Quaternion.identity);
                FlyThereAndDestroy script = go.transform.Find("fireTrail").gameObject.GetComponent<FlyThereAndDestroy>();
                if (i != 0)
                {
                    go.GetComponent<BoxCollider>().isTrigger = false;
                    go.GetComponent<BoxCollider>().enabled = false;
                    script.groupObjects.Add(previous);
                    script.destroyIfSomeObjectFromGroupHaveBeenDestroyed = true;
                }
                else
                {
                    projectile = go;
                    previous = script;
                }
                script.parent = go.transform;
                script.origin = _hand.transform.position;
                script.destination = p.transform.forward * 50 + _hand.transform.position;
                script.startAngle = startAngle + (Mathf.PI * 2) / (i + 1);
                script.changingScaleEnabled = false;
                script.time = Vector3.Distance(script.origin, script.destination) * 0.10f;
                script.setScaleChanger(0.1f, 1f, 0.012f);
            }
        }
        // Appends whichever projectile a variant produced; for variants 4 and 5 that is the first
        // of the three.
        if (projectile != null)
            _pausablesContainer.appendObject(projectile);

        // Applies fixed flame particle values to the Flame/InnerCore and Flame/OuterCore children.
        // Prefabs without InnerCore come back unchanged.
        Particlesettings element = new Particlesettings();
        element = SetDefaultSettings(element);

        projectile = UpdatePrefab(projectile, element);
        
        // A target with x below 1 is aimed at whatever _lastCollisionPoint last held. Any other
        // target gets the forward cached in shoot.
        if (lTarget.position.x < 1)
        {
            projectile.transform.LookAt(_lastCollisionPoint);
        }
        else
        {
            projectile.transform.LookAt(projectile.transform.position + _cachedForward);
        }

		// Reuses a ProjectileBehaviour already on the prefab and adds one only when none is
		// present.
		ProjectileBehaviour pBehaviour = projectile.GetComponent<ProjectileBehaviour>();
		if (pBehaviour == null)
		{
        	pBehaviour = projectile.AddComponent<ProjectileBehaviour>();
		}

        // Power values are read on every shot, so the next launch picks up changes in
        // DevicesLevelValues.
        _config.power = DevicesLevelValues.CRYSTAL_DESTORY_POWER;
        _config.shieldPower = DevicesLevelValues.CRYSTAL_DESTORY_SHIELD_POWER;
        pBehaviour.init(new DefaultSelfProjectileBehaviour(_config));
        pBehaviour.run();
        
        // Only variants 0 and 1 get their launch force here, scaled by 0.05 / fixedDeltaTime; at a
        // fixed step of 0.02 the factor is 2.5. Variants 2 and 3 were already pushed, and
        // FlyThereAndDestroy moves variants 4 and 5.
        if (GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE < 2)
        {
            projectile.rigidbody.AddForce(projectile.transform.forward * DevicesLevelValues.CRYSTAL_PROJECTILE_SPEED_POWER * (0.05f / Time.fixedDeltaTime));
        }
        // Runs after the spawn, so the block starts at launch and not at the shoot call.
        blockShooting();
    }

    /// <summary>
    /// Expects OuterCore to exist whenever InnerCore does; only InnerCore's absence is checked.
    /// </summary>
    private GameObject UpdatePrefab(GameObject prefab, Particlesettings settings)
    {
        if (prefab == null)
            return prefab;

        ParticleEmitter lParticleEmitter, rParticleEmitter;
        ParticleAnimator lParticleAnimator, rParticleAnimator;

        Transform trans = prefab.transform.FindChild("Flame/InnerCore");
        if (trans == null)
            return prefab;
        lParticleEmitter = prefab.transform.FindChild("Flame/InnerCore").particleEmitter;
        lParticleAnimator = prefab.transform.FindChild("Flame/InnerCore").GetComponent<ParticleAnimator>();

        rParticleEmitter = prefab.transform.FindChild("Flame/OuterCore").particleEmitter;
        rParticleAnimator = prefab.transform.FindChild("Flame/OuterCore").GetComponent<ParticleAnimator>();

        // InnerCore takes the c1_ values and OuterCore the c2_ values; local velocity is set on
        // the y axis only.
        lParticleEmitter.minSize = settings.c1_minSize;
        lParticleEmitter.maxSize = settings.c1_maxSize;
        lParticleEmitter.minEnergy = settings.c1_minEnergy;
        lParticleEmitter.maxEnergy = settings.c1_maxEnergy;
        lParticleEmitter.minEmission = settings.c1_minEmission;
        lParticleEmitter.maxEmission = settings.c1_maxEmission;
        lParticleEmitter.localVelocity = new Vector3(0, settings.c1_localVelocity, 0);
        lParticleAnimator.sizeGrow = settings.c1_sizeGrow;

        rParticleEmitter.minSize = settings.c2_minSize;
        rParticleEmitter.maxSize = settings.c2_maxSize;
        rParticleEmitter.minEnergy = settings.c2_minEnergy;
        rParticleEmitter.maxEnergy = settings.c2_maxEnergy;
        rParticleEmitter.minEmission = settings.c2_minEmission;
        rParticleEmitter.maxEmission = settings.c2_maxEmission;
        rParticleEmitter.localVelocity = new Vector3(0, settings.c2_localVelocity, 0);
        rParticleAnimator.sizeGrow = settings.c2_sizeGrow;

        return prefab;
    }

    /// <summary>
    /// Both cores get size 0.4 and shrink by 0.5. The inner core emits 30 and the outer core 10 to
    /// 15.
    /// </summary>
    private Particlesettings SetDefaultSettings(Particlesettings element)
    {
        element.c1_minSize = 0.4f;
        element.c1_maxSize = 0.4f;
        element.c1_minEnergy = 0.1f;
        element.c1_maxEnergy = 1.5f;
        element.c1_minEmission = 30;
        element.c1_maxEmission = 30;
        element.c1_localVelocity = 0.5f;
        element.c1_sizeGrow = -0.5f;

        element.c2_minSize = 0.4f;
        element.c2_maxSize = 0.4f;
        element.c2_minEnergy = 0.2f;
        element.c2_maxEnergy = 1f;
        element.c2_minEmission = 10f;
        element.c2_maxEmission = 15;
        element.c2_localVelocity = 0;
        element.c2_sizeGrow = -0.5f;

        return element;
    }
}
