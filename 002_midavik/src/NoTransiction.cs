/*
 * Transition with no animation: each call raises its start event and then its finish event at
 * once, in the same call, skipping events with no subscribers.
 */
using UnityEngine;

public class NoTransiction : MonoBehaviour, ITransition {

	public event OnTrasitionDelegate startInHandler;
	public event OnTrasitionDelegate finishInHandler;
	public event OnTrasitionDelegate startOutHandler;
	public event OnTrasitionDelegate finishOutHandler;


	public void TransitionIn()
	{
		if( startInHandler != null )
		{
			startInHandler();
		}
		
		if( finishInHandler != null )
		{
			finishInHandler();
		}
	}
	
	public void TransitionOut()
	{
		if( startOutHandler != null )
		{
			startOutHandler();
		}
		
		
		if( finishOutHandler != null )
		{
			finishOutHandler();
		}
	}
}
