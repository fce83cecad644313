/*
 * Gives the type 7 robot its ranged attack. Start sets up a fire-beam point, with particle
 * renderer, light, fire-material lightning bolt aimed at the player and a muzzle effect, and marks
 * the robot invisible. Seeing the player releases the ambush. produceBulletProjectile runs from an
 * animation event. After passing its gates it flashes the muzzle, turns to the player, spawns and
 * configures a bullet, and pushes it. It then resets the shared attack interval and the shot flags
 * on Robot07AnimationControl. asyncUpdate turns the beam off when the robot is killed, still in
 * briefing, or a menu is open.
 */
using UnityEngine;
using System.Collections;

public class Robot07BulletMaker : IRobotBulletMakerInternal_mb, IRobotBulletMaker
{
    GameObject myMuzzle;
    GameObject _fireBeamSpawnPoint;
    ParticleRenderer fireBeamParticleRenderer;
    LightningBolt _lightnigBolt;
    Light _fireBeamLight;
    [HideInInspector]
    public bool fireBeamIsOn = false;
    
    Material _fireMaterial;
    GameObject _projectileInstant = null;
    public float _countTimeOfShooting = 0f;
    public bool _wakedUp = false;
     
    void initValues()
    {
        initMyId();
        
        // Initial shooting delay, read from the per-id table.
        _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT07[GamePlay.Enemy.getMyIDInArray(_myID)];
        
        _levelGridControl = LevelGridControl.getInstance();

        _internalBulletMaker = new InternalBulletMakerMeleeAndShoters(this.gameObject, asyncUpdate);

        _fireMaterial = Resources.Load("Materials/LightningsMaterials/FireLightning Mat") as Material;
        
        // The robot must have a child named "FireBeamSpawnPoint"; the renderer, light and
        // lightning bolt are all read from it.
        _fireBeamSpawnPoint = RecursionTools.findChildOfNameOfType<Transform>(this.gameObject, "FireBeamSpawnPoint", false).gameObject;
        fireBeamParticleRenderer = _fireBeamSpawnPoint.GetComponent<ParticleRenderer>();
        _fireBeamLight = _fireBeamSpawnPoint.GetComponent<Light>();
        _fireBeamSpawnPoint.renderer.material = _fireMaterial;
        _lightnigBolt = _fireBeamSpawnPoint.GetComponent<LightningBolt>();
        // The lightning bolt targets the player from the start, and checkIfTargetIsMe compares
        // against this target.
        setTheTargetForFire(((Component) _internalBulletMaker.player).transform);

        GameObject muzzlePrefab = PrefabRetriever.GetPrefab("-Effects/muzzlePrefab", false) as GameObject;
        myMuzzle = GameObjectFactory.InstantiateWithDebug(muzzlePrefab) as GameObject;
        // The muzzle rides on the spawn point, and each shot also snaps it to the spawn point's
        // position.
        myMuzzle.transform.parent = _fireBeamSpawnPoint.transform;

        // The robot starts invisible, and Robot07AnimationControl stops the robot when a tween
        // completes while it is invisible.
        _internalBulletMaker.robotControl.invisible = true;
    }


    void Start()
    {
        initValues();
    }


    public override void turnOnOffPlayerInView(bool isOn)
    {
        // Only a true value acts; losing sight of the player changes nothing here.
        if (isOn == true)
        {
            ((Robot07Control) _internalBulletMaker.iRobotControl).ambushShouldBeReleased();
        }
    }
    
    public void asyncUpdate()
    {
        _internalBulletMaker.iRobotControl.asyncPathFindingUpdateCalledFromAStarEnemyController();

        if (_internalBulletMaker.robotControl.killed ||
            _internalBulletMaker.robotControl.myUpdateAfterBrifing == false)
        {
            // Any killed or pre-briefing update forces the beam off.
            switchFire(false);
            return;
        }

        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu") ||
            _internalBulletMaker.robotControl.myUpdateAfterBrifing == false)
        {
            switchFire(false);
            // An open menu also forces the animation state to IDLE, so the shoot clip cannot
            // start.
            _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            return;
        }

