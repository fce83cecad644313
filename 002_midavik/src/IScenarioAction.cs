/*
 * Base for one scenario step. It keeps the owning scenario so subclasses can call nextAction, and
 * gives empty hooks for open, per-frame update, GUI, close, destroy and pre-scenario setup.
 */
using UnityEngine;
public class IScenarioAction 
{
	protected IScenerio _scenerio;
	public IScenarioAction(IScenerio pScenerio)
	{
		_scenerio = pScenerio;
	}
	// OVERRIDES
	public virtual void onActionOpen () 
	{
	}
	
	public virtual void onActionTop ()
	{ 
	}
	
	public virtual void onActionTopGUI () 
	{ 
	}
	
	public virtual void onActionClose () 
	{
	}
	
	public virtual void onActionDestroy () 
	{ 
	}
	
	public virtual void onPrepareBeforeScenario() 
	{ 
	} 
}
