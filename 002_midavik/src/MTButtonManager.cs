/*
 * Turns single-finger touches into press and release calls on MTButton objects. A touch that
 * begins on a button makes it the current one. When that touch ends, the button is told whether
 * the finger lifted over the same object, and a cancelled touch reports false.
 */
using UnityEngine;

public class MTButtonManager : MonoBehaviour {

	static bool _initialize = false;
	private GameObject _currentButton;
	/// <summary>
	/// Only the instance that set the static flag clears it on destroy, so a rejected duplicate
	/// cannot reset it.
	/// </summary>
	private bool _owner = false;

	private void Awake()
	{
		if(_initialize == false)
		{
			_initialize = true;
			_owner = true;
		}
		else
		{
			throw new UnityException("Button manager already existed");
		}
		_currentButton = null;
	}
	
	void OnDestroy() 
	{
		if(_owner)
		{
			_initialize = false;
		}
		_currentButton = null;
	}

	
	void Update () 
	{
		// Zero or several simultaneous touches are ignored entirely, including their end phases.
		if (Input.touchCount != 1) return;
		Touch touch = Input.touches[0];
		if(touch.phase == TouchPhase.Began)
		{
			begin(touch.position);
		}
		else if(touch.phase == TouchPhase.Ended)
		{
			end(touch.position);
		}
		else if(touch.phase == TouchPhase.Canceled)
		{
			cancel();
		}
	}
	
	void begin(Vector3 position)
	{
		_currentButton = getTouchedObject(position);
		
		if(_currentButton != null)
		{
			_currentButton.GetComponent<MTButton>().onTouchBegan();
		}
		
	}
	
	void end(Vector3 position)
	{
		GameObject touched = getTouchedObject(position);
		if(_currentButton != null)
		{
			if(touched == _currentButton)
			{	
				_currentButton.GetComponent<MTButton>().onTouchEnded(true);
			}	
			else
			{
				_currentButton.GetComponent<MTButton>().onTouchEnded(false);
			}
			_currentButton = null;
		}
	}
	
	void cancel()
	{
		if(_currentButton != null)
		{
			_currentButton.GetComponent<MTButton>().onTouchEnded(false);
			_currentButton = null;
		}
	}
	
	GameObject getTouchedObject(Vector3 position)
	{
		
		Camera camera = CameraSelection.getMainCamera();
		if(camera == null)
		{
			return null;
		}
		
		//Make sure the Main Camera has Transparency set to 2 (TransparencySortMode)
		camera.transparencySortMode = TransparencySortMode.Orthographic;
		
		Ray ray = camera.ScreenPointToRay(position);
		RaycastHit hit;
		// Only the nearest hit counts; if it lacks MTButton, no button underneath it is returned.
		if(Physics.Raycast(ray, out hit, int.MaxValue))
		{
			if(hit.collider != null && hit.collider.gameObject.GetComponent<MTButton>() != null)
			{
				return hit.collider.gameObject;
			}
			else 
			{
				return null;
			}
		}
		
		return null;
	}
}
