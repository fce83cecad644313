// Stand-in for NGUI 3.x (Tasharen Entertainment): UIRect, the base of widgets and panels.
// Written from the game's calls; not the NGUI source.
using UnityEngine;

/// <summary>Something with an alpha: a widget or a panel.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>
	/// NGUI refreshes a rectangle here (its anchors, its text or geometry); the game calls it to
	/// have a label take new text at once. Nothing is drawn here, so there is nothing to refresh.
	/// </summary>
	public void Update () { }
}
