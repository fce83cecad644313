// Stand-in for BloomAndLensFlares, the Unity Pro Standard Assets bloom image effect on a camera: there are no
// pixels here, so it is a component that only keeps its enabled state.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
}
