/*
 * Wraps a human NPC as an interactive object. The constructor marks it for pathfinding as an NPC
 * with auto-move, adds it to Main's humans count and the level statistics, registers its object
 * with Main, and makes wind projectiles use an immediate-destroy impact. initScripts later gives
 * the NPCControl its id and, where the grid allows wind reactions, adds one child named "Sounds".
 * The run callback and trigger activation and deactivation all send startRunning.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractiveNpc : IInteractiveObject {
	//Cool debug player
	private ColliderFDebugger _FDebugCollider;

	public InteractiveNpc(int pId, int pType, int pRotation, GameObject pGameObject)
		: base(pId, pType, pRotation, pGameObject) {
		containsRegisteredOnRunCallback = true;
		onRunCallback = onRunCustomCallback;
		_astarInternaltype = AStarInternalType.NPC;
		_autoMoveEnabled = true;

		Main lMain = Main.getInstance();
		lMain.initHumansOnLevel++;
		//statistics
		JSCallControl.statistics.levelRelatedStatistics.humans_present  = lMain.initHumansOnLevel;

		lMain.addNpc(_gameObject);
		registerSpecificProjectileImpactBehaviour(new WindDestroyImmedietlyImpactProjectBehaviour(pGameObject), ProjectileImpactBehaviourType.WIND);
	}

	private void onRunCustomCallback() {
		getGameObject().SendMessage("startRunning");
	}

	private void showAllColliders(CustomEvent e) {
		// Only one debugger is added; hiding clears the reference, so a later show adds a fresh
		// one.
		if (_FDebugCollider == null) {
			_FDebugCollider = _gameObject.AddComponent<ColliderFDebugger>();
			_FDebugCollider.SetFDebugCollider();
		}
	}

	private void hideAllColliders(CustomEvent e) {
		if (_FDebugCollider != null) {
			_FDebugCollider.clean();
			_FDebugCollider = null;
		}
	}

	public override void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled) {
		assingRefId(pData);
		GameObject lGO = getGameObject();
		// Throws if the "ID" key is missing or its value is not an integer.
		int lNpc_id = int.Parse(pData["ID"]);
		NPCControl lScript = lGO.GetComponent<NPCControl>();
		lScript.myID = lNpc_id;
		lScript.setTheHealthAndScore();

		//Instantiate sound object sound if is possible
		if (LevelGridControl.cheackIfMayReciveWindReact(lNpc_id)) {
			//Check that it wasn't instantiated yet
			Transform lSoundsTrans = lGO.transform.Find("Sounds");
			// The lookup name matches the name set below, so a second initScripts call does not
			// add a second sound object.
			if (lSoundsTrans == null) {
				GameObject lInstance = GameObjectFactory.InstantiateWithDebug(LevelGridControl.soundsPrefab, lGO.transform.position, lGO.transform.rotation) as GameObject;
				lInstance.name = "Sounds";
				lInstance.transform.parent = lGO.transform;
			}
		}
	}

	public override void scriptableTriggerOnActivate() {
		if (_gameObject == null) {
			return;
		}
		_gameObject.SendMessage("startRunning");
	}

	public override void scriptableTriggerOnDeactivate() {
		// Deactivation behaves exactly like activation: the NPC starts running either way.
		scriptableTriggerOnActivate();
	}
}
