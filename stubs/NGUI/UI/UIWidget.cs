// Stand-in for NGUI 3.x (Tasharen Entertainment): UIWidget, the base of labels, sprites and
// textures (colour, alpha, depth, size). Written from the game's calls; not the NGUI source.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>The widget's own alpha: its colour's alpha.</summary>
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	/// <summary>Drawing order among the widgets of a panel.</summary>
	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Width in pixels, never below minWidth.</summary>
	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(value, minWidth); }
	}

	/// <summary>Height in pixels, never below minHeight.</summary>
	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(value, minHeight); }
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public void SetDimensions (int w, int h)
	{
		width = w;
		height = h;
	}
}
