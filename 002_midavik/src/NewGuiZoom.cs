/*
 * Toggles the gameplay camera between its normal view and a zoomed-out view, and lets a single
 * pointer drag the zoomed-out camera across the level inside a convex hull. Update reads the
 * CameraZoomOut button through a set of global flags. SwitchZoom then starts an iTween that moves
 * the camera root 12 units backward or forward along its view direction, and it updates global
 * flags, fog and sounds. While ZOOM_IS_ON is set, zoomMouseMovements starts and ends drags, and
 * translateAccordingToMovements moves the camera root horizontally by the pointer delta, clamped
 * to the hull built by initLinearFuncBoundaries. The instance is cached statically by getInstance
 * and cleared by Clean.
 */
using UnityEngine;
using System;

public class NewGuiZoom : MonoBehaviour
{
	private SoundControl _soundControl;
	private Transform _cameraTransform;
	private bool _zoomOutIsPressed;
	private bool _zoomDraging;
	
	private BulletMaker _bulletMaker;
	private PlayerAnimationControl _playerGridControl;
	private ContextPausingManager _contextPausingManager;
	private GridControl _gridControl;
	
	private const float MAXIMUM_DISTANCE_Z = 35.0f;
	private const float MINIMUM_DISTANCE_Z = 8.0f;
	
	/// <summary>
	/// How far, in world units, the camera moves along its forward axis for each zoom.
	/// </summary>
	private const float CAMERA_ZOOM_OUT_DISTANCE = 12.0f;
		
	/// <summary>
	/// Computed when zooming out, so that the zoomed-out camera position plus this offset equals
	/// the player's position. Clamping that sum to the hull keeps the panned view bounded relative
	/// to the player.
	/// </summary>
	private Vector3 _offsetBetweenPlayerAndZoomedCamera;
	private Transform _playerTransform;
	
	[HideInInspector] public bool blockZoom;
	
	private Vector3 _fixedCursorPosition;
	private Vector3 _zoomInFinalPos;
	private Vector3 _zoomOutFinalPos;
	
	public float sensitive = 0.006f;	
	
	private float _defaultFogStart;
	private float _defaultFogEnd;
	private Vector2 _mouseCurrentPosition;
	
	/// <summary>
	/// Stays null until initLinearFuncBoundaries runs, and panning clips against it.
	/// </summary>
	private Garravel.ParametricLine2D[] _convexHull;
	
	#region struct
	private struct BoundOfCamera
	{
		public FLinearFunc linearFunc;
		public Vector2 domain;
	}
	#endregion
	
	private static NewGuiZoom _meInstance = null;
	
	/// <summary>
	/// Searches only while a main camera exists, and it returns null if none exists or no
	/// NewGuiZoom is in the scene.
	/// </summary>
	public static NewGuiZoom getInstance()
	{
		if (null == _meInstance && Camera.main != null)
		{
			_meInstance = (NewGuiZoom) GameObject.FindObjectOfType(typeof(NewGuiZoom));
		}
		
		return _meInstance;
	}
	
	public static void SetActive(bool active)
	{
		// Does nothing until getInstance has cached an instance.
		if (null != _meInstance)
			_meInstance.transform.parent.gameObject.SetActive(active);
	}
	
	// Use this for initialization
	void Start () 
	{
		// Expects a GameObject named "Player" in the scene.
		_playerTransform	  = GameObject.Find("Player").transform;
		_gridControl          = GridControl.getInstance();
		_playerGridControl    = PlayerAnimationControl.getInstance();
		
		_contextPausingManager = ContextPausingManager.getInstance();
		_bulletMaker           = BulletMaker.getInstance();
		_soundControl          = SoundControl.getInstance();
	}
	
	/// <summary>
	/// Divides x and z by the full 3D length and leaves y unchanged. For example, (3, 4, 0) becomes
	/// (0.6, 4, 0). A zero vector returns zero.
	/// </summary>
	private Vector3 customNormalize(Vector3 pV)
	{
		float vmag = pV.magnitude;
		
		if (vmag == 0)
		{
			return Vector3.zero;
		}
		
		pV.x = pV.x/vmag;
		pV.z = pV.z/vmag;
       
        return pV;
	}
	
	/// <summary>
	/// Places a 2D point on the XZ plane at the given height.
	/// </summary>
	private Vector3 vec2tovec3(Vector2 lV2, float lYValue = 0f)
	{
		return new Vector3(lV2.x, lYValue, lV2.y);	
	}
	
	#region Normal cam Translating
	
