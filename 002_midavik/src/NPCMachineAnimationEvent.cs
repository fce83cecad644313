/*
 * Relays an animation event to rewindAnimation on the root object.
 */
using UnityEngine;

public class NPCMachineAnimationEvent : MonoBehaviour 
{
	public void rewindAnimation()
	{
		transform.root.gameObject.SendMessage("rewindAnimation");
	}
}
