// Stand-in for NGUI 3.x (Tasharen Entertainment): UIDragScrollView, which hands drags of its
// object on to a scroll view. The game only removes it. Written from the game's calls; not the
// NGUI source.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
