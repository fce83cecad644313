/// <summary>
/// Holds only a refID and adds no behaviour, so run() does nothing.
/// </summary>
public class RunScriptableTriggerScriptableTriggerAction : BaseScriptableTriggerAction
{
	public RunScriptableTriggerScriptableTriggerAction(int pRefID) : base(pRefID)
	{
	}
}
