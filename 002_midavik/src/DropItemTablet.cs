using UnityEngine;

public class DropItemTablet : IDropItem
{
	/// <summary>
	/// One event instance is reused for every dispatch, so its data is added once in Awake.
	/// </summary>
	private readonly CustomEvent _event = new CustomEvent("messagesValueWasChanged");
	
	public DropItemTablet():base(){}
	
	override protected void onUpdateStats()
	{		
		JSCallControl.statistics.dropStastistics.messages++;
		
		// dispatch event for refreshing values		
		GameGlobalEventDispatcher.Instance.dispatchEvent(_event);
	}
	
	private void Awake() 
	{
		initBase();
		
		// Adding data here again would stack extra values on the shared event.
		_event.addData(1); // messages value has been changed for one point
	}
	
	private void OnTriggerEnter(Collider other) 
	{
		actionOnTriggerCollisionEnter(other);
	}	
}
