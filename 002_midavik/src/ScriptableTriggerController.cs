/*
 * Lazily created singleton that groups trigger entities and interactive objects by ref ID. run
 * starts every entity registered under an ID once, and runActions activates or deactivates every
 * object under an ID, emptying that list. Callers either append items one by one or hand in whole
 * dictionaries through setEntities and setIObjects, which replace the stored ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptableTriggerController : MonoBehaviour 
{
	EventDelegate _eventDispatcher;

	private static ScriptableTriggerController _instance;

	private Dictionary<int, List<ScriptableTriggerEntity>> _entities;
	private Dictionary<int, List<IInteractiveObject>> _objectsByRefID; 

	private GameObject _cellPrefab;
	private GameObject _tableRoot;
	private UIGrid _grid;

	public static ScriptableTriggerController getInstance() {
		// createScriptableTriggerController adds the component, and Unity runs Awake during
		// AddComponent, so the dictionaries exist when this returns.
		if (_instance == null) createScriptableTriggerController();
		return _instance;
	}
	void Awake () {
		_entities = new Dictionary<int, List<ScriptableTriggerEntity>> ();
		_objectsByRefID = new Dictionary<int, List<IInteractiveObject>> ();
	}

	public void setEntities(Dictionary<int, List<ScriptableTriggerEntity>> pEntities){
		// Keeps the caller's dictionary itself, so later appends and removals show up in the
		// caller's copy too.
		_entities = pEntities;
	}

	public void setIObjects(Dictionary<int, List<IInteractiveObject>> pIObjects) {
		_objectsByRefID = pIObjects;
	}

	public ScriptableTriggerEntity appendEntity(int pRefID, int pMaxCount){
		ScriptableTriggerEntity _entity = new ScriptableTriggerEntity(pRefID, pMaxCount);
		List<ScriptableTriggerEntity> _list;
		// Several entities may share one ref ID; each append adds to that ID's list.
		if(_entities.TryGetValue (pRefID, out _list) == false)
		{
			_list = new List<ScriptableTriggerEntity> ();
			_entities.Add (pRefID, _list);
		}
		_list.Add (_entity);

		return _entity;
	}

	public void appendInteractiveObject(int pRefID, IInteractiveObject pIO){
		List<IInteractiveObject> _list;
		if(_objectsByRefID.TryGetValue (pRefID, out _list) == false)
		{
			_list = new List<IInteractiveObject> ();
			_objectsByRefID.Add (pRefID, _list);
		}
		_list.Add (pIO);
	}

	public void run(int pRefID){
		runEntities (pRefID);
	}

	private void runEntities(int pRefID){
		List<ScriptableTriggerEntity> _list;
		if(_entities.TryGetValue (pRefID, out _list) == false)
		{
			Debug.Log ("ScriptableTriggers: entity with refID: " + pRefID + " has not been found");
			return;
		}
		foreach (ScriptableTriggerEntity _entity in _list){
			_entity.run ();
		}
		// Removing the list makes each ref ID runnable once; a second run for the same ID only
		// logs that it was not found.
		_entities.Remove (pRefID);
	}

	public void runActions(int pRefID, bool pActivate){
		List<IInteractiveObject> _list;
		if(_objectsByRefID.TryGetValue (pRefID, out _list) == false)
		{
			Debug.Log ("ScriptableTriggers: action with refID: " + pRefID + " has not been found");
			return;
		}
		// Each object is handled before it is taken off the front, and the emptied list stays in
		// the dictionary, so a repeated call finds it and does nothing.
		while (_list.Count > 0) 
		{
			IInteractiveObject _iObject = _list[0];
			handleActivationForIO (_iObject, pActivate);
			_list.RemoveAt (0);
		}
	}

	private void handleActivationForIO(IInteractiveObject pIO, bool pActivate){
		if (pActivate == true) 
		{
			pIO.scriptableTriggerOnActivate ();
		} else 
		{
			pIO.scriptableTriggerOnDeactivate ();
		}
	}

	public void initCellPrefab(GameObject pPrefab, GameObject pTableRoot){
		_cellPrefab = pPrefab;			
		_tableRoot = pTableRoot;
		// _grid is null if the table root has no UIGrid.
		_grid = _tableRoot.GetComponent<UIGrid> ();
	}

	int getNextId () {
		int id = -1;
		while (true) {
			id++;
			// Returns the smallest non-negative key not in use; with keys 0, 1 and 3 it returns 2.
			if(_entities.ContainsKey(id) == false) break;
		}
		return id;
	}

	public static void createScriptableTriggerController(){
		
		GameObject _newObject = new GameObject ("_ScriptableTriggerController");
		_instance = _newObject.AddComponent<ScriptableTriggerController> ();

	}
}
