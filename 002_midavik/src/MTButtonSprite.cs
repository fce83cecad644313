/*
 * Shows button state by swapping the main texture of this object's material between idle, click
 * and disabled textures loaded from Resources in Awake. Press sets the click look, while release
 * and cancel set the idle look. The InactiveButton and IgnotTouch properties force the disabled or
 * the click look, and currentStatus records the last look applied.
 */
using UnityEngine;

[RequireComponent(typeof(MTButton))]
public class MTButtonSprite : MonoBehaviour {
	
	public string buttonRoot = "Graphics";
	public string buttonPath = "Popups";
	
	public string idleButtonName = "green_button_idle";
	public string clickButtonName = "green_button_click";
	public string disableButtonName = string.Empty;
	
	public bool inactiveButton = false;
	public bool ignoreTouch = false;
	
	public string currentStatus;
	
	private Texture2D idleTexture;
	private Texture2D clickTexture;
	private Texture2D disableTexture;
	
	private MTButton _button; 
	
	void Awake(){
		_button = gameObject.transform.GetComponent<MTButton>();

		_button.onTapBegin += setClickState;
		_button.onTapEnd += b => setIdleState(b);
		_button.onTapCancel += b => setIdleState(b);
		
		// The idle texture is always loaded, while the click and disabled textures load only when
		// their names are non-empty.
		idleTexture = Resources.Load(createPath(idleButtonName), typeof(Texture2D)) as Texture2D;
		if(clickButtonName != string.Empty){
			clickTexture = Resources.Load(createPath(clickButtonName), typeof(Texture2D)) as Texture2D;	
		}
		if(disableButtonName != string.Empty){
			disableTexture = Resources.Load(createPath(disableButtonName), typeof(Texture2D)) as Texture2D;	
		}
		// Assigning through the property applies the inspector value of inactiveButton at start.
		setIdleState(gameObject, true);	
		InactiveButton = inactiveButton;
	}
	
	void OnDestroy(){
		_button = null;
		idleTexture = null;
		clickTexture = null;
		disableTexture = null;
	}
	
	string createPath(string buttonName){
		string loadPath = string.Empty;
		loadPath = MTDeviceSupportInfo.GraphicPrefix;
		// With the default fields the path is Graphics, then the device prefix, then Popups, then
		// the button name, joined by slashes.
		return buttonRoot+"/"+loadPath+"/"+buttonPath+"/"+buttonName;
	}
	
	void setIdleState(GameObject buttonSprite, bool init = false){
		// While ignoreTouch is set the idle look is never restored, so a click look forced through
		// IgnotTouch stays in place.
		if(!ignoreTouch){
			buttonSprite.transform.renderer.material.mainTexture = idleTexture;
			currentStatus = "idle";
		}
	}
	
	void setClickState(GameObject buttonSprite){		
		if(clickTexture){			
			buttonSprite.transform.renderer.material.mainTexture = clickTexture;		
		}
		currentStatus = "click";
	}
	
	void setDisableState(GameObject buttonSprite){
		if(ignoreTouch){
			return;
		}
		if(disableTexture) {
			buttonSprite.transform.renderer.material.mainTexture = disableTexture;  
		} else {
			// Disabling therefore needs disableButtonName to name a texture that loaded.
			throw new UnityException("disable texture is null");
		}
		currentStatus = "disable";
	}
	
	public bool InactiveButton {
		set {
			inactiveButton = value;
			if(value) {
				setDisableState(gameObject);
			} else {
				setIdleState(gameObject);
			}
		}
		get {
			return inactiveButton;
		}
	}

    public bool IgnotTouch {
        set {
            ignoreTouch = value;
            if(value) {
                setClickState(gameObject);
            }
            if(value == false) {
                setIdleState(gameObject);
			}
		}
	}
}
