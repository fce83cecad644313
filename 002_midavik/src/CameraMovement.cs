/*
 * Moves the camera after the player at the global offset CameraValues.DISTANCE and keeps it
 * looking at the player. Each frame, Update runs one of two follow modes, chosen by
 * GameGlobalVariables.SWITCH_CAM, and snaps the view whenever that flag changes. The dead-zone
 * mode holds its target on an anchored player position until the player strays past
 * MAX_DISTANCE_BEFORE_CHANGE_CAMERA_DELTA. The third-person mode follows the player directly.
 * While ZOOM_IS_ON is set, the dead-zone mode stops, and the zoom tween callbacks clear the flags
 * that hand control back. initLinearFuncBoundaries loads a polyline on the x–z plane, and
 * checkIfCameraDoesntIntersectBoundaries tests a move against it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraMovement : MonoBehaviour
{
	/// <summary>
	/// Smoothing time for SmoothDamp in the dead-zone follow. The zoom-in callback also waits
	/// smoothValue + 0.2 s, which is 0.25 s at the default.
	/// </summary>
	public  float smoothValue = 0.05f;
	private bool smoothOn = true;

	private Transform _playerTransform;
	private Vector3 _velocity;
	public GridControl gridControl;
	
	private Vector3 _lastPlayerPositionBeforeChangeCameraDelta;
	
	private bool _turnOnShake;
	private float _shakeTime;
	private bool _onRight;
    private ContextPausingManager _contextPausingManager;
    private BulletMaker _bulletMaker;

	List<BoundOfCamera> _cameraBundaries;

	PlayerAnimationControl _playerAnimControl;

	/// <summary>
	/// One boundary segment: the line through two consecutive points and its x range [smaller x,
	/// larger x].
	/// </summary>
	private struct BoundOfCamera
	{
		public FLinearFunc linearFunc;
		public Vector2 domain;
	}

	/// <summary>
	/// SWITCH_CAM as seen last frame, so Update re-aims only on a change. Starting true means a
	/// false flag re-aims on the first frame.
	/// </summary>
	bool _prevState = true;
	
	private static CameraMovement _meInstance;
	/// <summary>
	/// Cached after the first call that finds the component. The component is looked up on the main
	/// camera root, so the result is null while that object has none.
	/// </summary>
	public static CameraMovement getInstance() {
		if (_meInstance == null) {
			_meInstance = CameraSelection.getMainCameraRoot().gameObject.GetComponent<CameraMovement>();
		}
		
		return _meInstance;
	}

	// Use this for initialization
	void Start ()
	{	
		_playerAnimControl = PlayerAnimationControl.getInstance();
		_cameraBundaries = new List<BoundOfCamera>();
		transform.Find("_camInternal").gameObject.camera.transparencySortMode = TransparencySortMode.Orthographic;

        _contextPausingManager = ContextPausingManager.getInstance();
        _bulletMaker = BulletMaker.getInstance();

		_playerTransform = Main.GetPlayer().transform;
		if (_playerTransform != null) {
			_velocity = Vector3.zero;
			_lastPlayerPositionBeforeChangeCameraDelta = VectorTools.cloneVector3(_playerTransform.position, 0, 0, 0);
		}

		GameGlobalVariables.CameraValues.DISTANCE		= GamePlay.CameraInfo.CAMERA_DISTANCE_FROM_PLAYER;
	}

	public void
	initAnglesFor3rdPerson() {
	}

	void OnDestroy() {
		gridControl 			= null;

        _contextPausingManager  = null;
        _bulletMaker            = null;

		_cameraBundaries.Clear();
		_cameraBundaries 		= null;
	}
	
	public void
	updatePlayer(Transform playerValue)
	{
		_playerTransform = playerValue;
		GameGlobalVariables.CameraValues.DISTANCE		= GamePlay.CameraInfo.CAMERA_DISTANCE_FROM_PLAYER;
		updateCameraLookAt();
	}
	
	/// <summary>
	/// Snaps straight to player + DISTANCE and aims at the player, with no smoothing. Does nothing
	/// while zoom is on, so the zoom tween keeps the camera.
	/// </summary>
	public void
	updateCameraLookAt()
	{
		if (!GameGlobalVariables.MenuElements.ZOOM_IS_ON)
		{
			transform.position = _playerTransform.position + GameGlobalVariables.CameraValues.DISTANCE;
			transform.LookAt(_playerTransform.position);
		}
	}
	
	public void
	onCompleteTweenAnimationZoomOut()
	{
		GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED		= true;
	}

	/// <summary>
	/// Hands control back after zooming. Resumes play unless a menu element other than "menuZoom"
	/// is on, resets fire and lights, and clears ZOOM_IS_ON at once. ZOOM_IN_OR_OUT_FINISHED is set
	/// only when the timer fires.
	/// </summary>
	public void 
	onCompleteTweenAnimationZoomIn()
	{
		if (!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuZoom"))
		{	
			_contextPausingManager.pauseOnZoomOut(false);
		}
		_bulletMaker.switchFire(false, false, false, true, true);
		EnvironmentSettings.adjustLightsToCurrentSettings();
		FTimer.createTimer(smoothValue + 0.2f).addEventListener("e_timer_complete", onCompleteZoomOut);					
		GameGlobalVariables.MenuElements.ZOOM_IS_ON		= false;		
		_playerAnimControl.FinishedRunning();
	}

	private void 
	onCompleteZoomOut(CustomEvent e)
	{
		GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED	= true;
	}
	
	/// <summary>
	/// Builds one segment per pair of consecutive points, so n points give n−1 segments and fewer
	/// than two give none. For example, (0,0),(4,2),(1,5) give domains [0,4] and [1,4].
	/// </summary>
	public void
	initLinearFuncBoundaries(Vector2[] pPoints) {
		_cameraBundaries = new List<BoundOfCamera>();
		for (int i = 1; i < pPoints.Length; i++) {
			BoundOfCamera boundOfCam = new BoundOfCamera();
			boundOfCam.linearFunc = new FLinearFunc(pPoints[i - 1], pPoints[i]);
			boundOfCam.domain.x = pPoints[i - 1].x > pPoints[i].x ? pPoints[i].x : pPoints[i - 1].x;
			boundOfCam.domain.y = pPoints[i - 1].x > pPoints[i].x ? pPoints[i - 1].x : pPoints[i].x;
			_cameraBundaries.Add(boundOfCam);
		}
	}

	/// <summary>
	/// Projects the player and pTarget onto x–z and tests that segment against every boundary.
	/// Returns true when none is hit or when no boundaries are set.
	/// </summary>
	public bool
	checkIfCameraDoesntIntersectBoundaries(Vector3 pTarget) {
		if (_cameraBundaries == null || _cameraBundaries.Count == 0) {
			return true;
		}

		Vector2 targetPosition = new Vector2(pTarget.x, pTarget.z);
		Vector2 range = Vector2.zero;

		Vector2 closestCrossPoint;
		float closestRadiusCrossPoint = 1000000f;
		float distanceBetweenPoints = 0;
		bool intersect = false;

		Vector2 currPosition = new Vector2(_playerTransform.position.x, _playerTransform.position.z);
		range.x = currPosition.x < targetPosition.x ? currPosition.x : targetPosition.x;
		range.y = currPosition.x > targetPosition.x ? currPosition.x : targetPosition.x;
		
		FLinearFunc currentFunc 	= new FLinearFunc(currPosition, targetPosition);
		
		float 		yWorldHighest 	= CameraSelection.getMainCamera().WorldToViewportPoint(vec2tovec3(currPosition)).y;
		foreach (BoundOfCamera boundOfCam in _cameraBundaries) {
			
			if (boundOfCam.linearFunc.vectorIntersectFunc(currentFunc, boundOfCam.domain, currPosition, 6.84f)) {
				closestCrossPoint 	= boundOfCam.linearFunc.getCrossPoint(currentFunc);
				// Crossings whose viewport y is above the player's are skipped, so only crossings
				// at or below the player on screen count.
				if(yWorldHighest < CameraSelection.getMainCamera().WorldToViewportPoint(vec2tovec3(closestCrossPoint)).y)
					continue;
				distanceBetweenPoints = Vector2.Distance(currPosition, closestCrossPoint);
				if (distanceBetweenPoints < closestRadiusCrossPoint) {
					closestRadiusCrossPoint = distanceBetweenPoints;
				}
				intersect = true;
			}
		}
		return !intersect;
	}

	private Vector3 vec2tovec3(Vector2 lV2, float lYValue = 0) {
		return new 	Vector3(lV2.x, lYValue, lV2.y);
	}
	
	void Update()
	{
		if (!GameGlobalVariables.SWITCH_CAM)
		{
			trackPlayerMovements();
		}
		else
		{
			trackPlayerMovementsIn3rdPerson();
		}		

		if (_prevState != GameGlobalVariables.SWITCH_CAM) {
			updateCameraLookAt();
		}

		_prevState = GameGlobalVariables.SWITCH_CAM;
	}

	private void 
	trackPlayerMovementsIn3rdPerson() {
		if (!GameGlobalVariables.MAY_PLAY && !GameGlobalVariables.AFTER_PREPARE_POPUP)
		{
			updateCameraLookAt();
		}
		
		Vector3 targetPosition = setTargetPositionIn3rdPerson();
		transform.position   = Vector3.SmoothDamp(transform.position, targetPosition, ref _velocity, 0.04f);
		// The look-at point is pushed past the player along the flattened offset: with DISTANCE
		// (0,10,-10) it is player + (0,0,DEBUG_DISTANCE).
		Vector3 dist 		 = GameGlobalVariables.CameraValues.DISTANCE;
		dist.y			    = 0;
		transform.LookAt(_playerTransform.position - dist.normalized * GameGlobalVariables.CameraValues.DEBUG_DISTANCE);
	}

	private Vector3 
	setTargetPositionIn3rdPerson() {

		Vector3 targetPosition = GameGlobalVariables.CameraValues.DISTANCE + _playerTransform.position;
		return targetPosition;
	}
	
	private void 
	trackPlayerMovements() {
		// Before play is allowed and outside the post-popup state, the camera also snaps to the
		// player every frame.
		if (!GameGlobalVariables.MAY_PLAY && !GameGlobalVariables.AFTER_PREPARE_POPUP)
		{
			updateCameraLookAt();
		}
		
		if (GameGlobalVariables.MenuElements.ZOOM_IS_ON)
		{
			return;
		}
		
		Vector3 targetPosition;
		// DISTANCE is added to both sides and cancels, so this compares anchor and player. With a
		// limit of 2 and the anchor at the origin, a player at (2.5,0,0) re-anchors, while one at
		// (1.5,0,0) leaves the target alone.
		if(Vector3.Distance(_lastPlayerPositionBeforeChangeCameraDelta + GameGlobalVariables.CameraValues.DISTANCE, _playerTransform.position + GameGlobalVariables.CameraValues.DISTANCE) > GamePlay.CameraInfo.MAX_DISTANCE_BEFORE_CHANGE_CAMERA_DELTA)
		{
			targetPosition = _playerTransform.position + GameGlobalVariables.CameraValues.DISTANCE;
			_lastPlayerPositionBeforeChangeCameraDelta = VectorTools.cloneVector3(_playerTransform.position, 0, 0, 0);
		}
		else
		{
			targetPosition = _lastPlayerPositionBeforeChangeCameraDelta + GameGlobalVariables.CameraValues.DISTANCE;
		}
				
		if (_turnOnShake)
		{
			// Sideways step is _shakeTime/340 while more than 3 s remain, then _shakeTime/40: 4 s
			// left gives about 0.012, and 1 s gives 0.025. _onRight flips each frame to alternate
			// the side.
			_shakeTime -= Time.deltaTime;
			if (_onRight)
			{
				_onRight = false;
				transform.position -= transform.right * _shakeTime / (_shakeTime > 3 ? 340 : 40);
				updateCameraLookAt();				
			}
			else
			{
				_onRight = true;
				transform.position += transform.right * _shakeTime / (_shakeTime > 3 ? 340 : 40);
				updateCameraLookAt();				
			}
		}
		
		if (smoothOn)
			transform.position	= Vector3.SmoothDamp(transform.position, targetPosition, ref _velocity, smoothValue);
		else
			transform.position = targetPosition;
			
	}
	
	/// <summary>
	/// A call during a shake only resets _shakeTime; the running coroutine still ends the shake
	/// after its first delay. For example, shake for 2 s, call with 5 at 1 s, and the shake still
	/// ends at 2 s.
	/// </summary>
	public void
	turnShakeForSeconds(float delay)
	{
		_shakeTime = delay;
		if (_turnOnShake) return;
        StartCoroutine("startShake", delay);
	}
	
	private System.Collections.IEnumerator
	startShake(float delay)
	{
		_turnOnShake = true;
        yield return new WaitForSeconds(delay);
        _turnOnShake = false;
    }
}
