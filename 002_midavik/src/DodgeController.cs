using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's thrust (dodge), started by a swipe: the player dashes PLAYER_THRUST_DISTANCE units
/// along the swipe at PLAYER_THRUST_SPEED units a second, stopping early before a tile he cannot
/// walk on, and every object he dashes into takes PLAYER_THRUST_DAMAGE once. A new thrust can start
/// PLAYER_THRUST_COOLDOWN seconds after the last one ended.
/// </summary>
public class DodgeController : BaseAbility
{
	public static float PLAYER_THRUST_DISTANCE = 3f;
	public static float PLAYER_THRUST_SPEED = 15f;
	public static float PLAYER_THRUST_COOLDOWN = 1f;
	public static float PLAYER_THRUST_DAMAGE = 20f;

	private const float _HIT_RADIUS = 0.6f;

	private bool _isThrusting = false;
	private float _lastThrustEndTime = float.MinValue;
	private Vector3 _direction;
	private float _distanceLeft;
	private readonly List<GameObject> _hitObjects = new List<GameObject>();

	public bool playerIsThrusting
	{
		get { return _isThrusting; }
	}

	public override bool inProgress()
	{
		return _isThrusting;
	}

	public override void run(Vector3 pDir, float pTime)
	{
		// No thrust while play is paused for input (zoomed out, a popup): a swipe then only pans.
		if (!GameGlobalVariables.MAY_PLAY || _isThrusting || Time.time - _lastThrustEndTime < PLAYER_THRUST_COOLDOWN)
		{
			return;
		}

		pDir.y = 0;
		if (pDir.sqrMagnitude <= 0f)
		{
			return;
		}

		_direction = pDir.normalized;
		_distanceLeft = PLAYER_THRUST_DISTANCE;
		_hitObjects.Clear();
		_isThrusting = true;
		// The walk in progress stops (its path finder would move him back onto its path).
		GridControl.getInstance().isRunning = false;
		JSCallControl.statistics.devicesStatistic[(int)DevicesStatistic.devices.THRUST].times++;
	}

	/// <summary>
	/// Stops a running thrust where the player is now.
	/// </summary>
	public void CancelMovement()
	{
		if (_isThrusting)
		{
			endThrust();
		}
	}

	void Update()
	{
		if (!_isThrusting || GameGlobalVariables.PAUSE_IS_ON)
		{
			return;
		}

		float lStep = Mathf.Min(PLAYER_THRUST_SPEED * Time.deltaTime, _distanceLeft);
		Vector3 lNext = transform.position + _direction * lStep;

		int lLevel = GridControl.getInstance().playerPosition[2];
		if (!LevelGridControl.getInstance().cheackIfTileIsWalkableForPlayer(MathTools.getRoundedInt(lNext.x), MathTools.getRoundedInt(lNext.z), lLevel))
		{
			endThrust();
			return;
		}

		transform.position = lNext;
		_distanceLeft -= lStep;
		damageObjectsAround();

		if (_distanceLeft <= 0f)
		{
			endThrust();
		}
	}

	private void damageObjectsAround()
	{
		Collider[] lColliders = Physics.OverlapSphere(transform.position, _HIT_RADIUS);
		for (int i = 0; i < lColliders.Length; i++)
		{
			GameObject lObject = lColliders[i].transform.root.gameObject;
			if (lObject == gameObject.transform.root.gameObject || _hitObjects.Contains(lObject))
			{
				continue;
			}
			if (lObject.GetComponent<GameElement>() == null)
			{
				continue;
			}
			_hitObjects.Add(lObject);

			GameElement.DecreaseHealthObject lDecreaseObject = new GameElement.DecreaseHealthObject();
			lDecreaseObject.normalPower = PLAYER_THRUST_DAMAGE;
			lDecreaseObject.onShieldPower = PLAYER_THRUST_DAMAGE;
			lDecreaseObject.skillType = DecreaseHealthType.THRUST;
			lObject.SendMessage("decreaseHealth", lDecreaseObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void endThrust()
	{
		_isThrusting = false;
		_lastThrustEndTime = Time.time;

		GridControl lGridControl = GridControl.getInstance();
		lGridControl.playerPosition[0] = MathTools.getRoundedInt(transform.position.x);
		lGridControl.playerPosition[1] = MathTools.getRoundedInt(transform.position.z);

		if (onComplete != null)
		{
			onComplete();
		}
	}
}
