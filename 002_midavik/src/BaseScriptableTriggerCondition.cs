/*
 * Counts global trigger-step events for one refID. After maxCount matching events it stops
 * listening and dispatches ON_COMPLETE_EVENT. run must be called first to subscribe.
 */
using UnityEngine;
public class BaseScriptableTriggerCondition : EventDispatcher
{
	public const string ON_TRIGGER_STEP_EVENT = "eOnTrigStep";
	public const string ON_COMPLETE_EVENT = "eOnCompleteEvent";
	
	public int conditionType;
	public string conditionTypeName;
	
	public int maxCount;
	public int refID;
	
	public BaseScriptableTriggerCondition(int pRefId, int pMaxCount)
	{
		refID = pRefId;
		maxCount = pMaxCount;
	}
	
	public virtual void run()
	{
			GameGlobalEventDispatcher.Instance.addEventListener(BaseScriptableTriggerCondition.ON_TRIGGER_STEP_EVENT, onTriggerStepEvent );
	}
	protected void onComplete()
	{
		GameGlobalEventDispatcher.Instance.removeEventListener(BaseScriptableTriggerCondition.ON_TRIGGER_STEP_EVENT, onTriggerStepEvent );
		dispatchEvent(ON_COMPLETE_EVENT); 
	}
	protected virtual void onTriggerStepEvent(CustomEvent e)
	{
		int lID = (int)e.getDataAt(0);
		if(refID != lID) return;
		// The decrement comes first, so maxCount 2 completes on the second match, and 0 or less
		// completes on the first. Because maxCount itself is consumed, getMaxCount returns the
		// count still remaining.
		if( (--maxCount ) <= 0 )
				onComplete();
	}
	
	public int getMaxCount()
	{
		return maxCount;
	}
	public int getRefId()
	{
		return refID;
	}
}
