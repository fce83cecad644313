/*
 * Action that, when its reference string parses as an integer, runs the scriptable trigger with
 * that id through the controller singleton.
 */
using UnityEngine;

public class ActionRunScriptableTrigger : TriggerAction
{
	private int _refId;
	private bool _isSet;
	
	public ActionRunScriptableTrigger( int id, string name, int type, string description,string pRefId) : base( id, name, type, description)
	{
		int refId;
		// A failed parse leaves _initFunc unassigned here.
		_isSet = (System.Int32.TryParse(pRefId,out refId));
		_refId = refId;
		
		if( _isSet)
		{
			_initFunc = new TriggerFunc( onRun);
		}
	}
	
	private void onRun()
	{
		ScriptableTriggerController.getInstance().run(_refId);
	}
}
