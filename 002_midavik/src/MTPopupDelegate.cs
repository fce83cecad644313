/*
 * Holds four callbacks for popup transition stages, each given the triggering object; OnDestroy
 * clears them so no handler outlives the component.
 */
using UnityEngine;

public class MTPopupDelegate : MonoBehaviour {
	
	public delegate void OnPopupState(GameObject trigger);

	public OnPopupState 		onPopupStartIn;	
	public OnPopupState 		onPopupStartEnd;
	public OnPopupState 		onPopupFinishIn;
	public OnPopupState 		onPopupFinishEnd;

	void OnDestroy() {
		onPopupStartIn		= null;
		onPopupStartEnd		= null;
		onPopupFinishIn		= null;
		onPopupFinishEnd	= null;
	}
}
