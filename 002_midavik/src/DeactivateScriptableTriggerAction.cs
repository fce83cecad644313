/// <summary>
/// Runs the controller's trigger for refID, then its actions with false; it differs from the
/// activate action only in that flag.
/// </summary>
public class DeactivateScriptableTriggerAction : BaseScriptableTriggerAction
{
	public DeactivateScriptableTriggerAction(int pRefID) : base(pRefID)
	{
	}
	
	public override void run()
	{ 
		ScriptableTriggerController.getInstance().run(refID);
		ScriptableTriggerController.getInstance().runActions(refID,false);
	}
}
