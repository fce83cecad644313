/*
 * Aims the robot's gun root at the player and animates its two barrels. Each frame Update picks
 * one aim mode: a fast snap while being hit or line-of-sight alarmed, smoothed tracking while
 * attacking or alarmed by a scout, slower tracking during the reaction after being spotted,
 * holding the last aim point otherwise, or an instant look after being shot. Robot01BulletMaker
 * sets robotCurrentState and the alarm fields, and it calls animateGuns on each shot. This class
 * sets the robot back to WALKING and clears the alarm when the player leaves the gun's turning
 * range. Hit and stun calls raise a flag that coroutines clear after a delay.
 */
using UnityEngine;
using System.Collections;

public class Robot01AnimationControl : IRobotAnimationControl
{
    private RobotSoundControl _robotSoundControl;
    private Robot01BulletMaker _myRobot01BulletMaker;

    /// <summary>
    /// Smoothed aim point for the gun root, kept between frames so each Lerp moves only part of the
    /// way toward the player.
    /// </summary>
    public Vector3 targetToLookAtVector3 = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Set by the bullet maker when the player shoots this robot and cleared one second later by a
    /// coroutine. While it is set, the barrels are also kept from sliding back.
    /// </summary>
    public bool instantlyLookAtPlayer = false;
	
    private Vector3 _toLookAtVector3 = new Vector3(0f, 0f, 0f);
    private string _rememberedAnimationName = null;
    private Robot01GunRootAutoRotate _robot01gunRootAutoRotate;
    private GameObject _gun01;
    private GameObject _gun02;
    private bool _rightGun = true;
    /// <summary>
    /// Four local slide positions for the barrels: indices 0 and 2 are the back (rest) position,
    /// and 1 and 3 the forward one.
    /// </summary>
    private Vector3[] _gunLerpTweenPoints;
    /// <summary>
    /// Time.time of the last shot; updateGuns animates only within 0.3 s of it.
    /// </summary>
    private float _gunEnabledTime = 0f;
    private float _gunTweenTime = 0f;
    [HideInInspector]
    public bool iAmAlarmed = false;
    [HideInInspector]
    public Transform alarmingScoutTransform = null;
    private AsyncEnemyCallsController _asyncEnemyCallsController;


