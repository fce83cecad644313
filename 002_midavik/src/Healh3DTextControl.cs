/*
 * Keeps an NGUI health label, created under the shared bars container, placed over this object,
 * and shows it only while it is on screen and recently updated. Setup waits one frame after Awake,
 * then builds the label and measures its bounds. Each enabled bar joins a static list. The first
 * Update of a frame projects every listed bar into container space and pushes overlapping ones
 * apart, and each bar then eases toward its own pushed offset. changeHpProgress shows the bar,
 * restarts its four-second hide timer and passes on health and shield figures.
 */
using System.Collections;
using System.Collections.Generic;
using Garravel;
using Garravel.NGUI;
using UnityEngine;

public class Healh3DTextControl : IHealthBar
{
	private GameObject _healthPrefab;
	private GameObject _healthObject;
	private Transform _cameraTarget;
	private UIAnchor _anchor;
	private IRemoteHealthBar _remoteHealthBar;
	private HybridType _iconType = HybridType.NONE;
	private GameElement _gameElement;
	private int _amountOfStars;

	/// <summary>
	/// Label bounds in container-local space: the center's offset from the pivot, the half-size,
	/// and the half-diagonal used as a cheap circle test before the box test.
	/// </summary>
	private Vector2 _boundsCenter;
	private Vector2 _extentSize;
	private float _radius;

	private Transform _transform;
	/// <summary>
	/// _position is this frame's projected spot in container space, _balancedPosition the copy
	/// moved while balancing, _targetBalanceOffset their difference, and _balanceOffset the
	/// smoothed offset that is actually applied.
	/// </summary>
	private Vector2 _position;
	private Vector2 _balanceOffset;
	private Vector2 _targetBalanceOffset;
	private Vector2 _balancedPosition;
	private float _balanceOffsetUpdateTime;
	/// <summary>
	/// Screen distance from the label's center to its corner; the pivot may sit this far past a
	/// screen edge before the bar counts as outside.
	/// </summary>
	private float _offScreenMargin;
	private bool _isOutsideScreen;

	private void Awake()
	{
		// Stays disabled, so Update does not run, until showHealthBar finds the bar on screen;
		// setup runs on the next frame through fStart.
		enabled = false;
		FTimer.createNextFrameTimer(fStart);
	}

	private void fStart()
	{
		_transform = transform;
		customStart();
	}

	private void customStart()
	{
		// blue picks the human prefab and adds RemoteHealthBarHumans to it; otherwise the prefab's
		// own IRemoteHealthBar component is used.
		if (!blue)
		{
			initHealthText();
		}
		else
		{
			_healthPrefab = (GameObject) Resources.Load("nGUIHealthBar/nGUIHumanHealthbar/Label");
			_cameraTarget = LazySingleton<GameplayHelathBarsContainer>.Instance.gameObject.transform;
			// With this callback set, later facebookFriendTexture2D assignments reach the new bar;
			// the check below applies a texture that was assigned earlier.
			_actionOnSetFbTexture = actionOnSetFbTexture;
			_healthObject = GameObjectFactory.InstantiateWithDebug(_healthPrefab) as GameObject;
			_healthObject.transform.SetParentWithoutLoosingLocalTransforms(_cameraTarget);
			_anchor = _healthObject.GetComponent<UIAnchor>();
			_remoteHealthBar = _healthObject.AddComponent<RemoteHealthBarHumans>();
			if (facebookFriendTexture2D != null)
			{
				actionOnSetFbTexture();
			}

			PrepareHealthObjectHelper();
		}

		// The bar starts hidden at full health, showing the root GameElement's current shield.
		_gameElement = gameObject.transform.root.gameObject.GetComponent<GameElement>();
		_remoteHealthBar.Hide();
		_remoteHealthBar.UpdateHealthBar((int)_gameElement.maxHealth, (int)_gameElement.maxHealth, (int)_gameElement.shield, (int)_gameElement.maxShieldValue, false);
	}

