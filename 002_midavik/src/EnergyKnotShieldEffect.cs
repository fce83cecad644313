using UnityEngine;

/// <summary>
/// The shield drawn around an energy knot (on the effect's "default" child). destroy fades its
/// tint out and then removes the whole effect.
/// </summary>
public class EnergyKnotShieldEffect : MonoBehaviour
{
	private const float _FADE_DURATION = 0.5f;

	private bool _isFading = false;
	private float _fadeTime = 0f;
	private Color _startColor;

	public void destroy()
	{
		if (_isFading)
		{
			return;
		}
		_isFading = true;
		_fadeTime = 0f;
		if (renderer != null)
		{
			_startColor = renderer.material.GetColor("_TintColor");
		}
	}

	void Update()
	{
		if (!_isFading)
		{
			return;
		}

		_fadeTime += Time.deltaTime;
		float lFraction = Mathf.Clamp01(_fadeTime / _FADE_DURATION);
		if (renderer != null)
		{
			Color lColor = _startColor;
			lColor.a = Mathf.Lerp(_startColor.a, 0f, lFraction);
			renderer.material.SetColor("_TintColor", lColor);
		}

		if (lFraction >= 1f)
		{
			_isFading = false;
			Destroy(transform.parent != null ? transform.parent.gameObject : gameObject);
		}
	}
}
