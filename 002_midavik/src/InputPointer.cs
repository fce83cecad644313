using UnityEngine;

/// <summary>
/// One touch on the game screen as GameplayInput tracks it: its positions, whether it went down
/// or up this frame, whether it moved this frame (active), its finger id and how long it is held.
/// </summary>
public struct InputPointer
{
    public Vector2 initialPosition;
    public Vector2 previousPosition;
    public Vector2 currentPosition;
    public bool active;
    public bool down;
    public bool up;
    public int id;
    public float time;
}