	void OnDestroy()
	{
		_soundControl     = null;
	    _cameraTransform  = null;
		
		_bulletMaker           = null;
		_playerGridControl     = null;
		_contextPausingManager = null;
		_gridControl		   = null;
    }
	
	void Update()
	{
		// The root of the main camera is what gets moved. It is resolved here because the camera
		// may not exist yet at Start.
		if (Camera.main != null && _cameraTransform == null)
		{
			_cameraTransform = Camera.main.transform.root;
		}
		
		if(GameGlobalVariables.Tutorial.BLOCK_ZOOM_OUT)
			
			return;
		
		if(blockZoom) return;
		// A button press zooms only when the game is running, not over, past the prepare popup,
		// not in drag mode, and the player has energy.
		if ((Input.GetButtonDown("CameraZoomOut")) && !GameGlobalVariables.GAME_OVER
		 	&& (!GameGlobalVariables.STOP_THE_GAME)
			&& GameGlobalVariables.AFTER_PREPARE_POPUP && (!GameGlobalVariables.IS_IN_DRAG_MODE))
		{
			if (GameGlobalVariables.LevelStats.playerHas0Energy()) {
				return;
			}
			
			if (GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED)
			{
				updateGameOnZoomPressed();
			}
        }
		
		// Drag state is handled only after the zoom tween has finished.
		if (GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED && GameGlobalVariables.MenuElements.ZOOM_IS_ON)
        {
           	zoomMouseMovements();
        }
		
		if (!GameGlobalVariables.MenuElements.ZOOM_IS_ON)
		{
			return;	
		}

		translateAccordingToMovements();
	}
	
	private void translateAccordingToMovements()
	{
		// Panning happens only during an active drag.
		if (GameplayInput.MainInputPointer.active && _zoomDraging)
		{
			Vector2 nowMousePosition  = GameplayInput.MainInputPointer.currentPosition;
			
			//wektor porównujący odległość poprzednich punktów 
			Vector2 deltaNowPreMousePosition = (_mouseCurrentPosition - nowMousePosition);
			// Moves under 5 pixels are skipped without updating the stored position, so slow drags
			// build up until they pass the threshold.
			if (deltaNowPreMousePosition.magnitude < 5.0f) {
				return;
			}
			
			_mouseCurrentPosition = nowMousePosition;
			
			// The sensitivity is scaled to a 768-pixel-high screen. For example, at 1536 pixels
			// high the factor is 0.003.
			float factor = (sensitive * (768.0f / Screen.height));
			
			deltaNowPreMousePosition.x *= factor;
			deltaNowPreMousePosition.y *= factor;

			Vector3 xF = xCoordinateOfCameraZoomTranslate(deltaNowPreMousePosition);


			xF = zCoordinateOfCameraZoomTranslate(xF, deltaNowPreMousePosition);
			
			Vector3 computed = xF + _offsetBetweenPlayerAndZoomedCamera;
			
			// The clamp is applied to the camera position plus the offset. The camera is then
			// placed back by subtracting the offset.
			Vector2 cameraClamping = Garravel.MathUtils.ClipToConvexHull2D(new Vector2(computed.x, computed.z), _convexHull);
			computed.x = cameraClamping.x;
			computed.z = cameraClamping.y;
			
			_cameraTransform.position = computed - _offsetBetweenPlayerAndZoomedCamera;
		}
	}
	
	private void zoomMouseMovements()
	{
		if(!GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED)
			return;
		
		if (GameGlobalVariables.MenuElements.ZOOM_IS_ON)
		{
			// The world point under the cursor is refreshed every frame and passed to the drag
			// cursor.
			_fixedCursorPosition = ScreenWorldTools.getWorldPointOnMeshFromScreenEveryLayer(GridControl.gameMousePositionV2);

			// A drag starts only with a single pointer.
			if (GameplayInput.MainInputPointer.down && GameplayInput.InputPointers.Count <= 1)
			{
			    _zoomDraging = true;
				_mouseCurrentPosition  = GameplayInput.MainInputPointer.currentPosition;
				_gridControl.switchCursorTexture(true, _fixedCursorPosition);
		    }
	       else if (_zoomDraging)
			{
				// The drag ends when the pointer is released or lost, or when a second pointer
				// appears.
				if (GameplayInput.MainInputPointer.up || !GameplayInput.MainInputPointer.active || GameplayInput.InputPointers.Count > 1)
				{
					_zoomDraging = false;
					_gridControl.switchCursorTexture(false, Vector3.zero);
				}
			}
		}
		else if (GameplayInput.MainInputPointer.active)
		{
			_zoomDraging = false;
			_gridControl.switchCursorTexture(false, Vector3.zero);
		}
	}
	#endregion
	
