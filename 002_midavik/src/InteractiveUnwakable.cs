using UnityEngine;

/// <summary>
/// A cell nobody may walk on (ID 27).
/// </summary>
public class InteractiveUnwakable : IInteractiveObject
{
    public InteractiveUnwakable(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _astarInternaltype = AStarInternalType.UNWALKABLE;
    }
}
