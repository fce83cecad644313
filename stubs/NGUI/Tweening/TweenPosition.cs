// Stand-in for NGUI 3.x (Tasharen Entertainment): TweenPosition, which tweens the object's local
// (or world) position. Written from the game's calls; not the NGUI source.
using UnityEngine;

public class TweenPosition : UITweener
{
	public new Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	protected override Vector3 vectorFrom
	{
		get { return from; }
		set { from = value; }
	}

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set
		{
			if (worldSpace) transform.position = value;
			else transform.localPosition = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	/// <summary>Moves from the current local position to `pos`; a duration of 0 or less moves at once.</summary>
	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