	#region tranlating
	
	private Vector3 xCoordinateOfCameraZoomTranslate(Vector2 pVectorDelta)
	{
		
		// A horizontal axis perpendicular to the camera's up vector. If that up vector points
		// straight up, the cross product is zero and x deltas do not move the camera.
		Vector3 axleX = Vector3.Cross(_cameraTransform.up, Vector3.up).normalized;
		
		Vector3 xF = _cameraTransform.position + (axleX * (-pVectorDelta.x));
		
		return xF;
	}
	
	private Vector3 zCoordinateOfCameraZoomTranslate(Vector3 pPos, Vector2 pVectorDelta)
	{
		// The horizontal axis perpendicular to the camera's right vector, which takes the y delta.
		Vector3 axleZ = Vector3.Cross(_cameraTransform.right, Vector3.up).normalized;
		
		Vector3 xF =  ( axleZ * (pVectorDelta.y)) + pPos;

		return xF;
	}
	
	#endregion
	
	#region bound of camera methods
	
	/// <summary>
	/// An empty vertex array leaves the existing hull untouched.
	/// </summary>
	public void createBoundaryColliders(Vector2[] pVertices)
	{
        if (pVertices.Length == 0) {
            return;
        }
		
		initLinearFuncBoundaries(pVertices);
	}
	
    /// <summary>
    /// Event handler that expects a Vector2[] at data index 0.
    /// </summary>
    void createBoundariesAfterTime(CustomEvent e)
    {
		initLinearFuncBoundaries((Vector2[])e.getDataAt(0));
		
    }
	
    public void resetOnRestart()
    {
        ForceZoomIn();
    }
	
	#endregion
	
	private void updateGameOnZoomPressed()
	{
		if(GameGlobalVariables.Tutorial.BLOCK_ZOOM_OUT)
			return;
		
		if(blockZoom) return;
		if(!GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED)
			return;
		
		SwitchZoom();
	}
	
	
	
