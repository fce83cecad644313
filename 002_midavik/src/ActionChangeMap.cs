/*
 * A trigger action that, when its stored function runs, either ends the game as won, returns to
 * the menu, or reloads the current scene with a new level name queued.
 */
using UnityEngine;

public class ActionChangeMap : TriggerAction {

	public string mapToChange;
	private bool _changeOnlyOnce = true;

	public ActionChangeMap(int id, string name, int type, string description, string pMapToChange) : base(id, name, type, description){

		mapToChange = pMapToChange;
		// Stores changeMap in the inherited _initFunc delegate.
		_initFunc = new TriggerFunc(changeMap);
	}


	private void changeMap(){
		// This flag lets each instance act at most once, including the win and exit cases.
		if(! _changeOnlyOnce) return;
		_changeOnlyOnce = false;
		if(mapToChange == "win"){
			Main.getInstance().playerWon();
			return;
		}
		if(mapToChange == "exit"){
			Main.getInstance().BackToMenu();
			return;
		}
		// Unless the Facebook flag is set, any other map name does nothing.
		if(! VersionAndLevel.IS_FACEBOOK_VERSION)return;
		JSCallControl.omit_communication = true;
		VersionAndLevel.TO_BE_LOADED_LEVELNAME = mapToChange;
		JSCallControl.idMapToLoad = mapToChange;
		GameGlobalVariables.ON_EXIT_FULLSCREEN = Screen.fullScreen;
		Application.LoadLevel (Application.loadedLevel);
	}
}
