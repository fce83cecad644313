// Stand-in for the LightningBolt effect script (Unity's procedural examples), which draws a jagged bolt of
// particles from its object to target: the drawing is left out, the state the game sets is kept. The
// members the game added to the script (is_player_flag, the target offset, the on/off switches and the fade,
// the wind effect hook) are written from what their callers need: the switches show or hide the bolt's
// renderer, the fade does it over the given seconds, and a wind effect is drawn along the bolt each frame.
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;
	public float beamScale = 1f;

	/// <summary>
	/// Set on the player's own beam.
	/// </summary>
	public bool is_player_flag;

	/// <summary>
	/// Where on the target the bolt ends, from the target's position.
	/// </summary>
	public Vector3 _targetOffsetFromCenterOfTransform;

	private Fx_Wind _windFx;
	private float _visibility = 1f;
	private float _fadeTarget = 1f;
	private float _fadeSpeed;

	public void setTargetOffsetFromCenterOfTransform(Vector3 offset)
	{
		_targetOffsetFromCenterOfTransform = offset;
	}

	public void tunrOnOff(bool isOn)
	{
		SetVisibility(isOn ? 1f : 0f);
	}

	public void turnOnByShieldNode(bool isOn)
	{
		SetVisibility(isOn ? 1f : 0f);
	}

	/// <summary>
	/// Shows or hides the bolt gradually over the given seconds (at once for zero or less).
	/// </summary>
	public void TurnOnOffFade(bool isOn, float time)
	{
		_fadeTarget = isOn ? 1f : 0f;
		if (time <= 0f)
		{
			SetVisibility(_fadeTarget);
			return;
		}
		_fadeSpeed = 1f / time;
		if (isOn)
		{
			ShowRenderer(true);
		}
	}

	/// <summary>
	/// The wind effect draws its line along the bolt from now on.
	/// </summary>
	public void ActivateWindFx(Fx_Wind windFx)
	{
		_windFx = windFx;
	}

	void Update()
	{
		if (_visibility != _fadeTarget)
		{
			_visibility = Mathf.MoveTowards(_visibility, _fadeTarget, _fadeSpeed * Time.deltaTime);
			if (_visibility == 0f)
			{
				ShowRenderer(false);
			}
		}
		if (_windFx != null)
		{
			if (target != null)
			{
				_windFx.StartEffect(transform.position, target.position + _targetOffsetFromCenterOfTransform);
			}
			else
			{
				_windFx.CancelEffect();
			}
		}
	}

	private void SetVisibility(float visibility)
	{
		_visibility = _fadeTarget = visibility;
		ShowRenderer(visibility > 0f);
	}

	private void ShowRenderer(bool show)
	{
		Renderer boltRenderer = GetComponent<Renderer>();
		if (boltRenderer != null)
		{
			boltRenderer.enabled = show;
		}
	}
}
