/*
 * Builds a flaming-boots visual on the player as one link in a chain of item effects. initEffect,
 * makeVisible and destroy each act on this link's object and then forward the call to _next, so
 * one call on the head drives the whole chain. addNext appends at the tail.
 */
using UnityEngine;

public class ItemFlamingShoes : IItemEffect{
	public ItemFlamingShoes(IItemEffect pNext) {
		_next = pNext;
	}
	
	public ItemFlamingShoes() {
		_next = null;
	}
	
	private IItemEffect _next;
	private GameObject _flamingShoesEffect;
	
	public void initEffect() {
		// If a boots clone is already under the player, it is adopted instead of being created a
		// second time.
		if (_flamingShoesEffect == null) {
			GameObject player = Main.GetPlayer();
			Transform child = player.transform.Find("flamingBoots(Clone)");
			
			if (child == null) {
				Vector3 playerPosition = player.transform.position;
				// The player is placed at the world origin while the boots are created and
				// parented, and then put back where it was.
				player.transform.position = Vector3.zero;
				GameObject flamingBoots = (GameObject) GameObjectFactory.InstantiateWithDebug(Resources.Load("ItemEffects/FlamingBoots/flamingBoots"));
				flamingBoots.transform.parent = player.transform;
				
				// The final placement is 0.36 units below the player's pivot, set in local space.
				flamingBoots.transform.localPosition = Vector3.up * -0.36f;
				player.transform.position = playerPosition;
				_flamingShoesEffect = flamingBoots;
			} else
				_flamingShoesEffect = child.gameObject;
		}
		if (_next != null)
			_next.initEffect();
	}
	
	public void destroy() {
		if (_flamingShoesEffect != null)
			Object.Destroy(_flamingShoesEffect);
		// The reference is cleared so that a later initEffect creates or adopts the boots again.
		_flamingShoesEffect = null;
		if (_next != null)
			_next.destroy();
	}
	
	public void addNext(IItemEffect pItemEffect) {
		if (_next == null) {
			// Walks down the chain recursively, so the new effect always becomes the last link.
			_next = pItemEffect;
		} else {
			_next.addNext(pItemEffect);
		}
	}
	
	public void makeVisible(bool pVisible) {
		if (_flamingShoesEffect != null)
			_flamingShoesEffect.SetActive(pVisible);
		if (_next != null)
			_next.makeVisible(pVisible);
	}
}
