using UnityEngine;

/// <summary>
/// Keeps objects (projectiles in flight) that have to stop and go on with the game's pauses.
/// </summary>
public interface IPausableObjectsContainer
{
    void appendObject(GameObject pGO);
}
