// Stand-in for NGUI 3.x (Tasharen Entertainment): TweenAlpha, which tweens the alpha of the
// object's widget or panel (else its renderer's material). Written from the game's calls; not the
// NGUI source.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public new float from = 1f;
	public float to = 1f;

	bool mCached = false;
	UIRect mRect;
	Material mMat;

	void Cache ()
	{
		mCached = true;
		mRect = GetComponent<UIRect>();
		if (mRect != null) return;
		Renderer ren = GetComponent<Renderer>();
		if (ren != null) mMat = ren.material;
		if (mMat == null) mRect = GetComponentInChildren<UIRect>();
	}

	/// <summary>The alpha now shown; 1 when the object has nothing to fade.</summary>
	public float value
	{
		get
		{
			if (!mCached) Cache();
			if (mRect != null) return mRect.alpha;
			return (mMat != null) ? mMat.color.a : 1f;
		}
		set
		{
			if (!mCached) Cache();
			if (mRect != null)
			{
				mRect.alpha = value;
			}
			else if (mMat != null)
			{
				Color c = mMat.color;
				c.a = value;
				mMat.color = c;
			}
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	/// <summary>Fades from the current alpha to `alpha`; a duration of 0 or less sets it at once.</summary>
	static public TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
