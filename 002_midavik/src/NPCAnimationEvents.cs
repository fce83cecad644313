/*
 * Forwards step01 and step02 to the root object's NPCControl, playing the NPCSteps sound with
 * index 0 or 1; Start looks that component up and logs an error when it is absent.
 */
using UnityEngine;

public class NPCAnimationEvents : MonoBehaviour
{
    NPCControl _npcControl;
	
	// Use this for initialization
	void Start ()
    {
        _npcControl = (gameObject.transform.root).gameObject.GetComponent<NPCControl>();
        if (_npcControl == null)
        {
            Debug.LogError("Missing NPCControl component in "+Garravel.DebugUtils.GetNameInHierarchy(gameObject));
        }
	}

    public void step01()
    {
        _npcControl.soundControl.playSound("NPCSteps", 0);
    }

    public void step02()
    {
        _npcControl.soundControl.playSound("NPCSteps", 1);
    }
}
