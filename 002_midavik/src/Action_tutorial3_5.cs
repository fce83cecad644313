/*
 * Glides the camera root, over three seconds, to the player's position plus the fixed camera
 * offset. A timer of the same length then re-enables CameraMovement and advances the scenario.
 */
using UnityEngine; 
public class Action_tutorial3_5 : IScenarioAction
{
	private GameObject _cameraObject;
	public Action_tutorial3_5(IScenerio pScenerio) : base(pScenerio)
	{
	}
	// OVERRIDES
	public override void onActionOpen ()
	{ 
		_cameraObject = CameraSelection.getMainCameraRoot().gameObject;
		Vector3 lPos = Main.GetPlayer().transform.position;
		// The ignoretimescale option keeps the tween running even when the time scale is zero.
		iTween.MoveTo(_cameraObject,iTween.Hash("time",3.0f,"easetype",iTween.EaseType.linear,"position",GameGlobalVariables.CameraValues.DISTANCE+lPos,"ignoretimescale",true));
		FTimer.createTimer(3.0f).addEventListener("e_timer_complete",onCompleteCameraTween);
	}
	
	public override void onActionClose ()
	{ 
		_scenerio.nextAction();
	}
	
	public override void onActionTop ()
	{ 
	}
	
	private void onCompleteCameraTween(CustomEvent e)
	{
		_cameraObject.GetComponent<CameraMovement>().enabled = true;
		onActionClose();
	}
}