        _internalBulletMaker.countTimeToNextGetHitAnimation -= Time.deltaTime;
    }

    protected override void onAlarmStarted(float delay = 0)
    {
        // The delay argument is ignored; an alarm just marks the player as in view.
        _internalBulletMaker.playerInView = true;
    }

    public override void switchFire(bool isOn)
    {
        if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED == false)
        {
            // The beam and the light are toggled only while projectile logic is blocked; otherwise
            // the beam is left as it is and projectiles are used instead. The chained assignment
            // keeps fireBeamIsOn equal to the renderer's state.
            fireBeamIsOn = fireBeamParticleRenderer.enabled = isOn;
            if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON)
            {
                _fireBeamLight.enabled = isOn;
            }
        }
    }

    public void produceBulletProjectile()
    {
        // Each gate returns before any effect, so a refused shot leaves the interval,
        // hasJustGivenShot and the timestamp unchanged.
        if (_internalBulletMaker.robotAnimationControl.countAttackInterval > 0)
        {
            return;
        }
        
        if (_internalBulletMaker.iRobotControl.reactionTimeOnPlayerSpotted == true)
            return;
        
        if (_internalBulletMaker.robotControl.stunTime > 0)
            return;

        // No shot while the idle clip is still playing.
        if (_internalBulletMaker.robotAnimationControl.isPlayingAnimation("Ambusher_snowed_border_idle stand"))
        {
            return;
        }

        if (myMuzzle != null)
        {
            myMuzzle.transform.position = this._fireBeamSpawnPoint.transform.position;
            myMuzzle.transform.rotation = gameObject.transform.rotation;
            myMuzzle.particleEmitter.Emit();
        }

        transform.LookAt(_internalBulletMaker.player.position);

        _internalBulletMaker.robotSoundControl.playSoundAlt("ProjectileAttack", -1, false,false,false, false);

        Vector3 targetPosition;
        
        // When the player is closer to the robot than the spawn point is, the bullet spawns at the
        // player. For example, with the spawn point 1.5 away and the player 1.0 away, the bullet
        // appears at the player's position.
        if (Vector3.Distance(gameObject.transform.position, _fireBeamSpawnPoint.transform.position) >
            Vector3.Distance(gameObject.transform.position, _internalBulletMaker.player.position))
        {
            targetPosition = _internalBulletMaker.player.position;
        }
        else
        {
            targetPosition = _fireBeamSpawnPoint.transform.position;
        }

        _projectileInstant = GameObjectFactory.getGameObject(PrefabEnum.FX_BULLET_01, true, targetPosition,
            transform.rotation);

        // The bullet is registered for pausing only when a pausables container exists.
        if (_pausablesContainer != null)
        {
            _pausablesContainer.appendObject(_projectileInstant);
        }

        ProjectileBehaviour pb = _projectileInstant.GetComponent<ProjectileBehaviour>();
        
        // An existing ProjectileBehaviour on the spawned object is reused; one is added only if it
        // is missing.
        if (pb == null)
        {
            pb = _projectileInstant.AddComponent<ProjectileBehaviour>();
        }

        ProjectileBehaviourConfig pbbConfig = new ProjectileBehaviourConfig();
        {
            // Power is firepower times the get-hit factor, for example 10 × 0.5 = 5.
            pbbConfig.power = GamePlay.Enemy.ROBOT07FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)] * GamePlay.Enemy.ROBOT_07_ATTACK_POWER_FOR_GET_HIT[GamePlay.Enemy.getMyIDInArray(_myID)];
            pbbConfig.impactType = ProjectileImpactBehaviourType.ROBOT;
            pbbConfig.maxRange = 50f;
            pbbConfig.owner = this.gameObject;
            pbbConfig.layer = 109167361;
        }

        pb.init(new RobotSelfProjectileBehaviour(pbbConfig, pb));

        // The bullet aims at the player's x and z but at the robot's height plus 1.2 × up.y, which
        // is 1.2 above the robot's origin when it stands upright.
        _projectileInstant.transform.LookAt(new Vector3(_internalBulletMaker.player.transform.position.x,
            transform.position.y + transform.up.y * 1.2f,
            _internalBulletMaker.player.transform.position.z));

        // With the default Force mode, velocity gain per physics step is force × fixedDeltaTime /
        // mass. Scaling by 0.05 / fixedDeltaTime makes that gain the same at any timestep; with
        // 0.02 the factor is 2.5.
        _projectileInstant.rigidbody.AddForce(_projectileInstant.transform.forward *
                                        GamePlay.Enemy.ROBOT07_PROJECTILE_POWER[GamePlay.Enemy.getMyIDInArray(_myID)] * (0.05f / Time.fixedDeltaTime));

        // This interval is counted down by Robot07AnimationControl.Update and gates both the shoot
        // clip and the check at the top of this method.
        _internalBulletMaker.robotAnimationControl.countAttackInterval = GamePlay.Enemy.ROBOT07_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
        
        ((Robot07AnimationControl) _internalBulletMaker.robotAnimationControl).hasJustGivenShot = false;
        ((Robot07AnimationControl)_internalBulletMaker.robotAnimationControl).timeStampOnLastShooting = Time.time;
    }

    public void shootStarts()
    {
    }

    IEnumerator waitBeforePlayGetHitByMeele(float delay)
    {
        yield return new WaitForSeconds(delay);
        _internalBulletMaker.playPlayerHitByMeleeSound();
    }

    void projectileOnHitHandler(CustomEvent e)
    {
        GameObject what = (GameObject)e.getDataAt(0);
        // Hits on any object not named "Player" are ignored.
        if (what.name != "Player") return;
        _internalBulletMaker.playerAnimationControl.getHitByProjectile(false);
    }

    public void setTheTargetForFire(Transform target)
    {
        _lightnigBolt.target = target;
    }

    public override bool checkIfTargetIsMe(Transform target)
    {
        // A match is by reference to the lightning bolt's current target.
        if (_lightnigBolt.target == target)
        {
            return true;
        }
        return false;
    }
}
