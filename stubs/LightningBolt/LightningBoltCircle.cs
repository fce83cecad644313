// Stand-in for LightningBoltCircle, the LightningBolt variant that draws a ring of lightning: the ring is not
// drawn; its radius (set in the view) is kept for the game to read.
using UnityEngine;

public class LightningBoltCircle : MonoBehaviour
{
	public float radius;
}
