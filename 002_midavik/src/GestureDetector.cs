using UnityEngine;

/// <summary>
/// Recognises a swipe of the main input pointer: a press released within _MAX_SWIPE_TIME seconds
/// after moving at least a tenth of the screen height (divided by the swipe sensitivity). It then
/// dispatches "swipe" with the swipe's direction on the ground (Vector3, seen through the main
/// camera) and its duration in seconds (float). Call updateGestureDetector once a frame.
/// </summary>
public class GestureDetector : EventDispatcher
{
	public const string SWIPE = "swipe";

	private const float _MAX_SWIPE_TIME = 0.5f;
	private const float _MIN_SWIPE_SCREEN_FRACTION = 0.1f;

	private static float _swipeSensitivity = 1f;

	private bool _isTracking = false;
	private Vector2 _startPosition;
	private float _startTime;

	/// <summary>
	/// Higher values make shorter swipes count; values of 0 or below are ignored.
	/// </summary>
	public static void setSwipeSensitivity(float pSensitivity)
	{
		if (pSensitivity > 0f)
		{
			_swipeSensitivity = pSensitivity;
		}
	}

	public void updateGestureDetector()
	{
		InputPointer lPointer = GameplayInput.MainInputPointer;

		if (lPointer.down)
		{
			_isTracking = true;
			_startPosition = lPointer.currentPosition;
			_startTime = Time.time;
			return;
		}

		if (!lPointer.up || !_isTracking)
		{
			return;
		}
		_isTracking = false;

		Vector2 lDelta = lPointer.currentPosition - _startPosition;
		float lDuration = Time.time - _startTime;
		float lMinLength = Screen.height * _MIN_SWIPE_SCREEN_FRACTION / _swipeSensitivity;
		if (lDuration > _MAX_SWIPE_TIME || lDelta.magnitude < lMinLength)
		{
			return;
		}

		CustomEvent lEvent = new CustomEvent(SWIPE);
		lEvent.addData(toGroundDirection(lDelta));
		lEvent.addData(lDuration);
		dispatchEvent(lEvent);
	}

	private static Vector3 toGroundDirection(Vector2 pScreenDelta)
	{
		Vector3 lRight = Vector3.right;
		Vector3 lForward = Vector3.forward;
		Camera lCamera = Camera.main;
		if (lCamera != null)
		{
			lRight = lCamera.transform.right;
			lRight.y = 0;
			lForward = Vector3.Cross(lRight, Vector3.up);
		}
		Vector3 lDirection = lRight.normalized * pScreenDelta.x + lForward.normalized * pScreenDelta.y;
		lDirection.y = 0;
		return lDirection.normalized;
	}
}
