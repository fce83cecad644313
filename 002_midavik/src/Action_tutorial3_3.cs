/*
 * A step that does nothing on open and advances the scenario as soon as its top callback runs.
 */
using UnityEngine;

public class Action_tutorial3_3 : IScenarioAction {
	GameObject _cameraObject;

	iTween _tween;

	public Action_tutorial3_3(IScenerio pScenerio) : base(pScenerio) {}

	public override void onActionOpen() {

	}
	
	public override void onActionClose() {
		_scenerio.nextAction();
	}
	
	public override void onActionTop() {
		onActionClose();
	}
}
