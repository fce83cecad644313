/*
 * Base for tutorial scenarios, made of a list of actions run one at a time and indexed by
 * actionCounter. onScenarioInit prepares every action, opens the first one, sets STOP_THE_GAME and
 * marks the scenario active. Actions call nextAction when they close; it opens the next action
 * while the scenario is active, or closes the scenario after the last one, which clears
 * STOP_THE_GAME.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// Note: it is supposed, that name of scenario == name of tutorial

public class IScenerio {
	protected List<IScenarioAction> _actions;
	public bool isActive;

	public int actionCounter;
	
	protected IScenerio() {
		actionCounter = 0;
	}
	
	public static List<IScenerio> buildScenarios(String pLevelName) {
		List<IScenerio> res = new List<IScenerio>();
		
		// Only "tutorial_3" has scenarios; any other level name returns an empty list.
		if(pLevelName == "tutorial_3") { res.Add(new Scenario_tutorial3()); }

		return res;
	}
	
	public virtual void onScenarioTopGUI() {
		if(_actions != null && _actions.Count > actionCounter) {
			_actions[actionCounter].onActionTopGUI();
		}
	}
	
	public virtual void nextAction() {
		// With 3 actions, closing the last moves the counter from 2 to 3, which equals Count, so
		// the scenario closes instead of indexing past the end.
		if (++actionCounter == _actions.Count) {
			onScenarioClose();
		} else {
			if(isActive) {
				_actions[actionCounter].onActionOpen();
			}
		}
	}
	
	public virtual void onScenarioInit() {
		actionCounter = 0;
		if (_actions == null || _actions.Count == 0) {
			MonoBehaviour.print ("_actions == null!? || _actions.Count == 0");
			return;
		}
		foreach (IScenarioAction action in _actions) {
			action.onPrepareBeforeScenario();
		}

		_actions[actionCounter].onActionOpen();

		GameGlobalVariables.STOP_THE_GAME = true;

		isActive = true;
	}
	
	public virtual void onScenarioClose() {
		GameGlobalVariables.STOP_THE_GAME = false;

		isActive = false;
	}
	
	public virtual void onScenarioTop() { }
}
