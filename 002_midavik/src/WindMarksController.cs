/*
 * Drives a wind-marks UI prefab with a WindArrows child and a WindCrosshair child, each pulsed by
 * its TweenScale. getMarksController takes an instance from GameObjectFactory, parents it under a
 * static container that is found by name and cached, and resets its scale. Callers then show or
 * hide each mark and place the whole prefab by setting its UIAnchor pixel offset from a world
 * position. The children and the anchor are looked up lazily and cached, and clean hides both
 * marks and drops the cached child references.
 */
using UnityEngine;
using Garravel;

public class WindMarksController : FMonoBehaviour
{
	private Transform _windArrowMarks;

	private Transform _windCrosshairMark;

	private UIAnchor _uiAnchor;

	private static Transform _windMarksContainer;

	public Transform windArrowMarks
	{
		get
		{
			return _windArrowMarks;
		}
	}

	public Transform windCrosshairMark
	{
		get
		{
			return _windCrosshairMark;
		}
	}

	private void Start()
	{
		// For pooled objects, the lookups in initStart are not run from Start.
		if (!isPooled())
		{
			initStart();
		}
	}

	public override void initStart()
	{
		if (_windArrowMarks == null)
		{
			_windArrowMarks = getWindArrowMarks();
		}
		if (_windCrosshairMark == null)
		{
			_windCrosshairMark = getWindCrosshairMark();
		}
		if (_uiAnchor == null)
		{
			_uiAnchor = getUIAnchor();
		}
	}

	private void startPulsating(Transform pT, float pDuration)
	{
		if (pT == null)
		{
			return;
		}
		TweenScale ts = pT.gameObject.GetComponent<TweenScale>();
		ts.enabled = true;
		// Scale ping-pongs between 0.7 and 0.4, with one leg every pDuration seconds. The mark
		// must carry a TweenScale, because the result is used without a null check.
		ts.from = new Vector3(0.7f, 0.7f, 0.7f);
		ts.to = new Vector3(0.4f, 0.4f, 0.4f);
		ts.style = UITweener.Style.PingPong;
		ts.duration = pDuration;
	}

	public void activateTransformWithPulseDuration(Transform pT, float pDuration)
	{
		if (!(pT == null))
		{
			pT.gameObject.SetActive(true);
			startPulsating(pT, pDuration);
		}
	}

	private void stopPulsating(Transform pT)
	{
		if (pT == null)
		{
			return;
		}
		TweenScale ts = pT.gameObject.GetComponent<TweenScale>();
		ts.enabled = false;
	}

	public void deactivateTransform(Transform pT)
	{
		if (!(pT == null))
		{
			stopPulsating(pT);
			pT.gameObject.SetActive(false);
		}
	}

	private UIAnchor getUIAnchor()
	{
		if (_uiAnchor == null)
		{
			_uiAnchor = base.transform.GetComponent<UIAnchor>();
		}
		return _uiAnchor;
	}

	public Transform getWindArrowMarks()
	{
		if (_windArrowMarks == null)
		{
			// The child named WindArrows must exist, since .transform is read from the Find result
			// without a check.
			_windArrowMarks = base.transform.Find("WindArrows").transform;
		}
		return _windArrowMarks;
	}

	public Transform getWindCrosshairMark()
	{
		if (_windCrosshairMark == null)
		{
			_windCrosshairMark = base.transform.Find("WindCrosshair").transform;
		}
		return _windCrosshairMark;
	}

	private static Transform getWindMarksContainer()
	{
		if (_windMarksContainer == null)
		{
			GameObject go = Main.FindGameObject("WindMarksContainer");
			if (go != null)
			{
				_windMarksContainer = go.transform;
			}
			else
			{
				// Nothing is cached when the container is missing, so the next call searches
				// again. The prefab is then parented at the scene root.
				return null;
			}
		}
		return _windMarksContainer;
	}

	public static WindMarksController getMarksController()
	{
		GameObject go = GameObjectFactory.getGameObject(PrefabEnum.WIND_MARKS);
		WindMarksController wMC = go.GetComponent<WindMarksController>();
		_windMarksContainer = getWindMarksContainer();
		go.transform.parent = _windMarksContainer;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		return wMC;
	}

	public void updatePositionAccordingToCameraAndPosition(Camera pCam, Vector3 pPos)
	{
		if (pCam == null)
		{
			return;
		}
		UIAnchor anchor = getUIAnchor();
		if (!(anchor == null))
		{
			// WorldToScreenPoint gives pixels from the bottom-left with depth in z. Converting to
			// Vector2 drops z, and the x and y become the anchor's pixel offset.
			Vector2 pixelPos = pCam.WorldToScreenPoint(pPos);
			anchor.pixelOffset = pixelPos;
		}
	}

	public void clean()
	{
		deactivateTransform(getWindArrowMarks());
		deactivateTransform(getWindCrosshairMark());
		// Clearing the cached children makes the next getter or initStart call find them again.
		_windArrowMarks = null;
		_windCrosshairMark = null;
	}
}
