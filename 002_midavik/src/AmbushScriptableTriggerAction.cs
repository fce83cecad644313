/// <summary>
/// Trigger action that keeps the base run, which does nothing, and only stores refID.
/// </summary>
public class AmbushScriptableTriggerAction : BaseScriptableTriggerAction
{
	public AmbushScriptableTriggerAction(int pRefID) : base(pRefID)
	{ 
	}
}