	#region private methods
	/// <summary>
	/// Clears ZOOM_IN_OR_OUT_FINISHED, so Update and the Try methods refuse another toggle until it
	/// is set true again. The method flips the zoom state and tweens the camera over 0.5 seconds,
	/// ignoring timescale.
	/// </summary>
	private void SwitchZoom()
	{
		GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED = false;
		_soundControl.playSound("btnEnter",false);
		_zoomOutIsPressed = !_zoomOutIsPressed;
		GameGlobalVariables.PLAYER_IS_AIMING = false;
		GameGlobalVariables.MAY_PLAY_BUTTON_LOCK = _zoomOutIsPressed;
		// Stops either running tween before starting the new one.
		iTween.StopByName("zoomOut");
		iTween.StopByName("zoomIn");
		
		if (_zoomOutIsPressed)
			{
	        GameGlobalEventDispatcher.Instance.dispatchEvent("gameplayZoomOut");
			GameGlobalVariables.MenuElements.ZOOM_IS_ON = true;
			
			if (!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuZoom"))
			{
				_contextPausingManager.pauseOnZoomOut(true);
			}
			
			// Saves the fog distances that adjustFog offsets from.
			_defaultFogStart = RenderSettings.fogStartDistance;
			_defaultFogEnd   = RenderSettings.fogEndDistance;
			
			// Only linear fog is adjusted, so other fog modes are turned off when zooming out.
			if(RenderSettings.fogMode != FogMode.Linear)
				RenderSettings.fog = false;
			
			// Zooming out measures the distance from the start position, and zooming in measures
			// it from the zoomed-out position. adjustFog uses these positions to track progress.
			_zoomInFinalPos  = _cameraTransform.position - (_cameraTransform.forward * CAMERA_ZOOM_OUT_DISTANCE);
			_zoomOutFinalPos = _cameraTransform.position;
			
			_offsetBetweenPlayerAndZoomedCamera = _playerTransform.position - _cameraTransform.position 
				+ (_cameraTransform.forward * CAMERA_ZOOM_OUT_DISTANCE);
			
			iTween.MoveTo(_cameraTransform.gameObject, iTween.Hash(
    			"name",      "zoomOut",
    			"time",      0.5f, 
    			"easetype",  iTween.EaseType.easeOutSine, 
    			"position",  _cameraTransform.position - (_cameraTransform.forward * CAMERA_ZOOM_OUT_DISTANCE),
				"ignoretimescale", true,
    			"onComplete","onCompleteTweenAnimationZoomOut"));
			
			_bulletMaker.turnOffSounds();
		}
		else
		{
			GameGlobalEventDispatcher.Instance.dispatchEvent("gameplayZoomIn");
			
			_playerGridControl.playAnimation(1, 1.0f, 2.0f, true, false, false, AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);
			// Subtracting forward times -12 moves the camera 12 units forward, which reverses the
			// zoom-out.
			_zoomOutFinalPos = _cameraTransform.position - _cameraTransform.forward * -CAMERA_ZOOM_OUT_DISTANCE;
			_zoomInFinalPos  = _cameraTransform.position;
			
			iTween.MoveTo(_cameraTransform.gameObject, iTween.Hash(
    			"name",      "zoomIn",
    			"time",      0.5f, 
    			"easetype",  iTween.EaseType.easeOutSine, 
    			"position",  _cameraTransform.position - _cameraTransform.forward * -CAMERA_ZOOM_OUT_DISTANCE,
				"ignoretimescale", true,
    			"onComplete","onCompleteTweenAnimationZoomIn"));
		}
		
		_zoomDraging = false;
	}
	#endregion
	
	#region boarders
	/// <summary>
	/// Builds the convex hull that bounds the camera movement.
	/// </summary>
	/// <param name='pPoints'>
	/// Punkty
	/// </param>
	public void initLinearFuncBoundaries(Vector2[] pPoints)
	{
		_convexHull = Garravel.MathUtils.GetConvexHull2D(pPoints);
	}
	#endregion
	
	/// <summary>
	/// Shifts linear fog by the distance the camera has traveled in the tween. Halfway through a
	/// zoom-out, 6 units are added. Halfway through a zoom-in, 12 - 6 = 6 units are added, dropping
	/// to 0 at the end.
	/// </summary>
	void adjustFog(CustomEvent e)
	{
		if(RenderSettings.fogMode != FogMode.Linear)
			return;

		float dist;
		
		if (_zoomOutIsPressed)
		{
			dist  = Vector3.Distance(_zoomOutFinalPos, _cameraTransform.position);
			RenderSettings.fogStartDistance = _defaultFogStart + dist;
			RenderSettings.fogEndDistance = _defaultFogEnd + dist;
		}
		else
		{
			dist  = Vector3.Distance(_zoomInFinalPos, _cameraTransform.position);
			RenderSettings.fogStartDistance = _defaultFogStart + (CAMERA_ZOOM_OUT_DISTANCE - dist);
			RenderSettings.fogEndDistance = _defaultFogEnd + (CAMERA_ZOOM_OUT_DISTANCE - dist);
		}
	}
	
	/// <summary>
	/// Drops the cached instance, so the next getInstance call searches the scene again.
	/// </summary>
	public static void Clean()
	{
		_meInstance = null;
	}
	
	#region tester
	public bool IsZoomedIn{
		get{
			return !_zoomOutIsPressed;
		}
	}
	
	/// <summary>
	/// Bypasses every gate in the Try methods and Update and switches directly whenever the camera
	/// is zoomed out.
	/// </summary>
	private void ForceZoomIn()
	{
		if(_zoomOutIsPressed)
			SwitchZoom();
	}
	
	/// <summary>
	/// No-op when already zoomed in. Otherwise it applies the same flag checks as the button path,
	/// except the energy check, before switching.
	/// </summary>
	public void TryZoomIn(){
		if(!_zoomOutIsPressed)
			return;
		
		if(GameGlobalVariables.Tutorial.BLOCK_ZOOM_OUT)
			return;
		if(GameGlobalVariables.STOP_THE_GAME)
			return;
		if(!GameGlobalVariables.AFTER_PREPARE_POPUP)
			return;
		if(GameGlobalVariables.GAME_OVER)
			return;
		if(GameGlobalVariables.IS_IN_DRAG_MODE)
			return;
		if(blockZoom)
			return;
		
		if(GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED)
			updateGameOnZoomPressed();
	}
	
	/// <summary>
	/// Mirror of TryZoomIn. It switches only when currently zoomed in.
	/// </summary>
	public void TryZoomOut(){
		if(_zoomOutIsPressed)
			return;
			
		if(GameGlobalVariables.Tutorial.BLOCK_ZOOM_OUT)
			return;
		if(GameGlobalVariables.STOP_THE_GAME)
			return;
		if(!GameGlobalVariables.AFTER_PREPARE_POPUP)
			return;
		if(GameGlobalVariables.GAME_OVER)
			return;
		if(GameGlobalVariables.IS_IN_DRAG_MODE)
			return;
		if(blockZoom)
			return;
		
		if(GameGlobalVariables.ZOOM_IN_OR_OUT_FINISHED)
			updateGameOnZoomPressed();
	}
	#endregion
}