	private void PrepareHealthObjectHelper()
	{
		Bounds healthObjectBounds = UIUtils.CalculateUIBoundingBox(_healthObject, _cameraTarget);

		_healthObject.transform.localScale *= GamePlay.Score.UI_HEALTH_AND_SHIELD_BAR_SCALE;

		_boundsCenter = healthObjectBounds.center;
		_extentSize = healthObjectBounds.extents;
		_radius = _extentSize.magnitude;

		// Both points pass through the container matrix and the UI camera, so the margin is in
		// screen pixels and can be compared with main-camera projections.
		Vector2 boundsCenterScreen = CameraSelection.getUIGameplayCamera().WorldToScreenPoint(_cameraTarget.localToWorldMatrix.MultiplyPoint3x4(_boundsCenter));
		Vector2 boundsCornerScreen = CameraSelection.getUIGameplayCamera().WorldToScreenPoint(_cameraTarget.localToWorldMatrix.MultiplyPoint3x4(_boundsCenter + _extentSize));
		_offScreenMargin = (boundsCornerScreen - boundsCenterScreen).magnitude;
	}

	public override void showHealthBar()
	{
		if (_remoteHealthBar == null || HealthBarShouldBeHiddne) return;

		// Only a disabled bar is checked against the screen again; setting enabled fires OnEnable,
		// which adds the bar to allHealthBars.
		if (!enabled)
		{
			Vector2 healhBarPosition = CameraSelection.getMainCamera().WorldToScreenPoint(_transform.position);
			_isOutsideScreen = healhBarPosition.x + _offScreenMargin < 0f || healhBarPosition.y + _offScreenMargin < 0f || healhBarPosition.x - _offScreenMargin > Screen.width || healhBarPosition.y - _offScreenMargin > Screen.height;
			if (!_isOutsideScreen)
			{
				enabled = true;
				_balanceOffset = Vector2.zero;
				_targetBalanceOffset = Vector2.zero;
				_balanceOffsetUpdateTime = 0f;
				_remoteHealthBar.Show();
			}
		}
		// The string forms of StopCoroutine and StartCoroutine restart the four-second hide timer
		// on each call; if the bar is still disabled or its object is inactive, it is hidden
		// instead.
		StopCoroutine("hideAfterTime");
		if (gameObject.activeSelf && enabled)
		{
			StartCoroutine("hideAfterTime");
		}
		else
		{
			enabled = false;
			if (_remoteHealthBar != null)
			{
				_remoteHealthBar.Hide();
			}
		}
	}

	public void hideMe()
	{
		if (_remoteHealthBar != null)
		{
			_remoteHealthBar.Hide();
		}

		enabled = false;
	}

	private IEnumerator hideAfterTime()
	{
		yield return new WaitForSeconds(4f);
		enabled = false;
		_remoteHealthBar.Hide();
	}

	public override void reInitHealthBar(HybridType pType, int pStars)
	{
		_iconType = pType;
		_amountOfStars = pStars;
	}

	private void actionOnSetFbTexture()
	{
		((RemoteHealthBarHumans) _remoteHealthBar).setTextures(facebookFriendTexture2D);
	}

	public override void switchVisibilityOfTextRemotely(bool pIsVisible)
	{
		if (pIsVisible)
			_remoteHealthBar.Show();
		else
			_remoteHealthBar.Hide();
	}

	/// <summary>
	/// Holds only enabled bars: OnEnable adds and OnDisable removes; previousFrameCount lets one
	/// balancing pass per frame serve all of them.
	/// </summary>
	private static readonly List<Healh3DTextControl> allHealthBars = new List<Healh3DTextControl>(32);
	private static int previousFrameCount;
	/// <summary>
	/// Largest push from the projected spot, in container units, and the fixed easing step of one
	/// sixtieth of a second.
	/// </summary>
	private const float MAX_BAR_OFFSET_DURING_BALANCE = 100f;
	private const float BALANCE_OFFSET_UPDATE_DELAY = 1f / 60f;

	private static bool HealthBarShouldBeHiddne
	{
		get { return !GameGlobalVariables.AFTER_PREPARE_POPUP || GameGlobalVariables.STOP_THE_GAME || GameGlobalVariables.GAME_OVER || GameGlobalVariables.MenuElements.ZOOM_IS_ON; }
	}

	private void OnDisable()
	{
		allHealthBars.Remove(this);
		if (_remoteHealthBar != null) _remoteHealthBar.Hide();
	}

