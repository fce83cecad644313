// Stand-in for NGUI 3.x (Tasharen Entertainment): UITexture, a widget showing a whole texture.
// It keeps the texture and its UV rectangle; nothing is drawn. Written from the game's calls;
// not the NGUI source.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	/// <summary>The part of the texture shown, in UV coordinates.</summary>
	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; }
	}
}
