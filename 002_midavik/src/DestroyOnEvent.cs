// destroys itself on an event
using UnityEngine;

public class DestroyOnEvent : FMonoBehaviour
{

	/// <summary>
	/// Public entry point that an event or message can call.
	/// </summary>
	public void destroyOnEvent(){
		removeSelf();
	}
}
