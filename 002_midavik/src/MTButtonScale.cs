/*
 * Scales the object relative to the scale it had when first set up. Pressing multiplies that scale
 * by clickScale, and ending or cancelling multiplies it by idleScale.
 */
using UnityEngine;

[RequireComponent(typeof(MTButton))]
public class MTButtonScale : MonoBehaviour {
    #region FIELDS
	private Vector3 _initScale;
	
	private MTButton button;	
	public float idleScale = 1.0f;	
	public float clickScale = 1.1f;
    #endregion

    #region METHODS
	void Awake(){
		setButton();
	}
	
	void OnDestroy(){
		button = null;
	}
	
	void OnEnable () {
		setButton();	
	}
	
	private void setButton(){
		if(button == null){
			_initScale = gameObject.transform.localScale;
			button = gameObject.GetComponent<MTButton>();
			button.onTapBegin+=onTap;
			button.onTapEnd+=onIdle;
			button.onTapCancel+=onIdle;
		}
	}
	
	private void onTap(GameObject button){
		// For example, a starting scale of (2, 2, 1) with clickScale 1.1 becomes (2.2, 2.2, 1.1).
		gameObject.transform.localScale = _initScale * clickScale;
	}
	
	private void onIdle(GameObject button){
		gameObject.transform.localScale = _initScale * idleScale;	
	}
    #endregion
}
