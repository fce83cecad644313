// Stand-in for NGUI 3.x (Tasharen Entertainment): UIScrollView, a panel the player drags to
// scroll. The game only keeps a reference to it. Written from the game's calls; not the NGUI
// source.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
