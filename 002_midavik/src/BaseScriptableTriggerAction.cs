/// <summary>
/// Base trigger action: stores the target refID and completion type; its run does nothing unless a
/// subclass overrides it.
/// </summary>
public class BaseScriptableTriggerAction 
{
	public int refID;
	public ScriptableTriggerParser.OnCompleteType onCompleteType;
	public BaseScriptableTriggerAction(int pRefID) 
	{ 
		refID = pRefID;
	}
	public virtual void run()
	{ 
	}
}
