/*
 * Shows popups one at a time from a list kept sorted by ascending priority, so the lowest priority
 * number is shown first. Popups are added inactive under a keeper child object. StartPopups finds
 * the scene container and, if nothing is showing, calls next, which moves the first entry into the
 * container and runs the show coroutine. HideLastPopup runs hide, which tweens out, destroys the
 * popup and calls next again until the list is empty. A BoxCollider sized to the camera view is
 * enabled on the container while a popup is up, and an optional overlay child is toggled with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MTPopupManager : MonoBehaviour 
{
	public GameObject[] prefabs;
	public string containerName = "-popups";
	public bool isOverlay = true;
	public string overlayName = "overlay";
	
	private bool _isPopup = false;
	private PopupInfo _currentPopup;
	
	private GameObject _container = null;
	private GameObject _keeper = null;
	private Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
	
	private GameObject _overlay = null;
	private BoxCollider _blocker;
	
	struct PopupInfo
	{
		public GameObject popup;
		public int priority;
	}
	
	private class SortPopups : IComparer<PopupInfo>
	{
		public int Compare(PopupInfo one, PopupInfo two)
		{
			if(one.priority > two.priority)
			{
				return 1;
			}
			else if(one.priority < two.priority)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}
	/// <summary>
	/// Sorted after every AddPopup; index 0 is the next popup to show.
	/// </summary>
	private List<PopupInfo> _popups = new List<PopupInfo>();
	// Use this for initialization
	void Awake () 
	{
		foreach(GameObject prefab in prefabs)
		{
			// Prefab names must be unique: Dictionary.Add throws on a duplicate name.
			_prefabs.Add(prefab.name, prefab);
		}
		_keeper = new GameObject("-PopupsKeeper");
		_keeper.transform.parent = gameObject.transform;
	}

	void OnLevelWasLoaded(){
		checkPopupContainer();
	}

	void OnDestroy()
	{
		RemoveAll();
		Destroy(_keeper);
		_keeper = null;
		_prefabs.Clear();
		_prefabs = null;
	}
	
	public GameObject CreatePopup(string name)
	{
		GameObject prefab;
		if(_prefabs.TryGetValue(name, out prefab))
		{
			return GameObjectFactory.InstantiateWithDebug(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
		}
		return null;
	}
	
	public void AddPopup(GameObject popup, int priority)
	{
		if(popup.tag != "popup")
		{
			throw new UnityException("Wrong game object type");
		}
		// Queued popups stay inactive and parked under the keeper at its origin until next moves
		// one into the container.
		popup.SetActive(false);
		popup.transform.parent = _keeper.transform;
		popup.transform.localPosition = Vector3.zero;
		PopupInfo info;
		info.priority = priority;
		info.popup = popup;
		_popups.Add(info);
		// Sorting after each insert keeps index 0 the lowest priority; adding priorities 2, 0, 1
		// yields the order 0, 1, 2.
		_popups.Sort(new SortPopups());
	}
	
	public void AddPopup(GameObject popup)
	{
		AddPopup(popup, 0);
	}
	
	public void RemoveAll()
	{
		foreach(PopupInfo popup in _popups)
		{
			Destroy(popup.popup);
		}
		_popups.Clear();
	}
	
	public void RemovePopup(GameObject popup)
	{
		foreach(PopupInfo p in _popups)
		{
			if(p.popup == popup)
			{
				Destroy(p.popup);
				_popups.Remove(p);
				break;
			}
		}
	}
	
	public void Reset()
	{
		// Removes the current popup at once, with no tween or delegate calls, and does not advance
		// to the next queued popup.
		Destroy(_currentPopup.popup);
		_popups.Remove(_currentPopup);
		_isPopup = false;
		if(_blocker != null)
		{
			_blocker.enabled = false;
		}
		this.overlay = false;
	}
	
	public void ShowPopup(GameObject popup, int priority)
	{
		AddPopup(popup, priority);
		StartPopups();
	}
	
	public void ShowPopup(GameObject popup)
	{
		ShowPopup(popup, 0);
	}
	
	public void HideLastPopup()
	{
		if(_currentPopup.popup != null)
		{
			StartCoroutine(hide());
		}
	}
	
	public void StartPopups()
	{
		if(_container == null)
		{
			checkPopupContainer();
		}
		// Nothing starts when a popup is already up, the list is empty, or no container was found.
		if(_isPopup == false && _popups.Count > 0 && _container != null) next();
	}
	
	public void Pause()
	{
	}
	
	public void Resume()
	{
	}
	
	private void checkPopupContainer()
	{
		Camera mainCamera = CameraSelection.getMainCamera();
		
		if(mainCamera == null || _container != null){
			return;
		}

		//Make sure the Main Camera has Transparency set to 2 (TransparencySortMode)
		mainCamera.transparencySortMode = TransparencySortMode.Orthographic;
		
		
		_container = Main.FindGameObject(containerName);
		if(_container != null)
		{
			float height = 0;
			float width = 0;
			// Orthographic view size comes from orthographicSize: size 5 at aspect 1.5 gives
			// height 10 and width 15.
			if(mainCamera.isOrthoGraphic)
			{
				height = mainCamera.orthographicSize * 2;
				width = height * mainCamera.aspect;
			}
			else
			{
				// For a perspective camera the view is measured at the container's depth along the
				// camera forward axis, from the bottom-left to the top-right viewport corner, then
				// enlarged by 10%.
				float dist = Vector3.Dot(_container.transform.position - mainCamera.transform.position, mainCamera.transform.forward);
				Vector3 leftCorner = mainCamera.transform.InverseTransformPoint(mainCamera.ViewportToWorldPoint(new Vector3(0, 0, dist)));
				Vector3 rightCorner = mainCamera.transform.InverseTransformPoint(mainCamera.ViewportToWorldPoint(new Vector3(1, 1, dist)));
				Vector3 size = leftCorner - rightCorner;
				width = Mathf.Abs(size.x * 1.1f);
				height = Mathf.Abs(size.y * 1.1f);
			}

			_blocker = _container.AddComponent<BoxCollider>();
			if(isOverlay)
			{
				_overlay = _container.transform.FindChild(overlayName).gameObject;
			}
			// Dividing by the container's scale turns the world size into collider-local size;
			// width 15 at scale 2 becomes 7.5.
			width /= _container.transform.localScale.x;
			height /= _container.transform.localScale.y;

			_blocker.size = new Vector3(width, height, 1);
			_blocker.enabled = false;
			this.overlay = false;
		}
	}
	
	private void next()
	{
		_isPopup = true;
		overlay = true;
		_currentPopup = _popups[0];
		GameObject popup = _currentPopup.popup;
		popup.SetActive(true);
		Vector3 scale = popup.transform.localScale;
		Vector3 position = popup.transform.localPosition;
		Quaternion rotation = popup.transform.localRotation;
		popup.transform.parent = _container.transform;
		// Local scale and rotation read before reparenting are written back after it, and local z
		// is set to 0 within the container.
		popup.transform.localPosition = new Vector3(position.x, position.y, 0);
		popup.transform.localScale = scale;
		popup.transform.localRotation = rotation;
		StartCoroutine(show(popup));
	}
	
	private IEnumerator show(GameObject popup)
	{
		MTTween popupTween = popup.GetComponent<MTTween>();
		MTPopupDelegate popupDelegate = popup.GetComponent<MTPopupDelegate>();
		MTPopup popupComponent = popup.GetComponent<MTPopup>();
		_blocker.enabled = true;
		if(popupComponent)
		{
			popupComponent.popupManager = this;
		}
		if(popupDelegate != null && popupDelegate.onPopupStartIn != null)
		{
			popupDelegate.onPopupStartIn(popup);
		}
		if(popupTween != null)
		{
			popupTween.TweenIn();
			// Without an MTTween the popup appears at once and onPopupStartEnd runs in the same
			// frame.
			yield return new WaitForSeconds(popupTween.tweenTime);
		}
		_blocker.center = new Vector3(0, 0, _blocker.size.z);
		if(popupDelegate != null && popupDelegate.onPopupStartEnd != null)
		{
			popupDelegate.onPopupStartEnd(popup);
		}
	}
	
	private IEnumerator hide()
	{
		MTTween popupTween = _currentPopup.popup.GetComponent<MTTween>();
		MTPopupDelegate popupDelegate = _currentPopup.popup.GetComponent<MTPopupDelegate>();
		if(popupDelegate != null && popupDelegate.onPopupFinishIn != null)
		{
			popupDelegate.onPopupFinishIn(_currentPopup.popup);
		}
		if(popupTween != null)
		{
			popupTween.TweenOut();
			yield return new WaitForSeconds(popupTween.tweenTime);
		}
		_blocker.center = new Vector3(0, 0, -_blocker.size.z);
		this.overlay = false;
		_blocker.enabled = false;
		if(popupDelegate != null && popupDelegate.onPopupFinishEnd != null)
		{
			popupDelegate.onPopupFinishEnd(_currentPopup.popup);
		}
		// Only after the delegate callbacks is the popup removed and destroyed, then the next
		// queued one is shown, so popups play back to back.
		_popups.Remove(_currentPopup);
		Destroy(_currentPopup.popup);
		_currentPopup.popup = null;
		if(_popups.Count > 0)
		{
			next();
		}
		else
		{
			_isPopup = false;
		}
	}

	public Vector3 position
	{
		get { return _container.transform.position; }
		set { _container.transform.position = value; }
	}
	
	public Quaternion rotation
	{
		get { return _container.transform.rotation; }
		set { _container.transform.rotation = value; }
	}
	
	
	/// <summary>
	/// Reads false when no overlay child was found; writes are ignored unless isOverlay is set and
	/// the child exists.
	/// </summary>
	public bool overlay
	{
		get
		{
			if(_overlay == null)
			{
				return false;
			}
			return  _overlay.activeInHierarchy;
		}
		set
		{
			if(_overlay != null && isOverlay)
			{
				_overlay.SetActive(value);
			}
		}
	}
}
