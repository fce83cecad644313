using System.Collections.Generic;
using UnityEngine;

// Description of InteractiveCell.
public class InteractiveCell : IInteractiveObject
{
    /// <summary>
    /// Colour 2 for id 1002, 1 for 1003, 0 for any other id; matched against slot colours by the
    /// activator.
    /// </summary>
    private int _color;

    public InteractiveCell(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        initColor(pId);
    }

    private void initColor(int pId)
    {
        if (pId == 1002)
        {
            _color = 2;
        }
        else if (pId == 1003)
        {
            _color = 1;
        }
        else
        {
            _color = 0;
        }
    }

    public int getColor()
    {
        return _color;
    }

    /*
	 * Please remember: This isn't allowed to use this function to initialise internalscripts
	 * This class must be created during XmlReading
	 * Becouse of that "initScripts" method is overwriten, and it only adds the sounds object
	 * */
    public override void initScripts(
        Dictionary<string, string> pData,
        Int3 pPos,
        bool pMultilevelingEnabled)
    {

        GameObject lMe = getGameObject();

        Transform lSounds = lMe.transform.Find("Sounds");
        // Adds the child only when missing, so calling this again does not add a second one.
        if (lSounds == null)
        {
            GameObject lObj = GameObjectFactory.InstantiateWithDebug(LevelGridControl.soundsPrefab, lMe.transform.position, lMe.transform.rotation) as GameObject;
            lObj.name = "Sounds";
            lObj.transform.parent = lMe.transform;
        }
    }
}
