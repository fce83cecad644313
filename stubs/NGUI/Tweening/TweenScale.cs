// Stand-in for NGUI 3.x (Tasharen Entertainment): TweenScale, which tweens the object's local
// scale. Written from the game's calls; not the NGUI source.
using UnityEngine;

public class TweenScale : UITweener
{
	public new Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override Vector3 vectorFrom
	{
		get { return from; }
		set { from = value; }
	}

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	/// <summary>Scales from the current local scale to `scale`; a duration of 0 or less scales at once.</summary>
	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
