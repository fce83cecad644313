// Stand-in for LightningBoltUpperGenerator, the game's variant of the LightningBolt effect on generators:
// the bolt is not drawn, the target the game sets is kept.
using UnityEngine;

public class LightningBoltUpperGenerator : MonoBehaviour
{
	public Transform target;
}
