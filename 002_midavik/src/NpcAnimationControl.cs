/*
 * Drives an NPC's animation and facing each frame from the isRuning and isCharging flags, the
 * open-menu state and an optional nearby machine. Awake and Start cache components and the rounded
 * start tile, and initMachine links the nearest machine tile. When not running or charging, the
 * NPC works its machine while it stands on its start tile and idles elsewhere. The "freed"
 * animation blocks all of this until its counted-down length runs out. runToVector3Position moves
 * the NPC one tile with iTween, and onCompleteTweenAnimation reports arrival back to NPCControl.
 */
using UnityEngine;
public class NpcAnimationControl : MonoBehaviour
{
	[HideInInspector]
	public string myStartPositionString;
	[HideInInspector]
	public bool isRuning;
	[HideInInspector]
	public bool isCharging;
	private MBInteractiveObject _mbInteractiveObject;
	[HideInInspector]
	public Transform myTransform;
	private Animation _myAnimation;
	private float _animationHurraLength;
	private Vector3 _toLookAtVector3 = new Vector3 (0f, 0f, 0f);
	[HideInInspector]
	public Vector3 targetToLookAtVector3 = new Vector3 (0f, 0f, 0f);
	private NPCControl _npcControl;
	private NPCMachineControl _myMachineControl;
	private bool _hasMachine;
	private Vector3 _myMachineVector3;
	private int[] _myStartPosition;
	private float _countChangeTheIdleAnimation = AnimationInfo.NPC.COUNT_TO_THE_NEXT_IDLE_ANIMATION;
	private void Awake ()
	{
		_mbInteractiveObject = gameObject.transform.root.gameObject.GetComponent<MBInteractiveObject> ();
		_npcControl = GetComponent<NPCControl> ();
	}
	private void Start ()
	{
		myStartPositionString = transform.position.ToString ();
		myTransform = GetComponent<Transform> ();
		_myAnimation = myTransform.Find ("NPCRoot").GetComponent<Animation> ();
		// The first look target is a random point up to 2 units off on X and Z, so NPCs don't all
		// face the same way.
		_toLookAtVector3 = myTransform.position + new Vector3 (Random.Range (-2f, 2f), 0f, Random.Range (-2f, 2f));
		_countChangeTheIdleAnimation = Random.Range (1f, AnimationInfo.NPC.COUNT_TO_THE_NEXT_IDLE_ANIMATION);
		_myStartPosition = new int[2];
		// The start tile is kept as rounded X/Z, so iAmAtStartPosition compares tiles, not exact
		// positions.
		_myStartPosition [0] = MathTools.getRoundedInt (transform.position.x);
		_myStartPosition [1] = MathTools.getRoundedInt (transform.position.z);
	}
	private void Update ()
	{
		if (_myAnimation.IsPlaying ("freed")) {
			// The stored clip length drops at twice real time, so a 3 s "freed" clip gives up
			// control after about 1.5 s.
			_animationHurraLength -= Time.deltaTime * 2f;
		}
		if (_animationHurraLength > 0f) {
			return;
		}
		// While any menu is open the NPC idles, its machine animation is stopped and the look
		// target is not updated.
		if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn ("anyMenu")) {
			playAnimation (_countChangeTheIdleAnimation < 15f ? "idle" : "idle", 1f, AnimationInfo.NPC.ANIMATION_FADE_SPEED, false);
			if (_myMachineControl) {
				_myMachineControl.turnOnOffAnimation (false);
			}
			return;
		}
		_countChangeTheIdleAnimation -= Time.deltaTime;
		if (_countChangeTheIdleAnimation <= 0f) {
			_countChangeTheIdleAnimation = Random.Range (1f, AnimationInfo.NPC.COUNT_TO_THE_NEXT_IDLE_ANIMATION);
		}
		if (!isRuning && !isCharging) {
			if (_hasMachine && iAmAtStartPosition ()) {
				_myMachineControl.turnOnOffAnimation (true);
				bool isAnimationOnlyFor1 = false;
				// Machines with ID 299 or 698 use "machine1"; every other machine uses "machine2"
				// and has its own animation time kept in step with the NPC's clip.
				if (_myMachineControl.myID == 299 || _myMachineControl.myID == 698) {
					isAnimationOnlyFor1 = true;
				}
				playAnimation (isAnimationOnlyFor1 ? "machine1" : "machine2", 1f, AnimationInfo.NPC.ANIMATION_FADE_SPEED, true);
				if (!isAnimationOnlyFor1) {
					_myMachineControl.setAnimationTime (_myAnimation ["machine2"].time);
				}
				// A fixed fraction per frame, not scaled by deltaTime, eases the facing toward the
				// machine.
				_toLookAtVector3 = Vector3.Lerp (_toLookAtVector3, _myMachineVector3, AnimationInfo.NPC.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED);
			}
			else {
				if (_hasMachine) {
					_myMachineControl.turnOnOffAnimation (false);
				}
				playAnimation (_countChangeTheIdleAnimation < 15f ? "idle" : "idle", 1f, AnimationInfo.NPC.ANIMATION_FADE_SPEED, false);
				_toLookAtVector3 = Vector3.Lerp (_toLookAtVector3, targetToLookAtVector3, AnimationInfo.NPC.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED);
			}
		}
		else {
			if (!isCharging) {
				if (_hasMachine) {
					_myMachineControl.turnOnOffAnimation (false);
				}
				playAnimation ("run", 0.9f, AnimationInfo.NPC.ANIMATION_FADE_SPEED, true);
				_toLookAtVector3 = Vector3.Lerp (_toLookAtVector3, targetToLookAtVector3, AnimationInfo.NPC.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED);
			}
			else {
				if (_hasMachine) {
					_myMachineControl.turnOnOffAnimation (false);
				}
				// While charging, the look target is not updated, so the NPC keeps its last
				// facing.
				playAnimation ("shocked", 1f, AnimationInfo.NPC.ANIMATION_FADE_SPEED, true);
			}
		}
		// Runs every frame once the hurra and menu checks have passed, using the look target eased
		// in the branches above.
		myTransform.LookAt (_toLookAtVector3);
	}
	public bool iAmAtStartPosition ()
	{
		if (_myStartPosition [0] == MathTools.getRoundedInt (transform.position.x)) {
			if (_myStartPosition [1] == MathTools.getRoundedInt (transform.position.z)) {
				return true;
			}
		}
		return false;
	}
	public void initMachine ()
	{
		int tileXNumber = MathTools.getRoundedInt (transform.position.x);
		int tileZNumber = MathTools.getRoundedInt (transform.position.z);
		int tileLevel = _mbInteractiveObject.getLevel ();
		GroundLevel myGL = LevelGridControl.getInstance ().getGroundLevel (tileLevel);
		// A first entry of -1 means no machine tile was found, and _hasMachine stays false.
		int[] machinePositions = GFTools.findClossestAnyTileAroundThisTile (tileXNumber, tileZNumber, tileLevel, PropertiesController.IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_ALL, gameObject, 1);
		if (machinePositions [0] != -1) {
			_hasMachine = true;
		}
		if (_hasMachine) {
			Transform theMachine = myGL.getGameObject (machinePositions [0], machinePositions [1]).transform;
			_myMachineControl = theMachine.gameObject.GetComponent<NPCMachineControl> ();
			if (_myMachineControl != null && _npcControl != null) {
				_npcControl.assignedMachine = _myMachineControl;
			}
			// The machine point takes the NPC's own height, so LookAt only turns it about the
			// vertical axis.
			_myMachineVector3 = new Vector3 (theMachine.position.x, transform.position.y, theMachine.position.z);
			transform.LookAt (_myMachineVector3);
			_myMachineControl.lookAtThisNPC (transform.position);
			_myMachineControl.myNPCGameObject = this.gameObject;
		}
	}
	public void runToVector3Position (int[] newPosition, bool isStoping = false)
	{
		_npcControl.confirmThatIsOnTileCenter (false);
		// Each offset is +0.5, -0.5 or 0 in the direction of travel, so the NPC looks half a tile
		// past the destination: moving from x 3 to x 4 gives a look target at x 4.5.
		float offsetX = (((newPosition [0] - MathTools.getRoundedInt (myTransform.position.x)) == 0) ? 0f : ((newPosition [0] - MathTools.getRoundedInt (myTransform.position.x)) > 0 ? 0.5f : -0.5f));
		float offsetZ = (((newPosition [1] - MathTools.getRoundedInt (myTransform.position.z)) == 0) ? 0f : ((newPosition [1] - MathTools.getRoundedInt (myTransform.position.z)) > 0 ? 0.5f : -0.5f));
		targetToLookAtVector3 = new Vector3 (newPosition [0] + offsetX, myTransform.position.y, newPosition [1] + offsetZ);
		Vector3 p = new Vector3 (newPosition [0], myTransform.position.y, (float)newPosition [1]);
		// The tween name includes the start position string, and on completion iTween calls
		// onCompleteTweenAnimation on this GameObject by name.
		iTween.MoveTo (this.gameObject, iTween.Hash (new object[] {"name", "moveNpc" + myStartPositionString, "time", GamePlay.NPC.NPCRUNSPEED, "easetype", iTween.EaseType.linear, "position", p, "oncomplete", "onCompleteTweenAnimation"
		}));
	}
	private void onCompleteTweenAnimation ()
	{
		_npcControl.confirmThatIsOnTileCenter (true);
	}
	public void playHurraAnimation ()
	{
		playAnimation ("freed", 1f, AnimationInfo.NPC.ANIMATION_FADE_SPEED, false);
		// The full clip length is stored here; Update counts it down and defers everything else
		// while it is positive.
		_animationHurraLength = _myAnimation ["freed"].length;
	}
	public void rewindAnimation ()
	{
		_myAnimation ["machine1"].time = 5f;
		_myAnimation ["machine2"].time = 0f;
		// Sample applies the new clip times to the pose at once, without waiting for the next
		// animation update.
		_myAnimation.Sample ();
	}
	public float getTheHurraAnimationLenght ()
	{
		return _animationHurraLength;
	}
	public void playAnimation (string animationName, float speed, float fadeSpeed, bool isLoop)
	{
		if (isLoop) {
			// The wrap mode is set on the whole Animation component before the crossfade, not only
			// on the named clip.
			_myAnimation.wrapMode = WrapMode.Loop;
		}
		else {
			_myAnimation.wrapMode = WrapMode.ClampForever;
		}
		_myAnimation [animationName].speed = speed;
		_myAnimation.CrossFade (animationName, fadeSpeed);
		_myAnimation.Play ();
	}
	public void setToLookAtVector3 (Vector3 newToLookAtVector3)
	{
		Vector3 newVect = new Vector3 (newToLookAtVector3.x, myTransform.position.y, newToLookAtVector3.z);
		// Y is replaced by the NPC's height, and the step is scaled by deltaTime, unlike the
		// fixed-fraction easing in Update.
		_toLookAtVector3 = Vector3.Lerp (_toLookAtVector3, newVect, AnimationInfo.NPC.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED * Time.deltaTime);
	}
	public void turnOffMachine ()
	{
		if (_hasMachine) {
			_myMachineControl.turnOnOffAnimation (false);
		}
	}
}