	private void OnEnable()
	{
		if (HealthBarShouldBeHiddne)
		{
			enabled = false;
			return;
		}

		allHealthBars.Add(this);
		if (_remoteHealthBar != null) _remoteHealthBar.Show();
		// Calling Update here places the label in the same frame it becomes visible.
		Update();
	}

	private void OnDestroy()
	{
		if (_remoteHealthBar != null)
		{
			Destroy(_remoteHealthBar.gameObject);
		}
	}

	private void initHealthText()
	{
		_healthPrefab = Resources.Load("nGUIHealthBar/Label") as GameObject;
		_cameraTarget = LazySingleton<GameplayHelathBarsContainer>.Instance.gameObject.transform;
		_healthObject = GameObjectFactory.InstantiateWithDebug(_healthPrefab) as GameObject;
		_healthObject.transform.SetParentWithoutLoosingLocalTransforms(_cameraTarget);

		_anchor = _healthObject.GetComponent<UIAnchor>();
		_remoteHealthBar = _healthObject.GetComponent<IRemoteHealthBar>();

		PrepareHealthObjectHelper();
	}

	/// <summary>
	/// Example of one push: overlapping centers at y 0 and 10 differ by 10, half of that is 5, so
	/// the first bar moves to -5 and the second to 15, which doubles their gap to 20.
	/// </summary>
	private static void BalanceHealthBarPositions()
	{
		Camera mainCamera = CameraSelection.getMainCamera();
		Camera uiCamera = CameraSelection.getUIGameplayCamera();
		Matrix4x4 wtlMatrix = LazySingleton<GameplayHelathBarsContainer>.Instance.gameObject.transform.worldToLocalMatrix;

		previousFrameCount = Time.frameCount;

		int healthBarsCount = allHealthBars.Count;
		int iterationCount = 5;
		bool wasOverlapping = false;

		for (int i = 0; i < healthBarsCount; i++)
		{
			Healh3DTextControl healthBar1 = allHealthBars[i];

			// World to screen with the main camera, back to world with the UI camera, then into
			// container space, so positions match the measured bounds.
			Vector2 healhBarPosition = mainCamera.WorldToScreenPoint(healthBar1._transform.position);
			healthBar1._position = wtlMatrix.MultiplyPoint3x4(uiCamera.ScreenToWorldPoint(healhBarPosition));
			healthBar1._balancedPosition = healthBar1._position;

			healthBar1._isOutsideScreen =
				healhBarPosition.x + healthBar1._offScreenMargin < 0f || healhBarPosition.y + healthBar1._offScreenMargin < 0f ||
				healhBarPosition.x - healthBar1._offScreenMargin > Screen.width || healhBarPosition.y - healthBar1._offScreenMargin > Screen.height;
		}

		// Runs at most five passes, and only one if the first pass finds no overlapping pair;
		// off-screen bars neither move nor push.
		do
		{
			for (int i1 = 0, lastHealthBarIndex = healthBarsCount - 1; i1 < lastHealthBarIndex; i1++)
			{
				Healh3DTextControl healthBar1 = allHealthBars[i1];
				if (healthBar1._isOutsideScreen) continue;

				for (int i2 = i1 + 1; i2 < healthBarsCount; i2++)
				{
					Healh3DTextControl healthBar2 = allHealthBars[i2];
					if (healthBar2._isOutsideScreen) continue;

					float maxOverlapDistance = healthBar1._radius + healthBar2._radius;
					Vector2 pairDistance = healthBar1._balancedPosition - healthBar2._balancedPosition;
					if (pairDistance.sqrMagnitude > maxOverlapDistance * maxOverlapDistance) continue;

					Vector2 bounds1Center = healthBar1._boundsCenter + healthBar1._balancedPosition;
					Vector2 bounds2Center = healthBar2._boundsCenter + healthBar2._balancedPosition;

					Vector2 boundsDistance = bounds2Center - bounds1Center;
					Vector2 boundsDistanceAbs = new Vector2(Mathf.Abs(boundsDistance.x), Mathf.Abs(boundsDistance.y));
					Vector2 boundsExtentSizeSum = healthBar1._extentSize + healthBar2._extentSize;
					// Axis-aligned test on the real label boxes, whose centers are offset from the
					// pivots.
					if (boundsDistanceAbs.x > boundsExtentSizeSum.x || boundsDistanceAbs.y > boundsExtentSizeSum.y) continue;

					Vector2 boundsOverlap = boundsDistance*(1f/2f);

					// Odd counts (5, 3, 1) push only vertically and even counts (4, 2) along the
					// full line between centers, so the first pass stacks labels before any
					// sideways spread.
					if ((iterationCount&1) != 0)
					{
						healthBar1._balancedPosition.y -= boundsOverlap.y;
						healthBar2._balancedPosition.y += boundsOverlap.y;
					}
					else
					{
						healthBar1._balancedPosition -= boundsOverlap;
						healthBar2._balancedPosition += boundsOverlap;
					}

					// Each bar is clamped to MAX_BAR_OFFSET_DURING_BALANCE from its projected
					// spot, keeping the direction of the push.
					Vector2 positionOffset1 = healthBar1._balancedPosition - healthBar1._position;
					if (positionOffset1.sqrMagnitude > (MAX_BAR_OFFSET_DURING_BALANCE * MAX_BAR_OFFSET_DURING_BALANCE))
					{
						healthBar1._balancedPosition = healthBar1._position + positionOffset1.normalized * MAX_BAR_OFFSET_DURING_BALANCE;
					}

					Vector2 positionOffset2 = healthBar2._balancedPosition - healthBar2._position;
					if (positionOffset2.sqrMagnitude > (MAX_BAR_OFFSET_DURING_BALANCE * MAX_BAR_OFFSET_DURING_BALANCE))
					{
						healthBar2._balancedPosition = healthBar2._position + positionOffset2.normalized * MAX_BAR_OFFSET_DURING_BALANCE;
					}

					wasOverlapping = true;
				}
			}
		}
		while ((--iterationCount) > 0 && wasOverlapping);

		for (int i = 0; i < healthBarsCount; i++)
		{
			Healh3DTextControl healthBar = allHealthBars[i];
			healthBar._targetBalanceOffset = healthBar._balancedPosition - healthBar._position;
		}
	}

