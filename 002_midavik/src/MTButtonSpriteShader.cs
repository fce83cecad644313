/*
 * Tints the button's material through its _Color property, using tapColor on press and idleColor
 * on release or cancel. It also swaps between a normal and a disabled shader. Disabling detaches
 * the tint handlers so taps leave the disabled look alone. Enabling restores the normal shader,
 * resets the idle color and reattaches the handlers.
 */
using UnityEngine;

[RequireComponent(typeof(MTButton))]
public class MTButtonSpriteShader : MonoBehaviour {
	public Shader normalShader;	
	public Shader disableShader;
	
	public Color idleColor = new Color(0.5f, 0.5f, 0.5f, 1);
	public Color tapColor = new Color(0.7f, 0.7f, 0.7f, 1);
	
	private bool _isDisable;
	private MTButton _button;
	
	void Awake(){
		_button = gameObject.GetComponent<MTButton>();
		isDisable = false;
	}
	
	void OnDestroy(){
		_button = null;
		normalShader = null;
		disableShader = null;		
	}
	
	public bool isDisable{
		set{
			_isDisable = value;
			// With no disabled shader assigned, a true value takes the enabled branch instead.
			if(_isDisable && disableShader != null){
				gameObject.renderer.material.shader = disableShader;
				_button.onTapBegin -= onTap;
				_button.onTapCancel -= onIdle;
				_button.onTapEnd -= onIdle;
			}
			else{
				gameObject.renderer.material.shader = normalShader;
				onIdle(gameObject);
				_button.onTapBegin += onTap;
				_button.onTapCancel += onIdle;
				_button.onTapEnd += onIdle;
			}
		}
		get{
			return _isDisable;
		}
	}
	
	private void onTap(GameObject button){	
		button.renderer.material.SetColor("_Color", tapColor);
	}
	
	private void onIdle(GameObject button){
		button.renderer.material.SetColor("_Color", idleColor);
	}
}
