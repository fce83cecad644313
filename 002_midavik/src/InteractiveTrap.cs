using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stable laser trap: it blocks its cell and hands the level data (its "trap_data" links to
/// the neighbouring traps) to its TrapControl.
/// </summary>
public class InteractiveTrap : IInteractiveObject
{
    public InteractiveTrap(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _astarInternaltype = AStarInternalType.UNWALKABLE;
    }

    public override void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled)
    {
        fillRefID(pData);
        assingRefId(pData);

        TrapControl lTrapControl = _gameObject.GetComponent<TrapControl>();
        if (lTrapControl != null)
            lTrapControl.setTrapData(pData);
    }
}
