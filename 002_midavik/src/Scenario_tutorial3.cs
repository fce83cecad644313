/*
 * Three-step tutorial scenario: actions 3_4, 3_5 and 3_6 run in list order, each advancing the
 * scenario by calling nextAction when it closes.
 */
using System.Collections.Generic;
using UnityEngine;
public class Scenario_tutorial3 : IScenerio
{ 
	public Scenario_tutorial3()
	{
		_actions = new List<IScenarioAction>();
		_actions.Add(new Action_tutorial3_4(this));
		_actions.Add(new Action_tutorial3_5(this));
		_actions.Add(new Action_tutorial3_6(this,FScheduler.createScheduler()));
	}
	
	public override void onScenarioInit()
	{
		base.onScenarioInit();
	}
	
	public override void onScenarioTop()
	{
		// Only the current action receives the per-frame update.
		_actions[actionCounter].onActionTop();
	}
	
	
	public override void onScenarioClose()
	{ 
		foreach(IScenarioAction x in _actions)
		{ 
			x.onActionDestroy(); 
		}
		base.onScenarioClose();
	}
	
	
}
