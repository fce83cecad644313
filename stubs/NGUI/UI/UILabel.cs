// Stand-in for NGUI 3.x (Tasharen Entertainment): UILabel, a text widget. It keeps its text and
// settings; nothing is drawn. Written from the game's calls; not the NGUI source.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] string mText = "";
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	/// <summary>The label's text; null is kept as an empty string, as in NGUI.</summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { mAlignment = value; }
	}

	/// <summary>Whether the text is shaded from gradientTop down to gradientBottom.</summary>
	public bool applyGradient = false;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	/// <summary>For the start's printed tree: the text, quoted, with its line breaks as \n.</summary>
	public override string DescribeForHost ()
	{
		string d = "\"" + mText.Replace("\n", "\\n") + "\"";
		return (alpha < 1f) ? d + " alpha " + alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : d;
	}
}
