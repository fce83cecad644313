/*
 * Runs one tutorial step. On open it blocks play, switches off the main camera root's
 * CameraMovement and moves the camera to a fixed x and z. It then builds a text popup whose avatar
 * depends on the current character. Each top GUI pass draws the popup. The scenario moves on once
 * the popup raises its whole-text-visible event.
 */
using UnityEngine;

public class Action_tutorial3_1 : IScenarioAction {
	GUIDisplayTextInOrder _guiContent;
	public Action_tutorial3_1(IScenerio pScenerio) : base(pScenerio) {}
	
	public override void onActionOpen() {
		GameGlobalVariables.MAY_PLAY = false;
		CameraSelection.getMainCameraRoot().gameObject.GetComponent<CameraMovement>().enabled = false;
		// The current height is kept, so only the ground position changes.
		CameraSelection.getMainCameraRoot().transform.position = new Vector3(71.7f, CameraSelection.getMainCameraRoot().transform.position.y, 38.4f);
		_guiContent = new GUIDisplayTextInOrder("You better get here fast! I need assistance!");

		// Character id 1 gets the male avatar and any other id gets the female one; the lookup
		// returns null if that texture was never loaded.
		if (MainSwitchController.getInstance().currentCharacterId != 1) {
			
			_guiContent.avatarTexture = new System.Collections.Generic.List<Texture2D>();
			_guiContent.avatarTexture.Add(ExternalAssetRepository.getTriggerPopupTexture("Female_1.png"));
		} else {
			_guiContent.avatarTexture = new System.Collections.Generic.List<Texture2D>();
			_guiContent.avatarTexture.Add(ExternalAssetRepository.getTriggerPopupTexture("Male_1.png"));
		}



		_guiContent.addEventListener("whole_text_is_visible_event", onWholeTextVisible);
	}
	
	public override void onActionClose() {
		_scenerio.nextAction();
	}
	
	public override void onActionTopGUI() {
		onTop();
	}
	
	private void onWholeTextVisible(CustomEvent e){
		onActionClose();
	}

	private void onCompleteTimer(CustomEvent e){
		onActionClose();
	}
	
	private void onTop() {
		_guiContent.drawGUI_02();
	}
}
