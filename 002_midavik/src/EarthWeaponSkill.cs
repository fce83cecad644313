/*
 * Fires the earth skill toward an input position. shoot(Vector3) turns the position into a flat
 * direction stored in _dir, locks shooting, and starts the cooldown and animation; onHitTheGround
 * then schedules onShoot 0.15 s later. onShoot spawns a crack projectile from the hand using the
 * stored config and direction, and onUnlockEarth restores the idle look and releases the shooting
 * block.
 */
using UnityEngine;

public class EarthWeaponSkill : BaseWeaponSkill
{
    /// <summary>
    /// Projectile speed, passed as the config force for each crack.
    /// </summary>
    public static float EARTH_CRACK_SPEED = 9f;

    private ProjectileBehaviourConfig _config;
    private FTimer _onHitGroundTimer = null;

    public EarthWeaponSkill(Pointer<bool> pShootingBlockPtr)
        : base(WeaponModes.EARTH, pShootingBlockPtr)
    {
        _blockShootingTime = 0.5f;
        // The cooldown comes from the table entry for the current earth device level.
        _cooldown = DevicesLevelValues.EARTH_COOLDOWN[DevicesLevelValues.EARTH_DEVICE_LEVEL];

        initProjectileConfig();
    }

    private void initProjectileConfig()
    {
        _config = new ProjectileBehaviourConfig();
        _config.layer = 100777985;
        _config.maxRange = 50f;
        _config.owner = _playerTransform.gameObject;
        _config.impactType = ProjectileImpactBehaviourType.EARTH;
    }

    /// <summary>
    /// Only the position overload is supported, so a target-based call throws.
    /// </summary>
    public override void shoot(Transform pTarget)
    {
        throw new System.NotImplementedException("use shoot(Vector3) instead");
    }

    public override void shoot(Vector3 pInputPos)
    {
        bool goesInLine = false;
        Vector3 dirToHit = determineDir(pInputPos, ref goesInLine);
        // Setting the point to the player's height makes the direction horizontal.
        dirToHit.y = _playerTransform.position.y;

        _dir = dirToHit - _playerTransform.position;
        _dir.Normalize();

        blockShooting();

        runCooldown();

        setProperLookAtState();
	
        _playerControl.playAnimation(5, 4f, 
                                     AnimationInfo.Player.ANIMATION_FADE_SPEED, false, false, false, 
                                     AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);

         // Called directly with no event, so the 0.15 s timer below is the only delay before the
         // crack spawns.
         onHitTheGround(null);

         JSCallControl.statistics.devicesStatistic[(int)WeaponModes.EARTH].times++;
    }

    /// <summary>
    /// Passes the pause state to the base class, then pauses or resumes the hit-ground timer if one
    /// is held.
    /// </summary>
    protected override void onPause(CustomEvent e)
    {
        base.onPause(e);

        if (_isPause)
        {
            if (_onHitGroundTimer != null)
            {
                _onHitGroundTimer.pause();
            }
        }
        else
        {
            if (_onHitGroundTimer != null)
            {
                _onHitGroundTimer.resume();
            }
        }
    }

    private void setProperLookAtState()
	{
        lookInDir();
		_gridControl.isRunning = false;
		
		PlayerAnimationControl.getInstance().isRunning = false;
		PlayerAnimationControl.getInstance().SetCurrentLookAtStateAccordingToActivity(
            PlayerAnimationControl.LookAtStateAccordingToActivity.LOOK_FROZEN_DURING_STUN);
	}

    //Is there any conditions that shuld be fullfilled to make it possible to shoot around?
	//No conditions
	public override bool canShoot(Transform pTarget)
	{
		return true;
	}

    private void onHitTheGround(CustomEvent e)
    {
        _playerControl.playAnimation(5, 1f, 2f, true, false, false,
                                      AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);

        CameraShaking.getInstance().shake();

        FTimer timer = FTimer.createTimer(0.15f, null, false);
        timer.addEventListener("e_timer_complete", onShoot);
        // The delay timer follows the skill's pause and destroy dispatchers, so pausing holds back
        // the crack.
        timer.initPauseListener(_eventPauseDispatcher);
        timer.initDestroyListener(_eventDestroyDispatcher);
    }

    private void onShoot(CustomEvent e)
    {
        // Spawns the crack 0.1 units below the hand, and registers it with the pausables container
        // when one exists.
        GameObject proj = GameObjectFactory.getGameObject(PrefabEnum.EARTH_START_CRACK, true, 
            _hand.transform.position - Vector3.up * 0.1f);

        if (_pausablesContainer != null)
        {
            _pausablesContainer.appendObject(proj);
        }

        ProjectileBehaviour beh = proj.GetComponent<ProjectileBehaviour>();

        _config.dir = _dir;
        _config.force = EARTH_CRACK_SPEED;
        _config.power = 5f;

        beh.init(new EarthSelfProjectileBehaviour(_config, beh));
        beh.run();

        // Shooting unlocks right after the spawn, not when the crack ends.
        onUnlockEarth(null);
    }

    private void onUnlockEarth(CustomEvent e)
    {
        _playerControl.playAnimation(1, 1f, 2f, true, false, false, 
                                     AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);

        PlayerAnimationControl.getInstance().SetCurrentLookAtStateAccordingToActivity(
		    PlayerAnimationControl.LookAtStateAccordingToActivity.LOOK_AT_CURSOR_WHEN_IDLE);

        _blockShootingPtr.Value = false;
    }
}
