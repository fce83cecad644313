/*
 * Fires a wind projectile horizontally from the player toward the picked point. shoot sets the
 * shooting states on the grid and player animation and blocks shooting for every weapon through
 * the shared pointer. It then spawns the projectile in prepareWindEffect. That method's 0.2 second
 * timer calls onCompleteShootingAnim, which releases the block and the grid shooting state.
 */
using System;
using UnityEngine;

public class WindWeaponSkill : BaseWeaponSkill
{

	private ProjectileBehaviourConfig _config;

	public WindWeaponSkill(Pointer<bool> pShootingBlockPtr):base(WeaponModes.WIND, pShootingBlockPtr)
	{
		_cooldown = DevicesLevelValues.WIND_COOLDOWN;

		initProjectileConfig();
	}

	private void initProjectileConfig()
	{
		_config = new ProjectileBehaviourConfig();
		_config.layer = 100778497;//DestroyableObject, Mount, KeyColider, Hole, DynamicMush
		_config.maxRange = 50;
		_config.owner = _playerTransform.gameObject;
		_config.impactType = ProjectileImpactBehaviourType.WIND;
	}
    
    public override void shoot(Transform pTarget)
    {
        new NotImplementedException("Error: you are trying to use shoot(Trasnform) for wind skill, use shoot(Vector3) instead!");
    }

	public override void shoot (Vector3 pInputPos)
	{
		setProperLookAtState();
		// Stays true until onCompleteShootingAnim runs from the timer started in
		// prepareWindEffect.
		_blockShootingPtr.Value = true;
        bool hitGrid = false; 
        Vector3 finalVector = determineDir(pInputPos, ref hitGrid);

        finalVector.y = _playerTransform.position.y;
        
		Vector3 dir = finalVector - _playerTransform.position;

        _dir = dir;
		runCooldown ();
		prepareWindEffect(null);
		playSound("pShootWind", 0);
		CameraShaking.getInstance().shake();
        lookInDir();
		
		JSCallControl.statistics.devicesStatistic[(int)DevicesStatistic.devices.BOOM].times ++;
	}

	private void setProperLookAtState()
	{
		_gridControl.isRunning = false;
		_gridControl.isShooting = true;

		PlayerAnimationControl.getInstance().isRunning = false;
		PlayerAnimationControl.getInstance().SetCurrentLookAtStateAccordingToActivity(PlayerAnimationControl.LookAtStateAccordingToActivity.LOOK_AT_LIGHTNING_BOLT_WHEN_SHOOTING);
	}

	/// <summary>
	/// Only a null target is forbidden; any existing transform may be aimed at.
	/// </summary>
	public override bool objectIsForbiddenToBeTargetForThisSkill(Transform pTarget)
	{
		if (pTarget == null)
		{
			return true;
		}
		return false;
	}

	public void prepareWindEffect(CustomEvent e)
	{
		Vector3 lookDir = _dir;
		Vector3 position = _playerTransform.position;

		GameObject go = GameObjectFactory.getGameObject(PrefabEnum.BULLET_WIND, true, position);
		
		go.SetActive(true);
		ProjectileBehaviour proj = go.GetComponent<ProjectileBehaviour>();
		if (proj == null)
		{
			proj = go.AddComponent<ProjectileBehaviour>();
		}

		_config.dir = lookDir;
		// Speed comes from a constant and power is fixed at 5, so the projectile does not depend
		// on a device level table.
		_config.force = WindDefaultImpactProjectileBehaviour.WIND_PROJECTILE_SPEED;
		_config.power = 5;

		// The behaviour receives the projectile's own ProjectileBehaviour along with the shared
		// _config, which now holds this shot's direction.
		proj.init(new WindSelfProjectileBehaviour(_config, proj));
		proj.run ();

		FTimer t = FTimer.createTimer (0.2f);
		t.addEventListener("e_timer_complete", onCompleteShootingAnim);
		t.initPauseListener (this._eventPauseDispatcher);
		t.initDestroyListener (this._eventDestroyDispatcher);

		if(_pausablesContainer != null){
			_pausablesContainer.appendObject(go);
		}
	}

	private void onCompleteShootingAnim(CustomEvent e)
	{
		_gridControl.isShooting = false;
		_playerControl.FinishedRunning();
		_blockShootingPtr.Value = false;
	}
}
