/*
 * Two-button popup where cancel or confirm closes it through the inherited close. Confirm first
 * sets Confirmed, which otherwise stays false and is not reset here.
 */
using UnityEngine;


public class YesNoPopup : MTPopup {
	
	public TextMesh 	descriptionLabel;
	public TextMesh		titleLabel;
	
	public MTButton		cancelButton;
	public MTButton 	confirmButton;

	MTPopupManager 		_popupManager;
	bool 				_confirmed;

	public bool Confirmed {
		get { return _confirmed; } 
	}
	
	void Awake() {

	}
	
	void OnDestroy() {

	}

	void Start() {
		cancelButton.onTapEnd 	+= CancelHandler;
		confirmButton.onTapEnd 	+= ConfirmHandler;
	}

	void CancelHandler(GameObject button) {		
		close(cancelButton.gameObject);
	}

	void ConfirmHandler(GameObject button) {
		_confirmed 	= true;
		close(confirmButton.gameObject);
	}
}
