// Stand-in for the tween component library that the game's Tween.cs builds on (UnityTween with its position,
// rotation and alpha entries and their Ease curves), written from Tween.cs: each entry waits its delay, then
// moves the object's position, Euler angles or renderer alpha from where it is to tweenValue over totalTime
// on the engine's clock. A finished component stays on its object (Tween.cs removes old ones itself).
using UnityEngine;

public enum Ease
{
	Linear,
	EaseIn,
	EaseOut,
	EaseInOut
}

public abstract class TweenObject
{
	public float delay;
	public float totalTime;
	public Ease ease;

	internal float elapsed;
	internal bool started, finished;

	/// <summary>
	/// Advances the clock; gives the eased progress once the delay is over, or -1 while it lasts.
	/// </summary>
	internal float Advance(float deltaTime)
	{
		elapsed += deltaTime;
		if (finished || elapsed < delay)
		{
			return -1f;
		}
		float t = totalTime > 0f ? Mathf.Clamp01((elapsed - delay) / totalTime) : 1f;
		finished = t >= 1f;
		switch (ease)
		{
			case Ease.EaseIn:
				return t * t;
			case Ease.EaseOut:
				return 1f - (1f - t) * (1f - t);
			case Ease.EaseInOut:
				return t * t * (3f - 2f * t);
			default:
				return t;
		}
	}
}

public class TweenPositionObject : TweenObject
{
	public Vector3 tweenValue;
	internal Vector3 from;
}

public class TweenRotationObject : TweenObject
{
	public Vector3 tweenValue;
	internal Vector3 from;
}

public class TweenAlphaObject : TweenObject
{
	public float tweenValue;
	internal float from;
}

public class UnityTween : MonoBehaviour
{
	public TweenPositionObject[] positions = new TweenPositionObject[0];
	public TweenRotationObject[] rotations = new TweenRotationObject[0];
	public TweenAlphaObject[] alphas = new TweenAlphaObject[0];

	void Update()
	{
		float deltaTime = Time.deltaTime;
		foreach (TweenPositionObject entry in positions)
		{
			if (entry == null) continue;
			bool starting = !entry.started;
			float p = entry.Advance(deltaTime);
			if (p < 0f) continue;
			if (starting) { entry.started = true; entry.from = transform.position; }
			transform.position = entry.from + (entry.tweenValue - entry.from) * p;
		}
		foreach (TweenRotationObject entry in rotations)
		{
			if (entry == null) continue;
			bool starting = !entry.started;
			float p = entry.Advance(deltaTime);
			if (p < 0f) continue;
			if (starting) { entry.started = true; entry.from = transform.eulerAngles; }
			transform.eulerAngles = entry.from + (entry.tweenValue - entry.from) * p;
		}
		Renderer alphaRenderer = GetComponent<Renderer>();
		foreach (TweenAlphaObject entry in alphas)
		{
			if (entry == null || alphaRenderer == null) continue;
			bool starting = !entry.started;
			float p = entry.Advance(deltaTime);
			if (p < 0f) continue;
			Color color = alphaRenderer.material.color;
			if (starting) { entry.started = true; entry.from = color.a; }
			color.a = entry.from + (entry.tweenValue - entry.from) * p;
			alphaRenderer.material.color = color;
		}
	}
}
