/// <summary>
/// Runs the controller's trigger for refID, then its actions with true; it differs from the
/// deactivate action only in that flag.
/// </summary>
public class ActivateScriptableTriggerAction : BaseScriptableTriggerAction
{
	public ActivateScriptableTriggerAction(int pRefID) : base(pRefID)
	{ 
	}
	
	public override void run()
	{ 
		ScriptableTriggerController.getInstance().run(refID);
		ScriptableTriggerController.getInstance().runActions(refID,true);
	}
}
