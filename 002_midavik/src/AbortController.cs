/*
 * A quit-confirmation panel: back hides it and reopens the settings view, while abort records a
 * user-quit result and stops the round. Enabling pauses the level unless another menu element is
 * on, and disabling unpauses under the same check.
 */
using UnityEngine;

public class AbortController : MonoBehaviour {

	public SettingsController settingsView;

	private ContextPausingManager contextPausingManager;
	/// <summary>
	/// Starts true and is set again by each handler, so only the first click after OnEnable does
	/// anything.
	/// </summary>
	private bool ignoreClicks = true;

	//-----------------------------------------------------//

	public void Show(){
		gameObject.SetActive (true);
	}

	public void Close (){
		gameObject.SetActive (false);
	}

	public void OnBackClick(){
		if (ignoreClicks) {
			return;	
		}
		ignoreClicks = true;

		Close ();
		settingsView.Show ();
	}

	public void OnAbortClick(){
		if (ignoreClicks) {
			return;	
		}
		ignoreClicks = true;
		
		Facade.InstanceFacade.gameplayContext.gameResult = GamePlayResult.USER_QUIT;

		JSCallControl.getInstance().stopRound(true, Main.getInstance().quitLevel, 0f, false, false);
	}

	//-----------------------------------------------------//

	private void OnEnable(){
		ignoreClicks = false;

		contextPausingManager = ContextPausingManager.getInstance ();
		if (!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn ("settingsQuitMenu")) {
			contextPausingManager.pauseOnLevelMenu (true);
		}

		GameGlobalVariables.MenuElements.SETTINGS_MENU_IS_ON = true;
	}

	private void OnDisable(){
		ignoreClicks = true;
		GameGlobalVariables.MenuElements.SETTINGS_MENU_IS_ON = false;
		
		if (!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn ("settingsQuitMenu")) {
			contextPausingManager.pauseOnLevelMenu (false);				
		}
		
		// OnEnable fetches this again, so OnDisable depends on OnEnable having run first.
		contextPausingManager = null;
	}

	private void OnDestroy(){
		settingsView = null;
	}
	
}
