/*
 * Drives a trap robot that stays disguised as a solid object until it is alarmed or hit. Start
 * hides the trap mesh and collider and picks the reveal clip by the bullet maker's id. It also
 * finds the pivot to rotate, either a "lookAtObject" child or a per-id path, makes sure a rotate
 * component exists, and stops the animation. Update reveals the trap by playing the clip once.
 * While the clip plays, it swaps the meshes and enables the collider, then clears the hidden flag
 * once 85% of the clip has elapsed. After that the pivot turns toward the player on the horizontal
 * plane, except while a hit or stun flag is set. The hit methods set that flag, and a delayed
 * coroutine clears it.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Robot01SpringAnimationControl : IRobotAnimationControl
{
	private RobotSoundControl _robotSoundControl;

	private Robot01SpringBulletMaker _myRobot01SpringBulletMaker;

	private string _rememberedAnimationName;

	private Robot01SpringGunRootAutoRotate _robot01SpringGunRootAutoRotate;

	public Vector3 targetToLookAtVector3;

	public bool instantlyLookAtPlayer;

	private Vector3 _toLookAtVector3;

	[HideInInspector]
	public bool iAmAlarmed;

	[HideInInspector]
	public Transform alarmingScoutTransform;

	private string _myAnimationName;

	private float _countTimeToActivate;

	private MeshRenderer _solidObjectMesh;

	private SkinnedMeshRenderer _trapMesh;

	private void Start()
	{
		initBase("NULL", true);
		// The collider stays off while disguised and is switched on when the reveal clip starts.
		if (base.collider != null)
		{
			base.collider.enabled = false;
		}
		_solidObjectMesh = RecursionTools.findChildOfNameOfType<MeshRenderer>(base.gameObject, "default", false);
		_trapMesh = base.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		_solidObjectMesh.enabled = true;
		_trapMesh.enabled = false;
		_myRobot01SpringBulletMaker = base.gameObject.GetComponent<Robot01SpringBulletMaker>();
		switch (_myRobot01SpringBulletMaker.getMyId())
		{
		case 1015:
			_myAnimationName = "trap_rock_interactive";
			break;
		case 1016:
		case 1025:
		case 1026:
			_myAnimationName = "trap_barrel_interactive";
			break;
		case 1017:
			_myAnimationName = "trap_trunk_interactive";
			break;
		case 1064:
			_myAnimationName = "trap_empty_trunk_interactive";
			break;
		case 1066:
			_myAnimationName = "trap_tree_interactive01";
			break;
		case 1080:
			_myAnimationName = "trap_coral_1_interactive02";
			break;
		case 1081:
			_myAnimationName = "trap_2_coral_interactive";
			break;
		case 1082:
			_myAnimationName = "trap_coral_3_interactive01";
			break;
		case 1083:
		case 1084:
			_myAnimationName = "trap_plastic_barrel_interactive";
			break;
		case 1085:
		case 1086:
		case 1087:
		case 1088:
			_myAnimationName = "trap_turtle02";
			break;
		case 1231:
		case 1232:
		case 1233:
			_myAnimationName = "trap_anim";
			break;
		}
		// A child named "lookAtObject" takes priority. Only when none exists is the pivot chosen
		// by interactive-object id.
		_myTransform = RecursionTools.findChildOfNameOfType<Transform>(base.transform.root.gameObject, "lookAtObject", true);
		if (_myTransform == null)
		{
			_myTransform = getLookAtObjectAccordingToType();
		}
		_robot01SpringGunRootAutoRotate = RecursionTools.findChildOfType<Robot01SpringGunRootAutoRotate>(base.gameObject, true);
		if (_robot01SpringGunRootAutoRotate == null)
		{
			// With no rotate component among the children, one is added to the pivot so
			// angleToShotIsInRange always has a target to ask.
			_robot01SpringGunRootAutoRotate = _myTransform.gameObject.AddComponent<Robot01SpringGunRootAutoRotate>();
		}
		_robotSoundControl = base.gameObject.GetComponent<RobotSoundControl>();
		_myAnimation = RecursionTools.findChildOfType<Animation>(base.transform.root.gameObject, true);
		// Stopped so the reveal clip does not play until Update asks for it.
		_myAnimation.Stop();
	}

	private void Update()
	{
		if (_playBeaingHitAnimation || _myRobot01SpringBulletMaker.isAlarmed())
		{
			if (_myRobot01SpringBulletMaker.iAmHidden)
			{
				_myRobot01SpringBulletMaker.iMayBeShoot = true;
				playAnimation(_myAnimationName, 1f, 0.1f);
				// Zero means the countdown has not been set yet. For a 2 s clip it becomes 1.7 s.
				// After it expires it is set to 777, so it is never recomputed.
				if (_countTimeToActivate == 0f)
				{
					_countTimeToActivate = _myAnimation[_myAnimationName].length * 0.85f;
				}
			}
			else
			{
				animateLookAtPlayer();
			}
		}
		if (_myAnimation.IsPlaying(_myAnimationName))
		{
			// The enabled solid mesh marks the first playing frame, so the swap and shield effect
			// happen only once.
			if (_solidObjectMesh.enabled)
			{
				_robotControl.showShieldEffect();
				_solidObjectMesh.enabled = false;
				_trapMesh.enabled = true;
				if (base.collider != null)
				{
					base.collider.enabled = true;
				}
			}
			_countTimeToActivate -= Time.deltaTime;
			if (_countTimeToActivate <= 0f)
			{
				// A large value keeps this branch from firing again while the clip finishes.
				_countTimeToActivate = 777f;
				_myRobot01SpringBulletMaker.iAmHidden = false;
			}
		}
		if (!_myRobot01SpringBulletMaker.iAmHidden)
		{
			// The player position is flattened to the pivot's height, so turning stays horizontal.
			Vector3 vector = new Vector3(_player.transform.position.x, _myTransform.position.y, _player.transform.position.z);
			// The per-id factor is a fixed fraction per frame, not scaled by Time.deltaTime.
			targetToLookAtVector3 = Vector3.Lerp(targetToLookAtVector3, vector, GamePlay.Enemy.ROBOT01_SPRING_TURN_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.myID)]);
			// While stunned, the target still tracks the player but the pivot is not rotated, so
			// it snaps toward the updated target when the stun ends.
			if (_playBeaingHitAnimation)
			{
				return;
			}
			targetToLookAtVector3.y = _myTransform.position.y;
			_myTransform.LookAt(targetToLookAtVector3);
		}
	}

	/// <summary>
	/// Ids with no case return null. Those objects rely on the "lookAtObject" child found in Start.
	/// This switch reads the id from MBInteractiveObject, not from the bullet maker.
	/// </summary>
	private Transform getLookAtObjectAccordingToType()
	{
		switch (GetComponent<MBInteractiveObject>().interactiveObject.getId())
		{
		case 1080:
			return base.transform.root.Find("robot").Find("rotation_Dummy");
		case 1081:
			return base.transform.root.Find("robot").Find("Rotation_Dummy");
		case 1083:
		case 1084:
			return base.transform.root.Find("robot").Find("Dummy001").Find("Rotate_Dummy");
		case 1085:
		case 1086:
		case 1087:
		case 1088:
			return base.transform.root.Find("robot").Find("Bone002").Find("Rotation_Dummy");
		case 1082:
			return base.transform.root.Find("robot").Find("Rotation_Dummy");
		case 1064:
			return base.transform.root.Find("robot").Find("Rotation_dummy");
		case 1066:
			return base.transform.root.Find("robot").Find("Rotation_Bone");
		case 1231:
			return base.transform.root.Find("robot/rotation_Dummy");
		case 1232:
			return base.transform.root.Find("robot/rotation_Dummy");
		case 1233:
			return base.transform.root.Find("robot/rotation_Dummy");
		default:
			return null;
		}
	}

	private static void initPaths()
	{
	}

	private bool angleToShotIsInRange()
	{
		Vector3 pLookAtPosition = new Vector3(_player.transform.position.x, _myTransform.position.y, _player.transform.position.z);
		return _robot01SpringGunRootAutoRotate.canRotateToTarget(pLookAtPosition);
	}

	public void animateGuns()
	{
	}

	public void animateLookAtPlayer()
	{
		if (!angleToShotIsInRange())
		{
			return;
		}
		Vector3 pLookAtPosition = new Vector3(_player.position.x, _myTransform.position.y, _player.position.z);
		_toLookAtVector3 = Vector3.Lerp(_toLookAtVector3, pLookAtPosition, AnimationInfo.Enemy.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED * Time.deltaTime * 3f);
	}

	public override void onPlayerSpotted(bool isOn)
	{
		// Stores the spotted state only when it changes.
		if (_reactionTimeOnPlayerSpotted != isOn)
		{
			_reactionTimeOnPlayerSpotted = isOn;
		}
	}

	public void playTheSearhcModeSound()
	{
		_robotSoundControl.playSoundAlt("RobotRotate", -1, false, false, false, false);
	}

	public override void stunAfterHitByWind()
	{
		// Stun lasts for the wind-drag duration.
		_playBeaingHitAnimation = true;
		StartCoroutine("waitForSecondsBeforeTurnOffBeingHitAnimation", DevicesLevelValues.WIND_DRAG_STUN_DURATION);
	}

	public void playBeingHitAnimation()
	{
		_playBeaingHitAnimation = true;
		// Stun length is indexed by the current water device level.
		StartCoroutine("waitForSecondsBeforeTurnOffBeingHitAnimation", DevicesLevelValues.WATER_STUN_TIME[DevicesLevelValues.WATER_DEVICE_LEVEL]);
	}

	public void playBeingHitAnimationFireball()
	{
		_playBeaingHitAnimation = true;
		// Uses the same water-level stun duration as playBeingHitAnimation.
		StartCoroutine("waitForSecondsBeforeTurnOffBeingHitAnimation", DevicesLevelValues.WATER_STUN_TIME[DevicesLevelValues.WATER_DEVICE_LEVEL]);
	}

	/// <summary>
	/// Started by name through StartCoroutine, so the string there must match this method name.
	/// Overlapping hits each start their own coroutine, and the first to finish clears the flag.
	/// </summary>
	private IEnumerator waitForSecondsBeforeTurnOffBeingHitAnimation(float delay)
	{
		yield return new WaitForSeconds(delay);
		_playBeaingHitAnimation = false;
	}

	private IEnumerator waitForSecondsBeforeTurnOffInstantlyLookAtPlayer(float delay)
	{
		yield return new WaitForSeconds(delay);
		instantlyLookAtPlayer = false;
	}

	public void playAnimation(string animationName, float speed, float fadeSpeed)
	{
		// Once mode plays the clip a single time. CrossFade blends into it over fadeSpeed seconds
		// at the given speed.
		_myAnimation.wrapMode = WrapMode.Once;
		_myAnimation[animationName].speed = speed;
		_myAnimation.CrossFade(animationName, fadeSpeed);
	}
}
