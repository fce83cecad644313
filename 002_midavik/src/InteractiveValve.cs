using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An oil valve: it blocks its cell; its ValveControl reacts to hits.
/// </summary>
public class InteractiveValve : IInteractiveObject
{
    public InteractiveValve(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _astarInternaltype = AStarInternalType.UNWALKABLE;
    }

    public override void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled)
    {
        fillRefID(pData);
        assingRefId(pData);
    }
}