    private void Start()
    {
        initBase("NULL", true);
        // _myTransform is rebound to the GunRoot child, so every LookAt in this class turns the
        // gun root rather than the whole robot.
        _myTransform = gameObject.transform.Find("GunRoot").gameObject.GetComponent<Transform>();
        _asyncEnemyCallsController = AsyncEnemyCallsController.getInstance();
        _gun01 = _myTransform.Find("base2_001").Find("gun1").gameObject;
        _gun02 = _myTransform.Find("base2_001").Find("gun2").gameObject;
        _robot01gunRootAutoRotate = _myTransform.GetComponent<Robot01GunRootAutoRotate>();
        _robotSoundControl = gameObject.GetComponent<RobotSoundControl>();
        _myRobot01BulletMaker = gameObject.GetComponent<Robot01BulletMaker>();
        _gunLerpTweenPoints = new Vector3[4];
        // Dividing by the parent's x scale keeps the slide the same size outside the parent. With
        // a parent scale of 0.034, gunScale is 2 and the points sit at ±1.8 local units, which is
        // ±0.0612 once scaled, the same as with a parent scale of 0.068.
        float gunScale = 0.068f / _gun01.transform.parent.localScale.x;
        Vector3 xAsisVector3 = new Vector3(0f, 0f, 1f);
        _gunLerpTweenPoints[0] = (xAsisVector3 * -0.9f) * gunScale;
        _gunLerpTweenPoints[1] = (xAsisVector3 * 0.9f) * gunScale;
        _gunLerpTweenPoints[2] = (xAsisVector3 * -0.9f) * gunScale;
        _gunLerpTweenPoints[3] = (xAsisVector3 * 0.9f) * gunScale;
    }
	
	
    private void Update()
    {
        // Runs before the kill and stun checks, so a hit or alarmed robot keeps snapping toward
        // the player even while stunned.
        if (_playBeaingHitAnimation || _myRobot01BulletMaker.isAlarmed())
        {
            animateLookAtPlayer();
        }
        // When this countdown ends, stun is blocked for a minimum delay, so the stun early-return
        // below stops applying while blockStunForSec is positive.
        if (_startCountTimeToBlockStun)
        {
            _countTimeToBlockStun -= Time.deltaTime;
            if (_countTimeToBlockStun <= 0)
            {
                _robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
                _startCountTimeToBlockStun = false;
            }
        }
        if (_robotControl.killed || (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0))
        {
            return;
        }
        if (robotCurrentState == RobotState.ATTACKING || iAmAlarmed )
        {
            _robotSoundControl.stopSoundAlt("RobotRotate");
            Vector3 vector3ToPlayer = new Vector3(_player.transform.position.x, _myTransform.position.y, _player.transform.position.z);
            // A destroyed scout transform compares equal to null in Unity, which ends the alarm.
            if (iAmAlarmed && alarmingScoutTransform == null)
            {
                iAmAlarmed = false;
            }
            
            // Leaving the gun root's turning range drops the async priority, sends the robot back
            // to WALKING and clears any alarm.
            if (!angleToShotIsInRange())
            {
                _asyncEnemyCallsController.removeFuncPriority(_myRobot01BulletMaker.getBinderAsyncFunc());
                robotCurrentState = RobotState.WALKING;
                iAmAlarmed = false;
                alarmingScoutTransform = null;
                return;
            }

            // Each frame the aim point moves a fraction (speed × deltaTime × 2) of the remaining
            // gap toward the player, held at gun-root height, so the gun eases in rather than
            // jumping.
            targetToLookAtVector3 = Vector3.Lerp(targetToLookAtVector3, vector3ToPlayer, AnimationInfo.Player.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED * Time.deltaTime * 2f);
            // While being hit, animateLookAtPlayer above has already turned the gun, so the barrel
            // tween and the smoothed LookAt are skipped.
            if (_playBeaingHitAnimation)
            {
                return;
            }
            updateGuns();
            _myTransform.LookAt(targetToLookAtVector3);
        }
        else if (_reactionTimeOnPlayerSpotted || _myRobot01BulletMaker.isAlarmed())
        {
            Vector3 vector3ToPlayer = new Vector3(_player.position.x, _myTransform.position.y, _player.position.z);

            if (!angleToShotIsInRange())
            {
                return;
            }
            // Reaction phase after being spotted: the same easing, but at 0.3 × the enemy rotate
            // speed, so this turn is slower than when attacking.
            targetToLookAtVector3 = Vector3.Lerp(targetToLookAtVector3, vector3ToPlayer, AnimationInfo.Enemy.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED * Time.deltaTime * 0.3f);
            _myTransform.LookAt(targetToLookAtVector3);
        }
        else if (!instantlyLookAtPlayer)
        {             
            // With nothing new to track, the gun keeps facing the last aim point.
            _myTransform.LookAt(targetToLookAtVector3);
        }
        else
        {
            // Every frame spent in this branch starts another one-second timer; the first to
            // finish clears instantlyLookAtPlayer.
            StartCoroutine("waitForSecondsBeforeTurnOffInstantlyLookAtPlayer", 1f);
            animateLookAtPlayer();
        }
    }

    /// <summary>
    /// True when the gun root can turn to face the player, with the player's position flattened to
    /// gun-root height.
    /// </summary>
    public bool angleToShotIsInRange()
    {
        Vector3 vector3ToPlayer = new Vector3(_player.transform.position.x, _myTransform.position.y, _player.transform.position.z);

        return _robot01gunRootAutoRotate.canRotateToTarget(vector3ToPlayer);
    }

