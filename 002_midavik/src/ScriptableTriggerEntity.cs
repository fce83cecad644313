/*
 * Pairs a condition with two messages and one completion action: message 0 runs when the entity
 * starts, message 1 and the action when the condition reports completion. The controller calls
 * run, which subscribes to the condition's "eOnCompleteEvent" and starts it; onComplete
 * unsubscribes and finishes the sequence.
 */
using UnityEngine;

public class ScriptableTriggerEntity {

	public const string ON_TRIGGER_ENTITY_COMPLETE = "eOnTrigEntCompl";

	public int entityID;
	public int refID;

	private BaseScriptableTriggerCondition _condition;
	private MessageInfo[] _messageInfo;
	private BaseScriptableTriggerAction _actionsOnComplete;
	private string _icon;

	public ScriptableTriggerEntity(int pRefID, int pMaxCount){
		// The given ref ID is stored in entityID and in the condition; the refID field keeps its
		// default here.
		entityID = pRefID;
		_messageInfo = new MessageInfo[2];
		_messageInfo [0] = new MessageInfo ();
		_messageInfo [1] = new MessageInfo ();
		_icon = string.Empty;
		_condition = new BaseScriptableTriggerCondition (pRefID, pMaxCount);
	}

	public ScriptableTriggerEntity(ScriptableTriggerEntity pCpy){
		entityID = pCpy.entityID;
		_messageInfo = new MessageInfo[2];
		_messageInfo [0] = new MessageInfo(pCpy._messageInfo[0]);
		_messageInfo [1] = new MessageInfo(pCpy._messageInfo[1]);
		_icon = pCpy._icon;
		// A fresh condition is built from the source's ref ID, max count and type; the completion
		// action is not carried over.
		_condition = new BaseScriptableTriggerCondition (pCpy.getCondition ().getRefId (), pCpy.getCondition ().getMaxCount ());
		refID = pCpy.refID;
		_condition.conditionTypeName = pCpy.getCondition().conditionTypeName;
		_condition.conditionType = pCpy.getCondition().conditionType;
	}
	public void setActionOnComplete(BaseScriptableTriggerAction pAction){
		_actionsOnComplete = pAction;
	}

	public BaseScriptableTriggerAction getActionOnComplete(){
		return _actionsOnComplete;
	}

	public void setIcon(string pIcon){
		_icon = pIcon;
	}
	public void setCondition(BaseScriptableTriggerCondition pCondition){
		_condition = pCondition;
	}

	public void setMessage(int pIndex, string pMessage){
		// Only indexes 0 and 1 exist; any other index throws.
		_messageInfo [pIndex].setMessage (pMessage);
	}

	public string getMessage(int pIndex){
		return _messageInfo [pIndex].getMessage ();
	}

	public void appendActionOnComplete(BaseScriptableTriggerAction pActionOnComplete){
		// Replaces the single stored action, the same as setActionOnComplete.
		_actionsOnComplete = pActionOnComplete;
	}	

	public BaseScriptableTriggerCondition getCondition(){
		return _condition;
	}

	public string getIcon(){
		return _icon;
	}

	public void run(){
		// Subscribing before starting the condition means a completion dispatched during the
		// condition's own run is still heard.
		_condition.addEventListener ("eOnCompleteEvent", new EventDispatcher.EventFunc(onComplete));
		_condition.run ();
		_messageInfo [0].run ();
	}
	public void onComplete(CustomEvent e){
		_condition.removeEventListener ("eOnCompleteEvent", new EventDispatcher.EventFunc(onComplete));
		_messageInfo [1].run ();
		_actionsOnComplete.run ();
	}
}
