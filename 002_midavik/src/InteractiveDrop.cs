/*
 * Adds nothing to the base interactive object; its constructor only forwards arguments.
 */
using UnityEngine;

// Description of InteractiveDrop.
public class InteractiveDrop : IInteractiveObject
{
    public InteractiveDrop(int pId, int pType, int pRotation, GameObject pGameObject) :
        base(pId, pType, pRotation, pGameObject)
    {
    }
}
