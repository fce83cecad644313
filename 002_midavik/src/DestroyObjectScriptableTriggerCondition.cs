/*
 * Destroy-objects condition that inherits all its counting from the base condition unchanged.
 */
using UnityEngine;

public class DestroyObjectScriptableTriggerCondition : BaseScriptableTriggerCondition
{  
	public DestroyObjectScriptableTriggerCondition(int pRefId, int pMaxCount) : base(pRefId, pMaxCount) 
	{
	}
}
