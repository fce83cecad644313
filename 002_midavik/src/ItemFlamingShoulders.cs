/*
 * Attaches a flaming-shoulders particle emitter to the player's right upper-arm bone as one link
 * in the item-effect chain. It chooses a female or male prefab and a fixed local pose based on the
 * current character id. Like the other effects, each public call handles this link and then passes
 * the call on to _next. addNext appends the new effect at the tail.
 */
using UnityEngine;

public class ItemFlamingShoulders : IItemEffect {
	private GameObject _effect;
	private IItemEffect _next;
	public ItemFlamingShoulders(IItemEffect pNext) {
		_next = pNext;
	}
	
	public void makeVisible(bool pVisible) {
		if (_effect != null)
			_effect.SetActive(pVisible);
		if (_next != null)
			_next.makeVisible(pVisible);
	}
	
	public void initEffect() {
		if (_effect == null) {
			// Assumes the swapped character model is already under Player/PlayerRoot, with the
			// standard Bip001 bone hierarchy.
			Transform child = Main.FindGameObject("Player/PlayerRoot/swapPart(Clone)").transform;
			GameObject prefab = null;
			// Character id 1 selects the female emitter and its pose, and every other id uses the
			// male one.
			if (MainSwitchController.getInstance().currentCharacterId == 1) {
				prefab = (GameObject) Resources.Load("ItemEffects/FlamingShoulders/flamingShouldersEmmiter_female");
				child = child.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Spine3/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm");
				// A new emitter is created only when no clone of this prefab is already on the
				// arm, and only a newly created clone is stored in _effect.
				if (child.Find(prefab.name + "(Clone)") == null) {
					prefab = (GameObject) GameObjectFactory.InstantiateWithDebug(prefab);
					prefab.transform.parent = child;
					// The model's fixed local offset and rotation relative to the upper-arm bone.
					prefab.transform.localPosition = new Vector3(0.006916343f, -0.0001899336f, 0.0009977774f);
					prefab.transform.localRotation = Quaternion.Euler(-12.93921f, 3.312653f, 138.1969f);
					_effect = prefab;
				}
			} else {
				prefab = (GameObject) Resources.Load("ItemEffects/FlamingShoulders/flamingShouldersEmmiter");
				child = child.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Spine3/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm");
				if (child.Find(prefab.name + "(Clone)") == null) {
					prefab = (GameObject) GameObjectFactory.InstantiateWithDebug(prefab);
					prefab.transform.parent = child;
					prefab.transform.localPosition = new Vector3(0.01211666f, 0.0008363686f, -0.002601593f);
					prefab.transform.localRotation = Quaternion.Euler(345.6445f, 10.76261f, 141.0055f);
					_effect = prefab;
				}
			}
		}
		if (_next != null)
			_next.initEffect();
	}
	
	public void addNext(IItemEffect pItemEffect) {
		if (_next != null) {
			_next.addNext(pItemEffect);
		} else {
			_next = pItemEffect;
		}
	}
	
	public void destroy() {
		Object.Destroy(_effect);
		// The reference is cleared so that a later initEffect can attach a fresh emitter.
		_effect = null;
		if (_next != null)
			_next.destroy();
	}
}
