/*
 * Shows a popup whose text is this class's name, and starts a one-second timer whose completion
 * advances the scenario.
 */
using UnityEngine;

public class Action_tutorial3_2 : IScenarioAction {
	GUIDisplayTextInOrder _guiContent;
	
	public Action_tutorial3_2(IScenerio pScenerio) : base(pScenerio) {}

	public override void onActionOpen() {
		_guiContent = new GUIDisplayTextInOrder("Action_tutorial3_2");
		FTimer.createTimer(1.0f).addEventListener("e_timer_complete", onCompleteTimer);
	}
	
	public override void onActionClose() {
		_scenerio.nextAction();
	}
	
	public override void onActionTop() {
		onTop();
	}
	
	private void onCompleteTimer(CustomEvent e){
		onActionClose();
	}
	
	private void onTop() {
		_guiContent.drawGUI_02();
	}
}
