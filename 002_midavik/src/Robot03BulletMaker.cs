/*
 * Handles both attacks of the melee-and-ranged robot. Start runs initValues, which builds the
 * InternalBulletMakerMeleeAndShoters with asyncUpdate as its callback. It also finds the
 * FireBeamSpawnPoint child and caches that child's particle renderer, light and lightning bolt.
 * produceBulletProjectile spawns and launches a projectile at the player, and shootStarts resolves
 * a melee swing. Each attack ends by writing the shared countAttackInterval on the animation
 * control, which that control counts down. While the robot is killed or a menu is open,
 * asyncUpdate turns the fire beam off through switchFire. Energy drained and kills go to
 * enemiesStatistic slot 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Robot03BulletMaker:IRobotBulletMakerInternal_mb, IRobotBulletMaker
{
	private GameObject 			_fireBeamSpawnPoint;
	private ParticleRenderer 	fireBeamParticleRenderer;
	private LightningBolt 		_lightnigBolt;
	private Light 				_fireBeamLight;
	
	[HideInInspector]
	public bool 				fireBeamIsOn					= false;
	
	private Material 			_fireMaterial;

	
	#region IRobotBulletMaker implementation
	private void initValues()
	{	
		initMyId();
		
		_internalBulletMaker 									= new InternalBulletMakerMeleeAndShoters(gameObject, asyncUpdate);
		
		_fireMaterial 											= Resources.Load("Materials/LightningsMaterials/FireLightning Mat") as Material;
		// This throws if no FireBeamSpawnPoint child is found. The particle renderer, light and
		// bolt are all read from that one object.
		_fireBeamSpawnPoint 									= RecursionTools.findChildOfNameOfType<Transform>(this.gameObject, "FireBeamSpawnPoint",false).gameObject;
		fireBeamParticleRenderer								= _fireBeamSpawnPoint.GetComponent<ParticleRenderer>();
		_fireBeamLight											= _fireBeamSpawnPoint.GetComponent<Light>();
		_fireBeamSpawnPoint.renderer.material					= _fireMaterial;
		_lightnigBolt 											= _fireBeamSpawnPoint.GetComponent<LightningBolt>();
		// The lightning bolt starts disabled. Its transform is still used later as the projectile
		// spawn position.
		_lightnigBolt.enabled 									= false;
	}
	
	void Start()
	{
		initValues();
		// The same DELAY_BEFORE_SHOOT_ROBOT03 table also feeds delayBeforeMayShoot in the robot
		// control's pathfinding settings.
		_countDownBeforeMayShoot 								= GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT03[GamePlay.Enemy.getMyIDInArray(_myID)];
	}
	
	public void unRegisterAsyncUpdate()
	{
		_internalBulletMaker.unRegisterAsyncUpdate(false);
	}
	
	public void registerAsyncUpdate()
	{
		Debug.Log("REGISTER ASYNC UPDATE");
		_internalBulletMaker.registerAsyncUpdate();
	}
	
	public void asyncUpdate()
	{
		_internalBulletMaker.iRobotControl.asyncPathFindingUpdateCalledFromAStarEnemyController();
		
		// The beam is switched off on death and while a menu is open, so it does not stay lit.
		if(_internalBulletMaker.robotControl.killed)
		{
			switchFire(false);
			return;
		}
			
		if(GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) 
		{
			switchFire(false);
			_internalBulletMaker.robotAnimationControl.robotCurrentState 					= IRobotAnimationControl.RobotState.IDLE;
			return;
		}
		
		_internalBulletMaker.countTimeToNextGetHitAnimation 								-= Time.deltaTime;
	}
	
	/// <summary>
	/// The beam is toggled only while PROJECTILE_LOGIC_UNBLOCKED is false. The light follows only
	/// when dynamic lights are on, so with them off it keeps its last state.
	/// </summary>
	public override void switchFire(bool isOn)
	{
		if(GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED == true)
		{
			return;
		}
			
		fireBeamParticleRenderer.enabled				    								= isOn;
		
		if(GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON)
		{
			_fireBeamLight.enabled															= isOn;
		}	
		
		fireBeamIsOn 											    							= isOn;
	}
	
	private GameObject 				_projectileInstant;
	public void produceBulletProjectile()
	{
		// No shot while the cooldown runs, during the reaction delay after spotting the player, or
		// while stunned. A skipped call leaves the cooldown unchanged.
		if(_internalBulletMaker.robotAnimationControl.countAttackInterval > 0.0f)
		{
			return;
		}
			
		if(_internalBulletMaker.iRobotControl.reactionTimeOnPlayerSpotted)
		{
			return;
		}
		
		if(_internalBulletMaker.robotControl.stunTime > 0.0f)
		{
			return;
		}
		
		_internalBulletMaker.robotSoundControl.playSoundAlt("ProjectileAttack", -1, false, false, false, false);
		
		
		// The projectile spawns at the lightning bolt's position but takes the robot's rotation,
		// and is re-aimed below.
		_projectileInstant 										    	= GameObjectFactory.getGameObject(PrefabEnum.FX_BULLET_01, true, _lightnigBolt.transform.position, transform.rotation);
		
		// Registering with the pausables container, when one exists, keeps the projectile under
		// the game's pause handling.
		if(_pausablesContainer != null)
		{
			_pausablesContainer.appendObject(_projectileInstant);
		}
		
		ProjectileBehaviour projectileBehaviourComponent        = _projectileInstant.GetComponent<ProjectileBehaviour>();
		
		// A ProjectileBehaviour is added if the spawned object lacks one, so init below always has
		// a component.
		if(projectileBehaviourComponent == null)
		{
			projectileBehaviourComponent						= _projectileInstant.AddComponent<ProjectileBehaviour>();
		}
		
		ProjectileBehaviourConfig projectileBehaviourConfig;
		projectileBehaviourConfig                               = new ProjectileBehaviourConfig();
		// Damage is the firepower multiplied by the get-hit power factor, both per ID. For
		// example, 10 × 0.5 gives 5.
		projectileBehaviourConfig.power                         = GamePlay.Enemy.ROBOT03FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)] * GamePlay.Enemy.ROBOT_03_ATTACK_POWER_FOR_GET_HIT[GamePlay.Enemy.getMyIDInArray(_myID)];
		projectileBehaviourConfig.impactType                    = ProjectileImpactBehaviourType.ROBOT;
		projectileBehaviourConfig.maxRange                      = 50.0f;
		projectileBehaviourConfig.owner                         = this.gameObject;
		projectileBehaviourConfig.layer                         = 109167361;
		
		projectileBehaviourComponent.init(new RobotSelfProjectileBehaviour(projectileBehaviourConfig, projectileBehaviourComponent));
		
		
		
		
		
		
		// The target keeps the player's x and z but uses the robot's own height plus 1.2 ×
		// transform.up.y, so the shot flies at the robot's level rather than toward the player's
		// pivot.
		_projectileInstant.transform.LookAt(new Vector3(_internalBulletMaker.player.transform.position.x, transform.position.y+transform.up.y*1.2f, _internalBulletMaker.player.transform.position.z));
	    
		// The force is scaled by 0.05 / fixedDeltaTime. At 0.02 s that is 2.5, and at 0.05 s it is
		// 1.
		_projectileInstant.rigidbody.AddForce(_projectileInstant.transform.forward * GamePlay.Enemy.ROBOT03_PROJECTILE_POWER[GamePlay.Enemy.getMyIDInArray(_myID)] * (0.05f/Time.fixedDeltaTime));
		
		float speedFactor                                        = _internalBulletMaker.robotAnimationControl.getAttackSpeedFactor();
		
		// Dividing guards against a zero factor. With an interval of 2 and a factor of 1.25 the
		// cooldown is 1.6 s, and with a factor of 0 it becomes 0.
		if(speedFactor != 0.0f)
		{
			speedFactor                                      	 = 1.0f/speedFactor;
		}
			
		_internalBulletMaker.robotAnimationControl.countAttackInterval = GamePlay.Enemy.ROBOT03_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)] * speedFactor;
	}
	
	public void shootStarts()
	{	
		_internalBulletMaker.robotSoundControl.playSoundAlt("MeleeAttack", -1, false, false, false, false);
		
		bool playerGetHit 													                                = Vector3.Distance(_internalBulletMaker.player.position,this.transform.position) < (_internalBulletMaker.iRobotControl.getPathFindingBehaviour().enemyInternalSettings.meleeAttackDistance + 1.3f);
		
		if(playerGetHit)
		{	
			// Stopping the pending coroutine first means hits landing within 0.2 s of each other
			// leave only one delayed sound pending.
			StopCoroutine("waitBeforePlayGetHitByMeele");
			StartCoroutine("waitBeforePlayGetHitByMeele",0.2f);
			
			decreaseResources(GamePlay.Enemy.ROBOT03_MELEE_FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)]);
		}
		
		// The melee cooldown is not scaled by the attack speed factor, unlike the projectile
		// cooldown.
		_internalBulletMaker.robotAnimationControl.countAttackInterval 		                = GamePlay.Enemy.ROBOT03_MELEE_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
	}
	
	IEnumerator waitBeforePlayGetHitByMeele(float delay)
	{
		yield return new WaitForSeconds(delay);
		_internalBulletMaker.playPlayerHitByMeleeSound();
	}
	
	void projectileOnHitHandler(CustomEvent e)
	{
		// The first event datum is cast to GameObject. The player's hit reaction plays only when
		// its name is exactly "Player".
		GameObject hitGameObject = (GameObject)e.getDataAt(0);
		
		if(hitGameObject.name 	!= "Player")
		{
			return;
		}
		
		_internalBulletMaker.playerAnimationControl.getHitByProjectile(false);
	}

	#endregion

	



	//***********************************************************************************
	//***********************************************************************************
	// PRIVATE
	//***********************************************************************************
	//***********************************************************************************
	
	private void decreaseResources(float energyDecreaseValue)
	{
		if(GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
		{
			return;
		}
		
		if(_internalBulletMaker.robotControl.stunTime > 0.0f)
		{
			return;
		}
		
		JSCallControl.statistics.enemiesStatistic[1].energy_drained 		+= energyDecreaseValue;
				
		_internalBulletMaker.playerAnimationControl.getHitByProjectile(false);
		
		// TakeDamage returning true counts as a player kill in slot 1.
		if(GameGlobalVariables.LevelStats.TakeDamage(energyDecreaseValue, true))
		{
			JSCallControl.statistics.enemiesStatistic[1].killed					+= 1;
		}
		
		GameStatsManager.getInstance().onHIT();
	}

	public void setTheTargetForFire(Transform target)
	{
	}
}
