/*
 * Fires robot 8's projectiles and toggles its fire beam visuals. Start builds an
 * InternalBulletMakerMeleeAndShoters with asyncUpdate as its callback. It also caches the beam's
 * particle renderer, light and lightning bolt on the FireBeamSpawnPoint child and aims the bolt at
 * the player. asyncUpdate runs the robot control's pathfinding update and switches fire off when
 * the robot is killed or a menu is open. produceBulletProjectile, reached from the shootStart
 * animation event, spawns and launches a projectile and resets countAttackInterval, which
 * Robot08AnimationControl counts down.
 */
using UnityEngine;
using System.Collections;

public class Robot08BulletMaker : IRobotBulletMakerInternal_mb, IRobotBulletMaker
{
	private GameObject _fireBeamSpawnPoint;
	private ParticleRenderer fireBeamParticleRenderer;
	private LightningBolt _lightnigBolt;
	private Light _fireBeamLight;
	
	[HideInInspector]
	public bool fireBeamIsOn;
	
	private Material _fireMaterial;
	  
	private GameObject _projectileInstant;

    public bool mayShoot;
	
	private void Start()
	{
		initMyId();
		
		_internalBulletMaker = new InternalBulletMakerMeleeAndShoters(gameObject, asyncUpdate);

		_fireMaterial = Resources.Load("Materials/LightningsMaterials/FireLightning Mat") as Material;

		_fireBeamSpawnPoint = RecursionTools.findChildOfNameOfType<Transform>(gameObject, "FireBeamSpawnPoint", false).gameObject;

		fireBeamParticleRenderer = _fireBeamSpawnPoint.GetComponent<ParticleRenderer>();
		_fireBeamLight = _fireBeamSpawnPoint.GetComponent<Light>();
		_fireBeamSpawnPoint.renderer.material = _fireMaterial;
		
		_lightnigBolt = _fireBeamSpawnPoint.GetComponent<LightningBolt>();
		setTheTargetForFire(_internalBulletMaker.player.transform);
		_countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT08[GamePlay.Enemy.getMyIDInArray(_myID)];
	}



    public void asyncUpdate()
    {
        _internalBulletMaker.iRobotControl.asyncPathFindingUpdateCalledFromAStarEnemyController();
        if (_internalBulletMaker.robotControl.killed)
        {
            switchFire(false);
            return;
        }
        // While any menu is open, fire is off, the robot is set to WALKING, and the get-hit
        // countdown is not reduced.
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            switchFire(false);
            _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
            return;
        }

        _internalBulletMaker.countTimeToNextGetHitAnimation -= Time.deltaTime;
    }

    public override void switchFire(bool isOn)
    {
        // Beam visuals change only while projectile logic is blocked; the light follows them only
        // when dynamic lights are on.
        if (!GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
        {
            fireBeamIsOn = fireBeamParticleRenderer.enabled = isOn;
            if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON)
                _fireBeamLight.enabled = isOn;
        }
    }

    public void produceBulletProjectile()
    {
        // No projectile is fired while the attack interval is running, during the reaction delay
        // after the player is spotted, or while the robot is stunned.
        if (_internalBulletMaker.robotAnimationControl.countAttackInterval > 0)
        return;
		if(_internalBulletMaker.iRobotControl.reactionTimeOnPlayerSpotted)
		return;
        if (_internalBulletMaker.robotControl.stunTime > 0)
        return;
        _internalBulletMaker.robotSoundControl.playSoundAlt("ProjectileAttack");
		_projectileInstant = GameObjectFactory.getGameObject(PrefabEnum.FX_BULLET_01, true,_fireBeamSpawnPoint.transform.position, transform.rotation);

        // The projectile joins the pausable container when there is one.
        if (_pausablesContainer != null)
        {
            _pausablesContainer.appendObject(_projectileInstant);
        }

		ProjectileBehaviour projectileBehaviour = _projectileInstant.GetComponent<ProjectileBehaviour>();
		// Adds a ProjectileBehaviour when the spawned object lacks one.
		if(projectileBehaviour == null)
		{
			projectileBehaviour = _projectileInstant.AddComponent<ProjectileBehaviour>();
		}
        ProjectileBehaviourConfig _projectileBehaviourConfig = new ProjectileBehaviourConfig();
        // Damage is this robot's fire power multiplied by its get-hit attack factor.
        _projectileBehaviourConfig.power = GamePlay.Enemy.ROBOT08FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)] * GamePlay.Enemy.ROBOT_08_ATTACK_POWER_FOR_GET_HIT[GamePlay.Enemy.getMyIDInArray(_myID)];
        _projectileBehaviourConfig.impactType = ProjectileImpactBehaviourType.ROBOT;
        _projectileBehaviourConfig.maxRange = 50f;
        _projectileBehaviourConfig.owner = gameObject;
        _projectileBehaviourConfig.layer = 109167361;
        projectileBehaviour.init(new RobotSelfProjectileBehaviour(_projectileBehaviourConfig,projectileBehaviour));
		// Aims at the player's x and z, at the robot's height plus 1.2 times transform.up.y.
		_projectileInstant.transform.LookAt(new Vector3(_internalBulletMaker.player.transform.position.x, transform.position.y + (transform.up.y * 1.2f),_internalBulletMaker.player.transform.position.z));
        // The force is scaled by 0.05 / fixedDeltaTime; with a 0.02 step that multiplier is 2.5.
        _projectileInstant.rigidbody.AddForce(_projectileInstant.transform.forward * GamePlay.Enemy.ROBOT08_PROJECTILE_POWER[GamePlay.Enemy.getMyIDInArray(_myID)] * (0.05f / Time.fixedDeltaTime));
       // Starts the interval that Robot08AnimationControl.Update counts down before the next shot.
       _internalBulletMaker.robotAnimationControl.countAttackInterval = GamePlay.Enemy.ROBOT08_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
    }

    /// <summary>
    /// Waits the given delay, then plays the player-hit-by-melee sound.
    /// </summary>
    private IEnumerator waitBeforePlayGetHitByMeele(float delay)
    {
        yield return new WaitForSeconds(delay);
        _internalBulletMaker.playPlayerHitByMeleeSound();        
    }
	
	public void setTheTargetForFire(Transform target)
	{
		_lightnigBolt.target = target;
	}

}
