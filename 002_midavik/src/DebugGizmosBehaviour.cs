using UnityEngine;


// Marker class used to describe that a script shows gizmos
// in the scene view for debugging purposes.

public class DebugGizmosBehaviour : MonoBehaviour
{
    /// <summary>
    /// Marker class only; its presence tags objects that draw debug gizmos.
    /// </summary>
    public DebugGizmosBehaviour() : base()
    {
    }
}