    private void updateGuns()
    {
        // Barrels move only for 0.3 s after animateGuns; waitAndBackGunsToInitPos returns them
        // later.
        if(Time.time - _gunEnabledTime > 0.3f)
        {
            return;
        }
        _gunTweenTime += Time.deltaTime * 8;
        // |sin| of a phase that grows at 8 rad/s swings 0→1→0 every π/8 ≈ 0.39 s. gun02 uses 1 −
        // factor, so the two barrels move opposite ways: at phase π/2, gun01 is at point 1
        // (forward) and gun02 at point 2 (back).
        float lerpFactor = Mathf.Abs(Mathf.Sin(_gunTweenTime));
        _gun01.transform.localPosition = Vector3.Lerp(_gunLerpTweenPoints[0], _gunLerpTweenPoints[1], lerpFactor);
        _gun02.transform.localPosition = Vector3.Lerp(_gunLerpTweenPoints[2], _gunLerpTweenPoints[3], 1f - lerpFactor);
    }

    public void animateGuns()
    {
        _rightGun = !_rightGun;
        _gunEnabledTime = Time.time;
        // Stopping the coroutine by name first restarts the 1.5 s return delay from this shot.
        StopCoroutine("waitAndBackGunsToInitPos");
        StartCoroutine("waitAndBackGunsToInitPos");
    }

    protected override void handlePause(CustomEvent e)
    {        
        base.handlePause(e);
    }


    public void animateLookAtPlayer()
    {
        if (!angleToShotIsInRange())
        {
            return;
        }
        Vector3 vector3ToPlayer = new Vector3(_player.position.x, _myTransform.position.y, _player.position.z);
        // A fixed 0.8 per call, not scaled by frame time, so the gun reaches the player's bearing
        // within a few frames.
        _toLookAtVector3 = Vector3.Lerp(_toLookAtVector3, vector3ToPlayer, 0.8f);
        _myTransform.LookAt(_toLookAtVector3);
    }

    public override void onPlayerSpotted(bool isOn)
    {
        // Only a change of state is stored.
        if (_reactionTimeOnPlayerSpotted == isOn)
        {
            return;
        }
        _reactionTimeOnPlayerSpotted = isOn;
    }

    public void playTheSearhcModeSound()
    {
        _robotSoundControl.playSoundAlt("RobotRotate", -1, false, false, false, false);
    }

    public void playBeingHitAnimation()
    {
        _playBeaingHitAnimation = true;
        // Stun length comes from the water device's current level.
        StartCoroutine("waitForSecondsBeforeTurnOffBeingHitAnimation", DevicesLevelValues.WATER_STUN_TIME[DevicesLevelValues.WATER_DEVICE_LEVEL]);
    }

    public override void stunAfterHitByWind()
    {
        _playBeaingHitAnimation = true;
        StartCoroutine("waitForSecondsBeforeTurnOffBeingHitAnimation", DevicesLevelValues.WIND_DRAG_STUN_DURATION);
    }

    public void playBeingHitAnimationFireball()
    {
        _playBeaingHitAnimation = true;
        StartCoroutine("waitForSecondsBeforeTurnOffBeingHitAnimation", DevicesLevelValues.WATER_STUN_TIME[DevicesLevelValues.WATER_DEVICE_LEVEL]);
    }

    /// <summary>
    /// Earlier coroutines are not stopped, so when hits overlap, the first coroutine to end clears
    /// the flag.
    /// </summary>
    private IEnumerator waitForSecondsBeforeTurnOffBeingHitAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        _playBeaingHitAnimation = false;
    }

    private IEnumerator waitAndBackGunsToInitPos()
    {
        yield return new WaitForSeconds(1.5f);
        // Ten frames each halve the gap to the rest positions, leaving 1/1024 of it. Setting
        // instantlyLookAtPlayer cancels the return partway.
        for(int i = 0; i < 10; i++)
        {
            if(instantlyLookAtPlayer == true)
            {
                break;
            }
            _gun01.transform.localPosition = Vector3.Lerp(_gun01.transform.localPosition, _gunLerpTweenPoints[0], 0.5f);
            _gun02.transform.localPosition = Vector3.Lerp(_gun02.transform.localPosition, _gunLerpTweenPoints[2], 0.5f);
            yield return new WaitForEndOfFrame();
        }        
    }

    private IEnumerator waitForSecondsBeforeTurnOffInstantlyLookAtPlayer(float delay)
    {
        yield return new WaitForSeconds(delay);
        instantlyLookAtPlayer = false;
    }
}
