/*
 * Base for popups; close hides the manager's last popup and then clears popupManager.
 */
using UnityEngine;

public class MTPopup : MonoBehaviour {	

	[HideInInspector]
	public	MTPopupManager 		popupManager;

	void OnDestroy() {
		popupManager = null;
	}

	protected void close(GameObject button) {
		popupManager.HideLastPopup();
		popupManager = null;
	}
}
