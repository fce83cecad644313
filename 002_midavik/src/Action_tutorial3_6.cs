/*
 * Shows a text popup with an avatar, drawn on every GUI pass through onActionTopGUI. When the text
 * reports it is fully visible, enemy calls are re-enabled, the mouse is unlocked, camera movement
 * resumes and the scenario advances.
 */
using UnityEngine;
public class Action_tutorial3_6 : IScenarioAction
{
	protected FScheduler _scheduler;
	private GUIDisplayTextInOrder _guiContent;
	public Action_tutorial3_6(IScenerio pScenerio, FScheduler pScheduler) : base(pScenerio)
	{
		_scheduler = pScheduler;
	}
	// OVERRIDES
	public override void onActionOpen ()
	{ 
		
		_guiContent = new GUIDisplayTextInOrder("Rhonda needs help, hurry!");
		_guiContent.avatarTexture[0] = ExternalAssetRepository.getTriggerPopupTexture("LP_Mike_8.png");
		_guiContent.addEventListener("whole_text_is_visible_event", onWholeTextVisible);
		
	}
	
	public override void onActionClose ()
	{ 
		// Undoes the locks that Action_tutorial3_4 set when it opened.
		FCameraTool.lockMouseClick(false);
		CameraSelection.getMainCameraRoot().GetComponent<CameraMovement>().enabled = true;
		_scenerio.nextAction();
	}
	public override void onActionTopGUI ()
	{ 
		onTop();
	}
	
	
	private void onWholeTextVisible(CustomEvent e)
	{
		AsyncEnemyCallsController.getInstance().enabled = true;
		onActionClose();
	}
	
	private void onCompleteTimer(CustomEvent e)
	{
		onActionClose();
	}
	
	private void onTop()
	{
		_guiContent.drawGUI_02();
	}
	
}
