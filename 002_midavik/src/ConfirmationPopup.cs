/*
 * Popup whose close and confirm buttons both call the inherited close, hiding the manager's last
 * popup.
 */
using UnityEngine;

public class ConfirmationPopup : MTPopup {
	
	public TextMesh 	descriptionLabel;
	public TextMesh		titleLabel;
	
	public MTButton		closeBtn;
	public MTButton 	confirmButton;
	
	MTPopupManager 		_popupManager;
	
	void Awake() {}
	
	void OnDestroy() {}
	
	void Start() {
		closeBtn.onTapEnd 		+= close;
		confirmButton.onTapEnd 	+= close;
	}
}
