// Stand-in for SSAOEffect, the Unity Pro Standard Assets screen-space ambient occlusion image effect on a
// camera: there are no pixels here, so it is a component that only keeps its enabled state.
using UnityEngine;

public class SSAOEffect : MonoBehaviour
{
}
