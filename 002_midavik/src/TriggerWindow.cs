/*
 * Runs one trigger's list of actions in order, and also draws a pulsing highlight frame around HUD
 * elements. TriggerWindow receives a trigger through setTrigger, which counts its actions and
 * prepares avatar textures. On each GUI pass, OnGUI inspects the action at _actionCounter and
 * either draws it, animates the camera, applies a game change or plays sound; most branches then
 * call onClose, which advances the counter and opens highlights for the upcoming action. When the
 * actions run out, it unpauses the game, releases the trigger controller and dispatches
 * CLOSE_TRIGGER_WINDOW, first waiting until no message still has blinking tasks. BlinkingElement
 * works on its own: after init, it redraws a resizing, fading outline around one HUD anchor on
 * each GUI pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Draretra;
using UnityEngine;

public class TriggerWindow : FMonoBehaviour {
	
	/// <summary>
	/// Event name dispatched by closeTriggerImmedietly; the event carries this window and then its
	/// trigger as data.
	/// </summary>
	public const string CLOSE_TRIGGER_WINDOW = "close_trigger_window";
	
	protected Rect _windowLocation;
	protected string _title;
	/// <summary>
	/// -1 means no GUI window id has been assigned, and windowFunc draws nothing in that state.
	/// </summary>
	protected int _idWindow = -1;
	/// <summary>
	/// Update timer that polls checkUntilAllObjectivesAreDestroyed after the last action; it is
	/// destroyed through FTimer.destroyTimer once that check passes.
	/// </summary>
	FTimer _tutorialTimer = null;
	protected bool _isMovableWindow;
	protected bool _isVisible;
	protected Texture2D _avatarImage;
    private const string BLINKING_OBJECT = "Triggers/triggerTailGlow";

	/// <summary>
	/// Seconds left before an energy fact action closes; reset to 1.5 whenever the energy value is
	/// changed, and counted down by Time.deltaTime in OnGUI.
	/// </summary>
	private float _delayBetweenEnergyLoading = 1f;
	
	
	public Draretra.Trigger _trigger;
	public int _amountOfActions;
	/// <summary>
	/// Index of the action being handled; it only grows, through onClose and onCloseActionBlinking.
	/// </summary>
	public int _actionCounter;
	
	public const string NEXT_ACTION_EVENT = "next_action_event";
	
	/// <summary>
	/// Stops OnGUI from starting the trigger camera path again while one is playing; cleared in
	/// onCompleteCameraAnim.
	/// </summary>
	private bool _activeTriggeriTween = false;
	
	private Transform _playerTransform;
	
	private List<GameObject> _blinkingFields;
	private bool _blinkingEnabled = false;
	private bool _blinkingGUIEnabled = false;
	private List<GameObject> _blinkingObjects;
	private List<Material> _assetsMaterial;
	
	private TriggerController _triggerController;
	private GUIBlinkingElements _guiBlinkingElements;
	
	/// <summary>
	/// Static, so it is shared by every window; a stream sound action can stop whatever scheduler
	/// another window left playing.
	/// </summary>
	public static FScheduler soundScheduler;
	
	/// <summary>
	/// Set once all actions have run; with _blinkingEnabled and _lastMessageTime it makes OnGUI
	/// destroy this component three seconds after closing when field highlights were still on.
	/// </summary>
	bool _endOfActions;
	float _lastMessageTime;

	/// <summary>
	/// Typewriter text built up by waitAndDisplayNextChar; wholeActionMessage holds the full text
	/// it grows toward.
	/// </summary>
	public string currentDisplayedString;
	public string wholeActionMessage;

	private ContextPausingManager _contextPausingManager;
	
	void Awake () {
		currentDisplayedString = string.Empty;
		_guiBlinkingElements = GUIBlinkingElements.getInstance();
		_assetsMaterial = new List<Material>();
		_activeTriggeriTween = false;
		_actionCounter = 0;
		// Default window rect; drawWindow and drawWindowWithTexture size their labels and button
		// from its width and height.
		_windowLocation = new Rect(200,100,350,150);
		
		// The cached transform is read later, so animTriggerCamera starts its path from wherever
		// the player is when the camera action runs.
		_playerTransform = Main.GetPlayer().transform;
	}

	public bool isTriggeredOnce() {
		return _trigger.isTriggeredOnce;
	}
		
	void Start () {
        this._triggerController = TriggerController.getInstance();
        this._contextPausingManager = ContextPausingManager.getInstance();
	}
	
	public bool containTrigger(Trigger triggerParam) {
		return _trigger == triggerParam;
	}
	
	/// <summary>
	/// True only when the trigger has exactly one action and that action is of type T.
	/// </summary>
	public bool containsOneAction<T>() where T : TriggerAction {
		return _trigger.getActions().Length == 1 && _trigger.getAction(0) is T;
	}

	/// <summary>
	/// Linear search by reference; returns -1 when there is no trigger, no action array or no
	/// match.
	/// </summary>
	public int getIndexOfAction(TriggerAction pAction) {
		if(_trigger == null) {
			return -1;
		}
		TriggerAction[] actions = _trigger.getActions();
		if(actions == null) {
			return -1;
		}
		for(int i = 0; i < actions.Length; i++) {
			if(actions[i] == pAction) {
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Resets the per-trigger state, then calls getAction from index 0 until it returns null, so
	/// _amountOfActions ends at the first null. Message actions with avatars get one texture loaded
	/// per avatar name, and any message with blinking tasks locks the trigger controller until
	/// onClose releases it.
	/// </summary>
	public void setTrigger(Trigger triggerParam) {
		_actionCounter = 0;
		_endOfActions = false;
		_activeTriggeriTween = false;
        this._trigger = triggerParam;
        this._title = _trigger.name;
			
		int counter = 0;
        this._amountOfActions = 0;
		while((_trigger.getAction(counter)) != null){
			if(_trigger.getAction(counter) is ActionMessage) {
				
				if(((ActionMessage)_trigger.getAction(counter)).withAvatar) {
					List<string> avatarTest = ((ActionMessage)_trigger.getAction(counter)).avatarNames;
					((ActionMessage)_trigger.getAction(counter)).avatarTexture = new List<Texture2D>();
					for(int i = 0; i < avatarTest.Count; i++) {
						((ActionMessage)_trigger.getAction(counter)).avatarTexture.Add(ExternalAssetRepository.getTriggerPopupTexture(avatarTest[i]));
					}
				}
				if(((ActionMessage)_trigger.getAction(counter)).containSomeBlinkingTasks()) {
					TriggerController.getInstance().lockTriggerChecking = true;
				}
			}
			_amountOfActions++;
			counter++;
		}
		
		// Highlights are opened for index 1, not 0: GUI and field blinking belong to the action
		// after the current one, matching the one-step lookahead that onClose keeps.
		ActionMessage.triggeredTime = Time.time;
		onOpenActionBlinkingGUI(1);
		onOpenActionBlinking(true);

		checkIfCanDisplayTextInOrder();
	}

	/// <summary>
	/// Serves as the open-objective test: true while any counted message action reports blinking
	/// tasks, and false for a trigger with no actions.
	/// </summary>
	public bool containsAtLeastOneObjective () {
		for(int i = 0; i < this._amountOfActions; i++) {
			if(_trigger.getAction(i) != null && _trigger.getAction(i) is ActionMessage && ((ActionMessage)_trigger.getAction(i)).containSomeBlinkingTasks()) {
				return true;
			}
		}
		return false;
	}
		
	public void setIdWindow(int id) {
		this._idWindow = id;
	}
	
	public void isVisible(bool visible) {
		this._isVisible = visible;
	}
	
	/// <summary>
	/// With isNext, the action at _actionCounter + 1 is read, otherwise the current one; anything
	/// but ActionBlinking leaves state untouched. Each blinking field is [x, z, level], and a glow
	/// prefab is placed at (x, 0.15 + level*5, z), so [3, 7, 1] gives (3, 5.15, 7).
	/// </summary>
	public void onOpenActionBlinking(bool isNext=false) {
		int nextOffset = isNext ? 1 : 0;
		if(!(_trigger.getAction(this._actionCounter + nextOffset) is ActionBlinking))
			return;
		_blinkingFields = new List<GameObject>();
		_blinkingObjects = new List<GameObject>();
		
		ActionBlinking blinkingAction = (ActionBlinking)_trigger.getAction(this._actionCounter + nextOffset);

		GameObject field = null;

		foreach(int[] singleField in blinkingAction.blinkingFields) {
			field = LevelGridControl.getInstance().getGroundLevel(singleField[2]).getGameObject(singleField[0], singleField[1]);
			GameObject tail = (GameObject)GameObjectFactory.InstantiateWithDebug(Resources.Load(BLINKING_OBJECT), new Vector3((float)singleField[0],0.15f + singleField[2]*5,(float)singleField[1]), ((GameObject)Resources.Load(BLINKING_OBJECT)).transform.rotation);
			_blinkingFields.Add(tail);
		}

		// A second pass finds the object standing on each field by raycast and records it once,
		// skipping fields with no hit and objects already listed.
		foreach(int[] singleField in blinkingAction.blinkingFields) {
			field = getObjectOnMiddleOfTail(singleField);
			if(field == null || _blinkingObjects.Contains(field)) continue;
			setBlinkinMaterialToGameObject(field, true);
		}
		// The glow animation starts at the first field and ends on its own when _blinkingFields is
		// emptied.
		StartCoroutine(waitAndGlowTile(0));
		_blinkingEnabled = true;
	}

	/// <summary>
	/// Emits two particles from the "flash" child of one glow object every 0.3 seconds, cycling the
	/// index; with three fields it visits 0, 1, 2, 0. The field is re-read on each loop, so an
	/// empty list ends the loop, and the empty check comes before the modulo, which avoids dividing
	/// by zero.
	/// </summary>
	IEnumerator waitAndGlowTile (int pIndex) {
		while(true) {
			if(_blinkingFields.Count > pIndex) {
				_blinkingFields[pIndex].transform.Find("flash").particleSystem.Emit(2);
			}
			if(_blinkingFields.Count == 0) break;
			pIndex = ++pIndex % _blinkingFields.Count;
		
			yield return new WaitForSeconds(0.3f);
		}
	}

	/// <summary>
	/// Casts straight down from 100 units above the current level height at (x, z) and returns the
	/// root object of the first hit, or null if nothing is hit; the level component is not read.
	/// </summary>
	GameObject getObjectOnMiddleOfTail(int[] coordinatesParam) {
		int x_coord = coordinatesParam[0];
		int z_coord = coordinatesParam[1];

		Ray myRay = new Ray(new Vector3(x_coord, LevelGridControl.CURRENT_LEVEL_ADD_Y + 100f, z_coord), Vector3.down);

		RaycastHit hit;
		if (Physics.Raycast(myRay, out hit, Mathf.Infinity))
		{
			GameObject toTweenObject = hit.transform.root.gameObject;
			return toTweenObject;
		}
		return null;
	}
	
	/// <summary>
	/// Only answers while a message action is current: it passes the position to the message's task
	/// check, then looks for an exact [x, z, level] match in the trigger area. With pOpenAction, a
	/// match also fades the message window in again and restarts its typewriter text; without it,
	/// the match is only reported. Returns false once all actions are used.
	/// </summary>
	public bool checkField(int[] pPos, bool pOpenAction=true) {
		if(_trigger.getActions().Length <= this._actionCounter) return false;
		if(_trigger.getAction(this._actionCounter) is ActionMessage) {
			((ActionMessage)_trigger.getAction(this._actionCounter)).checkIfThisIsFieldFromTask(pPos);
			if(_trigger._area != null)
			foreach(int[] fieldPos in _trigger._area) {
				if((fieldPos[0] == pPos[0] && fieldPos[1] == pPos[1] && fieldPos[2] == pPos[2])) {
					if(!pOpenAction) {
						return true;
					}else {
						((ActionMessage)_trigger.getAction(this._actionCounter)).openWindowWithFadeAgain();
						checkIfCanDisplayTextInOrder();
						return true;
					}
				}
			}
		}
		return false;
	}
	
	public void setBlinkinMaterialToGameObject(GameObject blinkingGameObject, bool isEnabled) {
		if(_blinkingObjects.Contains(blinkingGameObject)) return;
		if(isEnabled) {
			_blinkingObjects.Add(blinkingGameObject);
		}else {
			_blinkingObjects.Remove(blinkingGameObject);
		}
	}
		
	/// <summary>
	/// Tears down field highlights: restores the idle shader on materials that blinkAssetsMaterials
	/// switched, destroys the glow objects and, by default, advances the counter. When no blinking
	/// was ever opened it returns early, and the counter is not advanced either.
	/// </summary>
	public void onCloseActionBlinking(bool incrementActionCounter=true) {
		StopCoroutine("waitAndGlowTail");
		if(_blinkingObjects == null) return;
		
		foreach(GameObject go in _blinkingObjects) {
			setBlinkinMaterialToGameObject(go, false);
		}
		
		List<Material> list = _assetsMaterial;
		_assetsMaterial = new List<Material>();
		
		foreach(Material mat in list) {
			mat.shader = GameGlobalVariables.Shaders.SHADER_IDLE;
		}
		_blinkingEnabled = false;

		for(int i = 0; i< _blinkingFields.Count; i++) {
			Destroy(_blinkingFields[i]);
		}
		_blinkingFields = new List<GameObject>();
		
		if(incrementActionCounter) {
			_actionCounter++;
		}
	}
	
	/// <summary>
	/// Starts blinking for each HUD element id listed by the ActionBlinkingGUI at _actionCounter +
	/// offset; it does nothing if that slot is empty or holds another type.
	/// </summary>
	public void onOpenActionBlinkingGUI(int offset=0) {
		TriggerAction action = _trigger.getAction(this._actionCounter + offset);
		if(action == null) return;
		if(!(action is ActionBlinkingGUI)) return;
		int[] intArray = ((ActionBlinkingGUI)action).blinkingGUI;
		foreach(int id in intArray) {
			_guiBlinkingElements.startOrStopBlinking(id, true);
		}
		_blinkingGUIEnabled = true;
	}
	
	/// <summary>
	/// Stops the blinking of the action one step ahead, mirroring onOpenActionBlinkingGUI(1);
	/// nothing happens unless that action is an ActionBlinkingGUI.
	/// </summary>
	void onCloseActionBlinkingGUI() {
		TriggerAction action = _trigger.getAction(this._actionCounter + 1);
		if(action == null) return;
		if(!(action is ActionBlinkingGUI)) return;
		
		_blinkingGUIEnabled = false;
		int[] intArray = ((ActionBlinkingGUI)action).blinkingGUI;
		foreach(int id in intArray) {
			_guiBlinkingElements.startOrStopBlinking(id, false);
		}
	}
	
	/// <summary>
	/// Appends one character per step until the displayed text is as long as the full text. When
	/// the character just added is '#' and the next one is '!', both are shown in the same step.
	/// The wait is 0.0008 / Time.deltaTime, so at 60 frames per second (deltaTime about 0.0167)
	/// each step waits about 0.048 seconds; txtLoop plays once the text is complete.
	/// </summary>
	IEnumerator waitAndDisplayNextChar(string fullTextParam) {
		while(fullTextParam.Length > currentDisplayedString.Length) {
			currentDisplayedString += fullTextParam[currentDisplayedString.Length];
			if(fullTextParam.Length > currentDisplayedString.Length && fullTextParam[currentDisplayedString.Length] == '!' && currentDisplayedString[currentDisplayedString.Length-1] == '#') {
				currentDisplayedString += fullTextParam[currentDisplayedString.Length];
			}

			yield return new WaitForSeconds(0.0008f / Time.deltaTime);
		}
		if(fullTextParam.Length <= currentDisplayedString.Length) {
			SoundControl.getInstance().playSound("txtLoop");
		}
	}
	
	/// <summary>
	/// Skips the typewriter: the coroutine is stopped by name, which matches
	/// checkIfCanDisplayTextInOrder starting it by name, and the full text is shown.
	/// </summary>
	public void showWholeMessage() {
		StopCoroutine("waitAndDisplayNextChar");
		currentDisplayedString = wholeActionMessage;
		SoundControl.getInstance().playSound("txtLoop");
	}
	
	/// <summary>
	/// Restarts the typewriter for the given action, or for the current one when -1 is passed. Any
	/// running typewriter is stopped first, but only message actions with typeOfGUI 1 and an avatar
	/// get new typed text.
	/// </summary>
	public void checkIfCanDisplayTextInOrder(int actionNr = -1) {
		if(actionNr == -1)
			actionNr = this._actionCounter;
		
		StopCoroutine("waitAndDisplayNextChar");
		if(actionNr < this._amountOfActions && _trigger.getAction(actionNr) is ActionMessage) {
			ActionMessage aMessage = (ActionMessage)_trigger.getAction(actionNr);
			if(aMessage.typeOfGUI != 1 || !aMessage.withAvatar) return;
			
			SoundControl.getInstance().playSound("txtLoop", false);
			
			currentDisplayedString = string.Empty;
			wholeActionMessage = aMessage.message;
			StartCoroutine("waitAndDisplayNextChar", wholeActionMessage);

		}
	}
	
	/// <summary>
	/// Ends the current action and moves the counter on. Highlights run one action ahead: with no
	/// field blinking open, four actions and the counter at 0, the action at index 2 may start GUI
	/// blinking, the counter becomes 1, and then an ActionBlinking at index 2 opens its fields, or
	/// a message there is marked to display. While actions remain and immediately is false it
	/// returns there; otherwise it runs the finishing steps below.
	/// </summary>
	public void onClose(bool immediately = false) {
		ActionMessage.triggeredTime = Time.time;
		currentDisplayedString = string.Empty;
		if(_blinkingEnabled && this._actionCounter + 2 < this._amountOfActions)
			onCloseActionBlinking();
		if(_blinkingGUIEnabled)
			onCloseActionBlinkingGUI();
		
		if(1 + this._actionCounter < this._amountOfActions) {
			if(!immediately && (this._actionCounter + 2) < this._amountOfActions)
				if(_trigger.getAction(this._actionCounter + 2) is ActionBlinkingGUI)
					onOpenActionBlinkingGUI(2);
		}
		
		if((++this._actionCounter) < _amountOfActions && !immediately){
		
			if(this._actionCounter + 1 < this._amountOfActions) {
				if(_trigger.getAction(this._actionCounter + 1) is ActionBlinking)
					onOpenActionBlinking(true);
				if(_trigger.getAction(this._actionCounter + 1) is ActionMessage)
					((ActionMessage)_trigger.getAction(this._actionCounter + 1)).displayWindow = true;
			}
		
			return;
		}

		// Unpauses only when no other menu element is open, then releases the trigger checking
		// that setTrigger may have locked.
		if(!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuTriggerWindow")) {
			this._contextPausingManager.pauseOnActionOrTriggeredWindow(false);
		}
		
		_triggerController.lockTriggerChecking = false;
		
		_endOfActions = true;
		_isVisible = false;
		_triggerController.resetController();
		
		// Triggers whose messages still have blinking tasks stay alive: an update timer polls
		// until none remain, and only then closes.
		if(!containsAtLeastOneObjective()) {
			closeTriggerImmedietly();
		}else {
			_tutorialTimer = FTimer.createUpdateTimer(checkUntilAllObjectivesAreDestroyed);
		}
	}
	
	/// <summary>
	/// Announces the close to listeners. If field highlights are still on, the component is kept,
	/// and OnGUI destroys it three seconds after _lastMessageTime.
	/// </summary>
	void closeTriggerImmedietly() {
		CustomEvent evt = new CustomEvent(TriggerWindow.CLOSE_TRIGGER_WINDOW);
		evt.addData(this);
		evt.addData(_trigger);
		this.dispatchEvent(evt);
		if(!_blinkingEnabled) {
			Destroy(this);
		}else {
			_lastMessageTime = Time.time;
		}
	}

	/// <summary>
	/// Update-timer callback: it does nothing while any objective remains, then removes its own
	/// timer before closing.
	/// </summary>
	void checkUntilAllObjectivesAreDestroyed() {
		if(containsAtLeastOneObjective()) return;
		FTimer.destroyTimer(ref _tutorialTimer);
		closeTriggerImmedietly();
	}
	
	/// <summary>
	/// Estimates a window size from the text: width is fixed at 350, and height is 20 per full 45
	/// non-newline characters (integer division), plus 20 per newline, plus 100, plus 60 with an
	/// avatar. A 100-character message with 2 newlines gives (98/45)*20 + 40 + 100 = 180, or 240
	/// with an avatar.
	/// </summary>
	float[] fitDimensionToWindow(string message, bool withAvatar) {
		float width = 350;
		float height = 150;
		int newLineCounter = 0;
		for(int i = 0; i < message.Length; i++) {
			if(message[i] == '\n') {
				newLineCounter++;
				height += 20;
			}
		}
		height = ((message.Length - newLineCounter)/45)*20 + newLineCounter*20 + 100;
		if(withAvatar) height += 60;
		float[] result = {width, height};
		return result;
	}
	
	void blinkGameObject(GameObject go, float alphaParam) {
	}
	
	/// <summary>
	/// Switches each collected material to the mouse-over shader when needed, then sets its outline
	/// to the material color with the given alpha.
	/// </summary>
	void blinkAssetsMaterials(float alphaParam) {
		foreach(Material mat in _assetsMaterial) {
			if(mat.shader != GameGlobalVariables.Shaders.SHADER_ON_MOUSE_OVER) {
				mat.shader = GameGlobalVariables.Shaders.SHADER_ON_MOUSE_OVER;
			}
			mat.SetColor("_OutlineColor", new Color(mat.color.r, mat.color.g, mat.color.b, alphaParam));
		}
	}
	
	/// <summary>
	/// Handles the current action on every GUI pass, returning at once during game over or zoom.
	/// The camera, message, energy fact and change-map branches can stay on their action across
	/// passes; the other branches call onClose in the same pass.
	/// </summary>
	void OnGUI () {
        if (GameGlobalVariables.GAME_OVER || GameGlobalVariables.MenuElements.ZOOM_IS_ON) return;
		if(_blinkingEnabled && _endOfActions && _lastMessageTime + 3 < Time.time) {
			this.onCloseActionBlinking();
			Destroy(this);
		}
		if(!_isVisible) return;
		
		// The camera path is started once; later passes return until onCompleteCameraAnim closes
		// the action.
		if(_trigger.getAction(_actionCounter) is ActionCamera) {
			if(_activeTriggeriTween) return;
			
			if(!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuTriggerWindow")) {
				this._contextPausingManager.pauseOnActionOrTriggeredWindow(true);
			}
			
			animTriggerCamera();
		
		}else if(_trigger.getAction(_actionCounter) is ActionMessage) {
			// Messages of typeOfGUI 1 never pause the game. Other messages pause it, except that
			// while trigger checking is locked they pause only if displayWindow is set, which
			// onClose sets for the message just after the current action.
			if(!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuTriggerWindow")) {
				if(!this._triggerController.lockTriggerChecking) {
					if(((ActionMessage)_trigger.getAction(_actionCounter)).typeOfGUI != 1)
						this._contextPausingManager.pauseOnActionOrTriggeredWindow(true);
				}else {
					if(((ActionMessage)_trigger.getAction(_actionCounter)).typeOfGUI != 1 && ((ActionMessage)_trigger.getAction(_actionCounter)).displayWindow)
						this._contextPausingManager.pauseOnActionOrTriggeredWindow(true);
				}
			}
			
			DrawNewWindowWithTexture();
		}else if(_trigger.getAction(_actionCounter) is ActionFact) {
			ActionFact actionF = (ActionFact)(_trigger.getAction(_actionCounter) as ActionFact);
			
			// Fact type 0 drives doors: without a door position the action just closes; otherwise
			// each door with a DoorControl is set to the opposite of actionDoorState.
			if(actionF.typeOfFactEvent == 0) {
				
				if( actionF.doorPos == null) {
					onClose();
					return;
				}
				
				if( actionF.doors != null){
					foreach (GameObject doorOP in actionF.doors)
					{
						if(doorOP != null && doorOP.GetComponent<DoorControl>() != null) {
							doorOP.GetComponent<DoorControl>().openOrClose(!actionF.actionDoorState);
						}
					}
				}
			
			}else if(actionF.typeOfFactEvent == 1) {
				// Type 1 sets switch states: flags 0 to 3 map to fire, wind, water and earth, and
				// earth also sets its gameplay flag. Flags 4 to 6 are read only if the array is
				// long enough, and they write fire, wind and water again.
				if(actionF.switchWeaponChoice[0]) DevicesLevelValues.FIRE_SWITCH = actionF.selectedSwitchWeapon;
				if(actionF.switchWeaponChoice[1]) DevicesLevelValues.WIND_SWITCH = actionF.selectedSwitchWeapon;
				
				if(actionF.switchWeaponChoice[2]) DevicesLevelValues.WATER_SWITCH = actionF.selectedSwitchWeapon;
				if(actionF.switchWeaponChoice[3]) {
					GameGlobalVariables.ActiveWeapons.EARTH_IS_ACTIVE_FOR_GAMEPLAY = actionF.selectedSwitchWeapon;
					DevicesLevelValues.EARTH_SWITCH = actionF.selectedSwitchWeapon;
				}
				
				
				int lenWC = actionF.switchWeaponChoice.Length;
				if(lenWC > 4 && actionF.switchWeaponChoice[4]) DevicesLevelValues.FIRE_SWITCH = actionF.selectedSwitchWeapon;
				if(lenWC > 5 && actionF.switchWeaponChoice[5]) DevicesLevelValues.WIND_SWITCH = actionF.selectedSwitchWeapon;
				if(lenWC > 6 && actionF.switchWeaponChoice[6]) DevicesLevelValues.WATER_SWITCH = actionF.selectedSwitchWeapon;
				
				// The weapon mode is saved before ActiveWeapons.update, and a NO_WEAPON mode is
				// put back afterwards.
				WeaponModes dW = GameGlobalVariables.WEAPON_MODE;
				GameGlobalVariables.ActiveWeapons.update();
				if(dW == WeaponModes.NO_WEAPON) GameGlobalVariables.WEAPON_MODE = WeaponModes.NO_WEAPON;
			}else {
				// Other fact types set energy: the value is written only while its rounded value
				// differs, which also restarts the 1.5 second delay and the pickup sound. The
				// action then returns on each pass until the delay runs out (from 1 second the
				// first time if no write happened), then clears the sound and closes.
				if(MathTools.getRoundedInt(GameGlobalVariables.LevelStats.ENERGY) != actionF.energyEventValue) {
					GameGlobalVariables.LevelStats.ENERGY = actionF.energyEventValue;
					GameStatsManager.getInstance().updateInGameResources(GameGlobalVariables.Shield.PLAYER_HAS_SHIELD,true);
					_delayBetweenEnergyLoading = 1.5f;
					SoundControl.getInstance().setSoundEnergyUp((AudioClip)Resources.Load("Sounds/EnergySounds/energy-pickup"));
				}
				_delayBetweenEnergyLoading -= Time.deltaTime;
				if(_delayBetweenEnergyLoading > 0.0f) return;
				SoundControl.getInstance().setSoundEnergyUp(null);
			}
			
			onClose();
		}else if(_trigger.getAction(_actionCounter) is ActionBlinking) {
			onClose();
		}else if(_trigger.getAction(_actionCounter) is ActionBlinkingGUI) {
			onClose();
		}else if(_trigger.getAction(_actionCounter) is ActionChangeMap) {
			// Change-map actions are initialised without onClose, so the window stays on this
			// action.
			_trigger.getAction(_actionCounter).c_init();
		}else if(_trigger.getAction(_actionCounter) is ActionSounds) {
			_trigger.getAction(_actionCounter).c_init();
			onClose();
		}else if(_trigger.getAction(_actionCounter) is ActionStreamSounds) {
			// Any stream playing from the shared scheduler is stopped; the action is initialised
			// only when its own scheduler is not that one.
			if(soundScheduler != null) {
				soundScheduler.stopPerform(false);
			}
			if(((ActionStreamSounds)_trigger.getAction(_actionCounter)).scheduler != soundScheduler) {
				_trigger.getAction(_actionCounter).c_init();
			}
			onClose();
		}else if(_trigger.getAction(_actionCounter) is ActionRunScriptableTrigger) {
			_trigger.getAction(_actionCounter).c_init();
			onClose();
		}
		
		
		
		
	}
	
	
	/// <summary>
	/// Hands the camera to a CameraPrepare path and disables CameraMovement until
	/// onCompleteCameraAnim runs. The path starts at the player plus the standard camera offset,
	/// visits each [x, z] checkpoint at height 0 plus that offset, and ends at the camera root's
	/// current position.
	/// </summary>
	void animTriggerCamera() {
		_activeTriggeriTween = true;
		CameraPrepare cp = CameraSelection.getMainCameraRoot().gameObject.AddComponent<CameraPrepare>();
		cp.addEventListener("complete", onCompleteCameraAnim);
		CameraSelection.getMainCameraRoot().gameObject.GetComponent<CameraMovement>().enabled = false;

		List<Vector3> arrayOfPositions = new List<Vector3>();
		int[][] chkPos = ((ActionCamera)_trigger.getAction(_actionCounter)).cameraCheckpoints;
		arrayOfPositions.Add(_playerTransform.position + GameGlobalVariables.CameraValues.DISTANCE);
		foreach(int[] singlePos in chkPos) {
			arrayOfPositions.Add(new Vector3((float)singlePos[0], 0.0f, (float)singlePos[1] )+ GameGlobalVariables.CameraValues.DISTANCE);
		}
		arrayOfPositions.Add(CameraSelection.getMainCameraRoot().transform.position);
		
		cp.cameraPlay(Main.GetPlayer().gameObject, arrayOfPositions.ToArray(),4f);
	}
	
	/// <summary>
	/// Restores the pause state and camera control before onClose moves to the next action.
	/// </summary>
	void onCompleteCameraAnim(CustomEvent e) {
		
		if(!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuTriggerWindow")) {
			this._contextPausingManager.pauseOnActionOrTriggeredWindow(false);
		}
		
		if(CameraSelection.getMainCameraRoot().gameObject.GetComponent<CameraMovement>() != null)
			CameraSelection.getMainCameraRoot().gameObject.GetComponent<CameraMovement>().enabled = true;

		onClose();
		_activeTriggeriTween = false;
	}
	
	/// <summary>
	/// GUI window callback: draws only for this window's assigned id and only for message actions,
	/// using the avatar layout when the message has avatars.
	/// </summary>
	void windowFunc (int idWindow) {
		if(idWindow != this._idWindow || _idWindow == -1) return;
		if(_trigger.getAction(_actionCounter) is ActionMessage) {
			if(((ActionMessage)_trigger.getAction(_actionCounter)).withAvatar) {
				drawWindowWithTexture();
			}else {
				drawWindow();
			}
		}
	}
	
	void drawWindow() {
		GUI.Label(new Rect( 30, 20, this._windowLocation.width - 60,20), ((ActionMessage)_trigger.getAction(_actionCounter)).actionName);
		GUI.Label(new Rect( 30, 50, this._windowLocation.width - 60,this._windowLocation.height - 50), ((ActionMessage)_trigger.getAction(_actionCounter)).message);
		if(GUI.Button(new Rect( 230, this._windowLocation.height - 40, 100,20), "Close")) { onClose(); }
	}
	
	void drawWindowWithTexture() {
		GUI.Label(new Rect( 130, 20, this._windowLocation.width - 150,20), ((ActionMessage)_trigger.getAction(_actionCounter)).actionName);
		GUI.Label(new Rect( 130, 50, this._windowLocation.width - 150,this._windowLocation.height - 80), ((ActionMessage)_trigger.getAction(_actionCounter)).message);
		// Returns after Close because onClose has advanced the counter, so the action read below
		// may no longer be this message.
		if(GUI.Button(new Rect( 230, this._windowLocation.height - 50, 100,20), "Close")) { onClose(); return; }
		
		if(_actionCounter >= _amountOfActions) return;
		List<Texture2D> avatarTex = ((ActionMessage)_trigger.getAction(_actionCounter)).avatarTexture;
		if(avatarTex != null && avatarTex.Count > 0) { GUI.DrawTexture(new Rect(10,25,100,100), avatarTex[0]);}
	}

	/// <summary>
	/// Clears field and GUI highlights without advancing the action counter.
	/// </summary>
	public void turnOffBlinkingFieldsAndGUI () {
		onCloseActionBlinking(false);
		onCloseActionBlinkingGUI();
	}
	
	/// <summary>
	/// Avatar messages pick a drawing style by typeOfGUI (0 to 3; other values draw nothing), and
	/// messages without avatars use drawGUI_01.
	/// </summary>
	void DrawNewWindowWithTexture() {
		if(((ActionMessage)_trigger.getAction(_actionCounter)).withAvatar) {
			switch(((ActionMessage)_trigger.getAction(_actionCounter)).typeOfGUI) {
				case 0:
					((ActionMessage)_trigger.getAction(_actionCounter)).drawGUI_00(this);
				break;
				case 1:
					((ActionMessage)_trigger.getAction(_actionCounter)).drawGUI_02(((ActionMessage)_trigger.getAction(_actionCounter)).message, this);
				break;
				case 2:
					((ActionMessage)_trigger.getAction(_actionCounter)).drawGUI_03(this);
				break;
				case 3:
					((ActionMessage)_trigger.getAction(_actionCounter)).drawGUI_04(this);
				break;
			}
		}else {
			((ActionMessage)_trigger.getAction(_actionCounter)).drawGUI_01(this);
		}
	}
	

	/// <summary>
	/// Walks back from the action before the current one and returns the index of the nearest
	/// ActionMessage, or -1 if there is none. With the counter at 3, a message at 1 and another
	/// type at 2, it returns 1.
	/// </summary>
	public int getPrevActiveActionMessage() {
		int prevI = _actionCounter;
		while(--prevI > -1) {
			if(!(_trigger.getAction(prevI) is ActionMessage)) continue;
			break;
		}
		return prevI;
	}
	
	public void DestroyThisObject(GameObject gParam) {
		if(gParam == null) return;
		Destroy(gParam);
	}
	public GameObject instantiateThisObject(GameObject patternParam) {
		GameObject instance = (GameObject)GameObjectFactory.InstantiateWithDebug(patternParam);
		return instance;
	}
}

/// <summary>
/// Outline frame that pulses around one HUD anchor; it stays idle until init unlocks it.
/// </summary>
public class BlinkingElement : MonoBehaviour {
	public enum HighlightedElement {
		TIME_BONUS,
		ENERGY_BAR,
		BONUS_SCORE,
		SHIELD
	}
	
	public Texture2D	_whitePixel;
	public Vector2 		_maxMinWidth;
	public Vector2 		_maxMinHeight;
	public float		_border = 2f;
	/// <summary>
	/// Runs from 0 to 1 over each cycle and drives both size and fading.
	/// </summary>
	public float 		_progress;
	public bool 		_lock = true;
	public Vector2 		_center;
	public Vector2 		_ratio = new Vector2(0,0);
	public float 		_timeOneCycle;
	public float 		_timeProgress;
	
	private Transform 	_currentElement;
	
	void Awake(){
		_whitePixel = (Texture2D)Resources.Load("Tutorial/Effects/whitePixel");
	}
	
	/// <summary>
	/// Selects the anchor, stores the cycle length and the size ranges (x is the start size, y the
	/// end size), then unlocks drawing.
	/// </summary>
	public void init(Vector2 pMinMaxWidth, Vector2 pMinMaxHeight, HighlightedElement pHighlightedElement, float pTimeOneCycle){
		setElement(pHighlightedElement);
		_timeOneCycle = pTimeOneCycle;
		_maxMinWidth = pMinMaxWidth;
		_maxMinHeight = pMinMaxHeight;
		_lock = false;
	}
	
	/// <summary>
	/// Maps each highlighted element to its anchor object in the HUD hierarchy by path.
	/// </summary>
	public void setElement(HighlightedElement pElement){
		switch(pElement){
		case HighlightedElement.TIME_BONUS:
			_currentElement = Main.FindGameObject("Camera/Anchor/Panel/GUI_middlePanel/AnimationPivot/_tbCenter").transform;
			break;
		case HighlightedElement.ENERGY_BAR:
			_currentElement = Main.FindGameObject("Camera/Anchor/Panel/GUI_middlePanel/AnimationPivot/_eBarCenter").transform;
			break;
		case HighlightedElement.BONUS_SCORE:
			_currentElement = Main.FindGameObject("Camera/Anchor/Panel/GUI_middlePanel/AnimationPivot/_bsCenter").transform;
			break;
		case HighlightedElement.SHIELD:
			_currentElement = Main.FindGameObject("Camera/Anchor/Panel/GUI_middlePanel/AnimationPivot/_shieldCenter").transform;
			break;
		}
	}
	
	/// <summary>
	/// Alpha is 1 - _progress, so the frame starts opaque and fades out across each cycle.
	/// </summary>
	void OnGUI(){
		if(_lock) return;
		Color temp = GUI.color;
		temp.a = 1 - _progress;
		GUI.color = temp;
		drawRectAccordingToCurrentProgress();
		advanceProgress();
	}
	
	/// <summary>
	/// With a 2 second cycle, progress is 0.5 after 1 second; once it passes 1, both progress and
	/// elapsed time drop to 0 and the cycle restarts.
	/// </summary>
	void advanceProgress(){
		_timeProgress += Time.deltaTime;
		_progress = (_timeProgress)/(_timeOneCycle);
		if(_progress > 1){
			_progress = 0;
			_timeProgress = 0;
		}
	}
	
	/// <summary>
	/// Lerps size from the x to the y component of each range, projects the anchor's world position
	/// to the screen and flips y for GUI coordinates, then draws four strips of _border thickness:
	/// top, bottom, left and right.
	/// </summary>
	void drawRectAccordingToCurrentProgress() {
		float width = Mathf.Lerp(_maxMinWidth.x, _maxMinWidth.y, _progress);
		float height = Mathf.Lerp(_maxMinHeight.x, _maxMinHeight.y, _progress);
		Vector2 ratio = new Vector2((float)Screen.width/(float)1280, (float)Screen.height/(float)800);
		ratio.x = ratio.y;
		
		Vector3 p = CameraSelection.getMainCamera().WorldToScreenPoint(_currentElement.transform.position);
		
		_center = new Vector2(p.x, Screen.height - p.y);
		
		Vector2 center = _center;
		
		GUI.DrawTexture(new Rect(center.x - width/2, center.y - height/2, width, _border), _whitePixel);
		GUI.DrawTexture(new Rect(center.x - width/2, center.y + height/2, width, _border), _whitePixel);
		GUI.DrawTexture(new Rect(center.x - width/2, center.y - height/2, _border, height), _whitePixel);
		GUI.DrawTexture(new Rect(center.x + width/2, center.y - height/2, _border, height + 2), _whitePixel);
	}
	
}
