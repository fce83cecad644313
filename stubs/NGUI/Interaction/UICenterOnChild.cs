// Stand-in for NGUI 3.x (Tasharen Entertainment): UICenterOnChild, which centres a scroll view on
// its nearest child. The game only keeps a reference to it. Written from the game's calls; not
// the NGUI source.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
}
