// Stand-in for NGUI 3.x (Tasharen Entertainment): UISprite, a widget showing one sprite of an
// atlas by name. It keeps the name and fill; nothing is drawn. Written from the game's calls;
// not the NGUI source.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	/// <summary>The sprite's name in its atlas; null is kept as an empty string.</summary>
	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	/// <summary>How much of a filled sprite shows, from 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>For the start's printed tree: the sprite's name, and the fill when not full.</summary>
	public override string DescribeForHost ()
	{
		string d = mSpriteName;
		if (mFillAmount < 1f) d += " fill " + mFillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
		return (alpha < 1f) ? d + " alpha " + alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : d;
	}
}