	private void Update()
	{
		if (HealthBarShouldBeHiddne)
		{
			hideMe();
		}
		else
		{
			if (_remoteHealthBar == null) return;

			// Whichever registered bar updates first in a frame balances all of them; the others
			// reuse the stored results.
			if (previousFrameCount != Time.frameCount) BalanceHealthBarPositions();

			// Off-screen bars are hidden and disabled, leaving the list until showHealthBar finds
			// them on screen again.
			if (_isOutsideScreen)
			{
				hideMe();
				return;
			}

			// The UIAnchor is switched off so that only the position set below places the label.
			if (_anchor != null) _anchor.enabled = false;

			// Fixed steps of 1/60 s, each closing 10% of the gap to the target: with a target of
			// 20 the offset goes to 2, then 3.8; a 1/30 s frame runs two steps, so the easing does
			// not depend on frame rate.
			_balanceOffsetUpdateTime += Time.smoothDeltaTime;
			while (_balanceOffsetUpdateTime >= BALANCE_OFFSET_UPDATE_DELAY)
			{
				_balanceOffsetUpdateTime -= BALANCE_OFFSET_UPDATE_DELAY;
				_balanceOffset = _balanceOffset * 0.9f + _targetBalanceOffset * 0.1f;
			}

			_healthObject.transform.localPosition = (Vector3) (_position + _balanceOffset);
		}
	}

	public override void silentChangeHpProgress(int progressParam, int fullHpParam = 100)
	{
		changeHpProgress(progressParam, fullHpParam, false);
	}

	public override void changeHpProgress(int progressParam, int fullHpParam = 100, bool isDrained = false)
	{
		showHealthBar();

		if (_remoteHealthBar != null)
		{
			// The bar shows what is left: progress 30 of 100 displays 70, and progress above the
			// full value displays 0.
			int count = fullHpParam - progressParam;
			if (count < 0)
			{
				count = 0;
			}
			_remoteHealthBar.UpdateHealthBar(count, fullHpParam, Mathf.CeilToInt(_gameElement.shield), Mathf.CeilToInt(_gameElement.maxShieldValue), isDrained);
		}
	}
}
