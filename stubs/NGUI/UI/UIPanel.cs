// Stand-in for NGUI 3.x (Tasharen Entertainment): UIPanel, the container that draws the widgets
// below it; here it keeps its alpha. Written from the game's calls; not the NGUI source.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	/// <summary>The panel's alpha, from 0 to 1; it fades every widget below the panel.</summary>
	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
