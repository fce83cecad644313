/*
 * Links shield nodes into a graph and shows lightning bolts along the links that lead to an
 * overcharger. Each constructed node joins a static list, and overchargers also join a second one;
 * the first node built starts a one-shot timer that then installs a per-frame timer, which checks
 * one node per frame in turn. A check drops links that are blocked or too long, links to nearby
 * nodes with a clear ray, then switches bolts and connect or disconnect actions by whether an
 * overcharger is reachable. resetAllConnections clears the statics so a new set of nodes starts
 * fresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShieldNodeLogic {
	/// <summary>
	/// Compared with horizontal distances from getFixedPosition, whose y is zeroed; the radius
	/// effect is scaled from it too.
	/// </summary>
	public static float MAX_DISTANCE_BETWEEN_NODES = 7F;

	public delegate void ActionOnConnect();

	public delegate void ActionOnDisconnect();

	/// <summary>
	/// True until the first node is constructed, so only that node starts the shared timer;
	/// resetAllConnections sets it back.
	/// </summary>
	private static bool _init = true;
	private static List<ShieldNodeLogic> _overchargers;
	private static FTimer _staticTimer;
	private static List<ShieldNodeLogic> _AllShieldNodeLogic;

	private List<ShieldNodeLogic> _myConnections;
	private IInteractiveObject _myInteractiveParent;
	private List<LightningBolt> _myLigtningBolts;

	private GameObject lEffectPrefab;
	private int _layerToCheckObstacles; //Servs for determine what is considering raycast. Whether terrain or npc or actor etc..
	/// <summary>
	/// Round-robin cursor into _AllShieldNodeLogic; only the node that created the update timer
	/// advances it.
	/// </summary>
	private int _currentUpdatedShieldNodeLogic;

	private ActionOnConnect _actionOnConnect;
	private ActionOnDisconnect _actionOnDisconnect;
	private NodeType _myType;
	private GameObject _radiusEffect;

	public ShieldNodeLogic(IInteractiveObject pInteractiveNode, ActionOnConnect pActionOnConnect, ActionOnDisconnect pActionOnDisconnect, NodeType pType) {
		lEffectPrefab = (GameObject)Resources.Load("TrapEffect/overchargeBeaconEffect");
		_myType = pType;
		_actionOnConnect = pActionOnConnect;
		_actionOnDisconnect = pActionOnDisconnect;
		_currentUpdatedShieldNodeLogic = 0;

		_myLigtningBolts = new List<LightningBolt>();

		if (_overchargers == null) {
			_overchargers = new List<ShieldNodeLogic>();
		}
		if (pType == NodeType.OVERCHARGER) {
			_overchargers.Add(this);
		}

		//Init layer layermask for checking "bad-thing-obstacles" between shield node logic!
		_layerToCheckObstacles = -311553;

		// Must be set before getFixedPosition below, which reads the parent's game object.
		_myInteractiveParent = pInteractiveNode;
		_myConnections = new List<ShieldNodeLogic>();
		if (_AllShieldNodeLogic == null) {
			_AllShieldNodeLogic = new List<ShieldNodeLogic>();
		}
		_AllShieldNodeLogic.Add(this);

		_radiusEffect = (GameObject)GameObjectFactory.InstantiateWithDebug(
			Resources.Load("-Effects/OverchargeBeacons/overchargeNodeRadiusEffect") as GameObject);
		// With the default 7 this gives a 28 by 28 effect; it stays hidden until a drag starts.
		_radiusEffect.transform.localScale = new Vector3(MAX_DISTANCE_BETWEEN_NODES * 4F, MAX_DISTANCE_BETWEEN_NODES * 4F, 1F);
		_radiusEffect.transform.parent = _myInteractiveParent.getGameObject().transform;
		Vector3 lPos = getFixedPosition();
		lPos.y += _myInteractiveParent.getGameObject().transform.position.y - 0.4F;
		_radiusEffect.transform.position = lPos;
		_radiusEffect.SetActive(false);

		//Set static timer
		if (_init) {
			_init = false;
			// The delegates bind to this first node, so its cursor drives the round robin for
			// every node.
			FTimer.createTimer(0.1F, null, false, -1F, null, false).addEventListener("e_timer_complete", this.createStatictimer);
		}
	}

	private void handleBeginBeingDragged(CustomEvent e) {
		if (_AllShieldNodeLogic == null) {
			return;
		}
		// The node whose object is the current bolt target keeps its radius hidden; every other
		// node shows its own.
		Transform trgTransform = BulletMaker.getInstance().lightnigBolt.target;
		GameObject trgGo = null;
		if (trgTransform != null) {
			trgGo = trgTransform.gameObject;
		}
		for (int i = 0; i < _AllShieldNodeLogic.Count; i++) {
			if (trgGo == _AllShieldNodeLogic[i].getGameObject()) {
				continue;
			}
			_AllShieldNodeLogic[i]._radiusEffect.SetActive(true);
		}
	}

	private GameObject getGameObject() {
		if (_myInteractiveParent == null) {
			return null;
		}
		return _myInteractiveParent.getGameObject();
	}

	private void handleCompleteBeingDragged(CustomEvent e) {
		if (_AllShieldNodeLogic == null) {
			return;
		}
		for (int i = 0; i < _AllShieldNodeLogic.Count; i++) {
			_AllShieldNodeLogic[i]._radiusEffect.SetActive(false);
		}
	}

	private void createStatictimer(CustomEvent e) {
		_staticTimer = FTimer.createUpdateTimer(updateNodesOnEachFrame);
	}

	//Static method for Testing, for deleting all overcharge stations between tests. (Since the list is static, there may be some error between tests)
	//Only for testing
	public static void resetAllConnections() {
		// The next constructed node recreates both lists and, since _init is true again, starts a
		// new timer.
		_init = true;
		_overchargers = null;
		_staticTimer = null;
		_AllShieldNodeLogic = null;
	}

	private void updateNodesOnEachFrame() {
		if (_AllShieldNodeLogic.Count == 0) {
			return;
		}
		// Pre-increment then wrap: with three nodes and the cursor at 0, frames check index 1, 2,
		// 0, 1, and so on; the Count guard above avoids a modulo by zero.
		_currentUpdatedShieldNodeLogic = ++_currentUpdatedShieldNodeLogic % _AllShieldNodeLogic.Count;
		_AllShieldNodeLogic[_currentUpdatedShieldNodeLogic].checkConnectionAndBroadcastToNodes();
	}

	private void checkConnectionAndBroadcastToNodes() {
		// Lost links are dropped before new ones are sought, and reachability is re-evaluated
		// last.
		checkIfConnectionsAreNotLost();
		if (checkIfObjectIsInMidAir(_myInteractiveParent.getGameObject())) {
			return;
		}
		checkIfCanMakeSomeNewConnection();
		checkIfLightningShouldBeEnabledAsNormalNode(null);
	}

	private void checkIfLightningShouldBeEnabled(ShieldNodeLogic pNode, bool pTurnOn) {
		List<ShieldNodeLogic> lVisitedObject = new List<ShieldNodeLogic>();
		//Check neighbours
		if (pNode != null) {
			pNode.turnOnLightnings(pTurnOn, lVisitedObject);
			return;
		}
		for (int i = 0; i < _myConnections.Count; i++) {
			_myConnections[i].turnOnLightnings(pTurnOn, lVisitedObject);
		}
	}

	/// <summary>
	/// Switches the bolts and devices of each reachable node to pEnabled, visiting each node once.
	/// </summary>
	private void turnOnLightnings(bool pEnabled, List<ShieldNodeLogic> pShieldNodeLogic) {
		pShieldNodeLogic.Add(this);
		turnOnMyLightnings(pEnabled);
		for (int i = 0; i < _myConnections.Count; i++) {
			// The visited list stops the recursion on cycles such as A-B-C-A.
			if (pShieldNodeLogic.Contains(_myConnections[i])) {
				continue;
			}
			pShieldNodeLogic.Add(_myConnections[i]);
			_myConnections[i].turnOnLightnings(pEnabled, pShieldNodeLogic);
		}
	}

	private void turnOnMyLightnings(bool pEnabled) {
		foreach (LightningBolt lLBolt in _myLigtningBolts) {
			lLBolt.turnOnByShieldNode(pEnabled);
			// Also fires the connect or disconnect action of the node the bolt points at, so the
			// target device follows the bolt.
			connectRelatedDevice(lLBolt, pEnabled);
		}
		if (pEnabled) {
			_actionOnConnect();
		} else {
			_actionOnDisconnect();
		}
	}

	public void connectRelatedDevice(LightningBolt lLBolt, bool pConnect) {
		MBInteractiveObject lMBIO = null;
		FAssert.Assert.isNotNull(lLBolt.target);
		if (lLBolt.target != null) {
			lMBIO = lLBolt.target.GetComponent<MBInteractiveObject>();
			FAssert.Assert.isNotNull(lMBIO);
			if (lMBIO != null) {
				if (pConnect) {
					((IShieldDeviceGetter)lMBIO.interactiveObject).getShieldNodeLogic()._actionOnConnect();
				} else {
					((IShieldDeviceGetter)lMBIO.interactiveObject).getShieldNodeLogic()._actionOnDisconnect();
				}
			}
		}
	}

	private Vector3 getPosition() {
		return _myInteractiveParent.getGameObject().transform.position;
	}

	//Nodes has weird position, so we need to get the good one, depending on type of node..
	private Vector3 getFixedPosition() {
		Vector3 lBasicPosition = Vector3.zero;
		// Generators measure from their child named shield_generator. Flattening y means height
		// never affects link length: (0,5,0) and (6,0,3) are sqrt(45), about 6.7 apart, so they
		// are within 7.
		if (_myType != NodeType.GENERATOR) {
			lBasicPosition = getPosition();
			lBasicPosition.y = 0F;
			return lBasicPosition;
		}

		lBasicPosition = getGameObject().transform.Find("shield_generator").position;
		lBasicPosition.y = 0F;
		return lBasicPosition;
	}

	private void checkIfConnectionsAreNotLost() {
		Vector3 lMyBasicPosition = getFixedPosition();
		if (checkIfObjectIsInMidAir(_myInteractiveParent.getGameObject())) {
			for (int i = 0; i < _myConnections.Count; i++) {
				disconnectObject(_myConnections[i--]);
			}
			return;
		}
		// Each disconnect removes the link from _myConnections, so i-- re-reads the element that
		// moved into slot i.
		for (int i = 0; i < _myConnections.Count; i++) {
			if (checkIfObjectIsInMidAir(_myInteractiveParent.getGameObject()) || checkIfObjectIsInMidAir(_myConnections[i].getTransform().gameObject)) {
				disconnectObject(_myConnections[i--]);
			} else if (!isPathBetweenObjects(_myConnections[i]) || Vector3.Distance(_myConnections[i].getFixedPosition(), lMyBasicPosition) > MAX_DISTANCE_BETWEEN_NODES) {
				disconnectObject(_myConnections[i--]);
			}
		}
	}

	private void turnOnColliders(bool pTurnOn) {
		_myInteractiveParent.turnOnColliders(pTurnOn);
	}

	private bool isPathBetweenObjects(ShieldNodeLogic pNode) {
		RaycastHit lHit;
		Vector3 lA = pNode.getPosition();
		Vector3 lB = _myInteractiveParent.getGameObject().transform.position;
		// Both ends are lowered by 0.3 and the ray runs 1 unit past this node, so it can reach
		// this node's colliders.
		lA.y -= 0.3F;
		lB.y -= 0.3F;
		Vector3 lRayVector = lB - lA;
		GameObject lGO = pNode.getGameObject();
		// The layer is saved so that both return paths can restore it.
		int lOldLayer = lGO.layer;

		lGO.layer = 14; //Don't take my beacon as possible obstacle in raycast
		if (Physics.Raycast(lA, lRayVector, out lHit, Vector3.Distance(lB, lA) + 1F, _layerToCheckObstacles)) {
			lGO.layer = lOldLayer; //Reset layer
			GameObject lHittedObject = lHit.transform.root.gameObject;
			//We need hit root game object, because we need MBInteractiveObject  component.
			MBInteractiveObject lMBIO = lHittedObject.GetComponent<MBInteractiveObject>();
			if (lMBIO == null) {
				return false;
			}
			// The path counts as clear only if the first hit belongs to this node's own object;
			// any other collider in between blocks it, and a ray that hits nothing also counts as
			// blocked.
			return lMBIO.interactiveObject == _myInteractiveParent;
		}
		lGO.layer = lOldLayer; //Reset layer
		return false;
	}

	private void checkIfCanMakeSomeNewConnection() {
		Vector3 lMyBasicPosition = getFixedPosition();
		ShieldNodeLogic lObj = null;
		// Adds the link on this side only; the other node may add its own link when its turn
		// comes.
		for (int i = 0; i < _AllShieldNodeLogic.Count; i++) {
			if (_AllShieldNodeLogic[i] == this) {
				continue;
			}
			lObj = _AllShieldNodeLogic[i];
			if (_myConnections.Contains(lObj)) {
				continue;
			}
			if (!isPathBetweenObjects(lObj)) {
				continue;
			}

			if (Vector3.Distance(lObj.getFixedPosition(), lMyBasicPosition) > MAX_DISTANCE_BETWEEN_NODES) {
				continue;
			}
			if (checkIfObjectIsInMidAir(lObj.getTransform().gameObject) || checkIfObjectIsInMidAir(_myInteractiveParent.getGameObject())) {
				continue;
			}

			connectObject(lObj);
		}
	}

	private bool checkIfObjectIsInMidAir(GameObject pGO) {
		return false;
	}

	private void addLightningConnection(ShieldNodeLogic pA, ShieldNodeLogic pB) {
		// At most one bolt per pair: if either side already has a bolt aimed at the other, no new
		// bolt is made.
		if (pA.containLightningConnection(pB) || pB.containLightningConnection(pA)) {
			return;
		}
		GameObject lGO = (GameObject)GameObjectFactory.InstantiateWithDebug(lEffectPrefab);
		LightningBolt lBolt = lGO.GetComponent<LightningBolt>();
		lBolt.transform.parent = pA.getTransform();
		// Non-generator bolts start 0.2 above the node's origin; generator bolts start 2.3 above
		// the shield_generator child, and the target offset below is the same point taken relative
		// to the target's origin.
		if (pA._myType != NodeType.GENERATOR) {
			lBolt.transform.localPosition = Vector3.up * .2F;
		} else {
			lBolt.transform.position = Vector3.up * 2.3F + pA.getTransform().Find("shield_generator").position;
		}

		if (pB._myType != NodeType.GENERATOR) {
			lBolt.setTargetOffsetFromCenterOfTransform(Vector3.up * 0.2F);
		} else {
			lBolt.setTargetOffsetFromCenterOfTransform(Vector3.up * 2.3F + pB.getTransform().Find("shield_generator").position - pB.getTransform().position);
		}
		lBolt.target = pB.getTransform();
		pA._myLigtningBolts.Add(lBolt);
	}

	private bool containLightningConnection(ShieldNodeLogic pShieldNodeLogic) {
		Transform targetTransfomt = pShieldNodeLogic.getTransform();
		// Matches by target transform and searches only the bolts this node owns.
		foreach (LightningBolt lBolt in _myLigtningBolts) {
			if (lBolt.target == targetTransfomt) {
				return true;
			}
		}
		return false;
	}

	private Transform getTransform() {
		return _myInteractiveParent.getGameObject().transform;
	}

	private void removeLightningConnection(ShieldNodeLogic pA, ShieldNodeLogic pB) {
		if (pA.containLightningConnection(pB)) {
			Transform targetTransform = pB.getTransform();
			for (int i = 0; i < _myLigtningBolts.Count; i++) {
				if (_myLigtningBolts[i].target == targetTransform) {
					GameObject.Destroy(_myLigtningBolts[i].gameObject);
					_myLigtningBolts.RemoveAt(i);
				}
			}
		}
		if (pB.containLightningConnection(pA)) {
			Transform targetTransform = pA.getTransform();
			for (int i = 0; i < _myLigtningBolts.Count; i++) {
				if (_myLigtningBolts[i].target == targetTransform) {
					GameObject.Destroy(_myLigtningBolts[i].gameObject);
					_myLigtningBolts.RemoveAt(i);
				}
			}
		}
	}

	private bool isConnectedToOvercharger() {
		foreach (ShieldNodeLogic lNode in _myConnections) {
			if (lNode._myType == NodeType.OVERCHARGER) {
				return true;
			}
		}
		return false;
	}

	private void checkIfLightningShouldBeEnabledAsNormalNode(ShieldNodeLogic pOmitThisNode) {
		if (checkIfObjectIsInMidAir(_myInteractiveParent.getGameObject())) {
			return;
		}
		// Nodes walked by the search are collected so each one can be switched to the search
		// result afterwards.
		List<ShieldNodeLogic> lAlreadyVisitedNodes = new List<ShieldNodeLogic>();
		bool lResult = checkRecursivlyIfThereIsConnectionWithOvercharger(pOmitThisNode, lAlreadyVisitedNodes);
		//Don't turn off my lightnings, when checking for my surronoding
		for (int i = 0; i < lAlreadyVisitedNodes.Count; i++) {
			if (checkIfObjectIsInMidAir(lAlreadyVisitedNodes[i].getTransform().gameObject)) {
				continue;
			}
			lAlreadyVisitedNodes[i].turnOnMyLightnings(lResult);
		}
		//... Lets turn it on now, if needed.
		if (lResult) {
			turnOnMyLightnings(lResult);
		}
	}

	/// <summary>
	/// A depth-first search that returns at the first overcharger it finds; pOmitThisNode is still
	/// walked through but never counts as a source.
	/// </summary>
	private bool checkRecursivlyIfThereIsConnectionWithOvercharger(ShieldNodeLogic pOmitThisNode, List<ShieldNodeLogic> pAlreadyVisitedNodes) {
		for (int i = 0; i < _myConnections.Count; i++) {
			if (pAlreadyVisitedNodes.Contains(_myConnections[i])) {
				//Already visited, skip
				continue;
			}
			//Mark as already visited
			pAlreadyVisitedNodes.Add(_myConnections[i]);

			if (_myConnections[i]._myType == NodeType.OVERCHARGER && pOmitThisNode != _myConnections[i]) {
				//Found connection with overchager
				return true;
			}
			//Look for another overchargers throgh the chain of connection
			if (_myConnections[i].checkRecursivlyIfThereIsConnectionWithOvercharger(pOmitThisNode, pAlreadyVisitedNodes)) {
				return true;
			}
		}
		//There is no conneciton with overchager
		return false;
	}

	public void connectObject(ShieldNodeLogic pNode) {
		// Self-links and duplicates are ignored. When this node is an overcharger, every node
		// reachable through its links is switched on at once.
		if (pNode == this) {
			return;
		}
		if (_myConnections.Contains(pNode)) {
			return;
		}
		_myConnections.Add(pNode);
		addLightningConnection(this, pNode);
		if (_myType == NodeType.OVERCHARGER) {
			checkIfLightningShouldBeEnabled(null, true);
		}
	}

	public void disconnectObject(ShieldNodeLogic pNode) {
		if (pNode == this) {
			return;
		}
		if (!_myConnections.Contains(pNode)) {
			return;
		}
		// An overcharger first switches off everything reachable through pNode, which may include
		// itself. After the link and bolt are removed, every overcharger floods on again, so nodes
		// still reachable from any overcharger end up lit.
		bool lWasOvercharge = _myType == NodeType.OVERCHARGER;
		if (lWasOvercharge) {
			checkIfLightningShouldBeEnabled(pNode, false);
		}

		_myConnections.Remove(pNode);
		//Nothing is connected anymore
		if (_myConnections.Count == 0) {
			_actionOnDisconnect();
		}

		removeLightningConnection(this, pNode);
		if (lWasOvercharge) {
			foreach (ShieldNodeLogic lOverCharger in _overchargers) {
				lOverCharger.checkIfLightningShouldBeEnabled(null, true);
			}
		}
	}

	/// <summary>
	/// OVERCHARGER nodes are the only sources in reachability checks; GENERATOR nodes take their
	/// positions from a child named shield_generator.
	/// </summary>
	public enum NodeType {
		GENERATOR,
		BEACON,
		OVERCHARGER,
	}
}
