using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain object of the level (crate, wall, machine, energy knot…): it blocks its cells and hands
/// its ID to the components LevelGridControl gave it.
/// </summary>
public class InteractiveSimpleElement : IInteractiveObject
{
    public InteractiveSimpleElement(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _astarInternaltype = AStarInternalType.UNWALKABLE;
    }

    public override void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled)
    {
        fillRefID(pData);
        assingRefId(pData);

        IDestroyObjectControl lDestroyObjectControl = _gameObject.GetComponent<IDestroyObjectControl>();
        if (lDestroyObjectControl != null)
        {
            lDestroyObjectControl.myID = _id;
            lDestroyObjectControl.myRotation = rotation;
        }

        GeneratorControl lGeneratorControl = _gameObject.GetComponent<GeneratorControl>();
        if (lGeneratorControl != null)
            lGeneratorControl.setTheHealthAndScoreAdd();

        OnFireDestroyControl lOnFireDestroyControl = _gameObject.GetComponent<OnFireDestroyControl>();
        if (lOnFireDestroyControl != null)
        {
            lOnFireDestroyControl.myID = _id;
            lOnFireDestroyControl.setTheHealthAndScoreAdd();
        }
    }
}
