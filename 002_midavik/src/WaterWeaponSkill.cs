/*
 * Fires a water projectile from the player in the picked direction. shoot stores the horizontal
 * direction in _dir, then prepareWater turns the player and spawns a focus effect. After a 0.1
 * second timer, createBullet spawns the projectile and pushes it along _dir. One _config instance,
 * built in the constructor, is filled in again for every bullet.
 */
using System;
using UnityEngine;

public class WaterWeaponSkill : BaseWeaponSkill
{
	
	private const string _PATH_TO_FOCUS_WATER = "newEffects/Water/Focus/focusWater";
	
	private ProjectileBehaviourConfig _config;
	public WaterWeaponSkill(Pointer<bool> pShootingBlockPtr) : base(WeaponModes.WATER, pShootingBlockPtr)
	{
		_blockShootingTime = 0.1f;
		_cooldown = DevicesLevelValues.WATER_COOLDOWN[DevicesLevelValues.WATER_DEVICE_LEVEL];
		
		initProjectileConfig();
	}

	private void initProjectileConfig()
	{
		_config = new ProjectileBehaviourConfig();
		_config.layer = 100778497;//DestroyableObject, Mount, KeyColider, Hole, DynamicMush
		_config.maxRange = 50;
		_config.owner = _playerTransform.gameObject;
		_config.prefabEnum = WeaponEffectFactory.getPrefabEnum(_skillIndex, GameGlobalVariables.TypeOfWeapon.WATER_TYPE);
		_config.impactType = ProjectileImpactBehaviourType.WATER;
	}
    
    public override void shoot(Transform pTarget)
    {
        throw new NotImplementedException("This skill is supposed to use with shoot(Vector3) due to changes");
    }

	public override void shoot(Vector3 pInputPos)
	{
		runCooldown ();
		blockShooting();
		bool hitGrid = false;
		Vector3 finalVector = determineDir(pInputPos, ref hitGrid);
		finalVector.y = _playerTransform.position.y;
		// finalVector was moved to the player's height, so _dir has no vertical part.
		_dir = finalVector - _playerTransform.position;
		prepareWater (GameGlobalVariables.TypeOfWeapon.WATER_TYPE);

		_playerControl.playShootProjectileAnimation(PlayerAnimationControl.SHOOT_ANIMATION_DURATION, AnimationInfo.Player.ShootAnimationType.SHOOT_WATER, 1f);

		FTimer t = FTimer.createTimer (0.1f, null, false, -1);
		t.addEventListener("e_timer_complete", createBullet);
		t.initPauseListener (this._eventPauseDispatcher);
		t.initDestroyListener (this._eventDestroyDispatcher);
		
		JSCallControl.statistics.devicesStatistic[(int)DevicesStatistic.devices.WATER_CAN].times ++;
	}

	private void createBullet(CustomEvent e){
		float y = 0.6f + _playerTransform.position.y;
		
		GameObject water = GameObjectFactory.getGameObject(_config.prefabEnum, true,new Vector3 (_playerTransform.position.x,y,_playerTransform.position.z), Quaternion.identity);
		
		if(water.GetComponent<ProjectileBehaviour>() == null){
			water.AddComponent<ProjectileBehaviour>();
		}
		ProjectileBehaviour pb = water.GetComponent<ProjectileBehaviour>();

		_config.dir = _dir;
		// Scaling by 0.05 / fixedDeltaTime makes one push give the same velocity change at any
		// physics step. With a step of 0.02 the factor is 2.5, and force times step is speed times
		// 0.05 either way.
		_config.force = DevicesLevelValues.WATER_PROJECTILE_SPEED_POWER[DevicesLevelValues.WATER_DEVICE_LEVEL] * (0.05f / Time.fixedDeltaTime);
		_config.power = DevicesLevelValues.WATER_DESTROY_POWER[DevicesLevelValues.WATER_DEVICE_LEVEL];
		_config.shieldPower = DevicesLevelValues.WATER_DESTORY_SHIELD_POWER[DevicesLevelValues.WATER_DEVICE_LEVEL];
        
        pb.init (new WaterSelfProjectileBehaviour(_config));
		pb.run ();
        
        water.transform.LookAt(water.transform.position + _dir * 10);
		// LookAt has just aimed forward along _dir, so this single push uses the same scaled force
		// as _config.force in that direction.
		water.rigidbody.AddForce(water.transform.forward * DevicesLevelValues.WATER_PROJECTILE_SPEED_POWER[DevicesLevelValues.WATER_DEVICE_LEVEL] * (0.05f / Time.fixedDeltaTime));
		
		playSound("pShootWater", 0);
		if (_pausablesContainer != null)
		{
			_pausablesContainer.appendObject(water);
		}
	}
	public void prepareWater(int pNr){
		// A weapon type of 0 spawns no focus effect and leaves the player's facing unchanged.
		if(pNr == 0){
			return;
		}
		_dir.y = 0;
		_playerTransform.LookAt(_playerTransform.position + _dir);
		Vector3 lookDir = _playerTransform.forward.normalized;
		Vector3 position = _playerTransform.position;
		position.y = _playerTransform.position.y + 0.8f;
		// Weapon type 3 loads the prefab path with "2" appended; any other type loads the base
		// path.
		string resPathNr = GameGlobalVariables.TypeOfWeapon.WATER_TYPE == 3 ? "2" : String.Empty;
		if (lTarget != null)
		{
			lookDir = (lTarget.position - position).normalized;
		}
		
		// The effect sits 0.95 units along lookDir from a point 0.8 units above the player.
		// lookDir bends toward lTarget when one is set.
		GameObject go = (GameObject)GameObjectFactory.InstantiateWithDebug(Resources.Load(_PATH_TO_FOCUS_WATER + resPathNr), position + (lookDir * 0.95f), Quaternion.identity);
		Vector3 lookTarget = position + lookDir;
		// Flattening the look point keeps the effect level even when lTarget is higher or lower
		// than the player.
		lookTarget.y = go.transform.position.y;
		go.transform.LookAt(lookTarget);
	}
}
