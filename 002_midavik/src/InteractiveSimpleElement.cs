using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain object of the level (crate, wall, machine, energy knot…): it blocks its cells and hands
/// its ID (and rotation) to the components LevelGridControl gave it.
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

        foreach (GameElement lGameElement in _gameObject.GetComponents<GameElement>())
            lGameElement.myID = _id;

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
            lOnFireDestroyControl.setTheHealthAndScoreAdd();

        // Objects the wind can push get the "Sounds" child (once), as cells and NPCs do.
        if (LevelGridControl.cheackIfMayReciveWindReact(_id) && _gameObject.transform.Find("Sounds") == null)
        {
            GameObject lSounds = GameObjectFactory.InstantiateWithDebug(LevelGridControl.soundsPrefab, _gameObject.transform.position, _gameObject.transform.rotation) as GameObject;
            lSounds.name = "Sounds";
            lSounds.transform.parent = _gameObject.transform;
        }
    }
}
