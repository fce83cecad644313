/*
 * Shows a texture on this object's UITexture and toggles the object active, but only once a
 * texture has been set.
 */
using UnityEngine;

public class RemoteHealthBarHumans : IRemoteHealthBar{
	
	private UITexture _uiTexture;
	public RemoteHealthBarHumans(){
		
	}
	
	void Awake () {
		this._uiTexture = this.gameObject.GetComponent<UITexture>();
		this._uiTexture.mainTexture = null;
	}
	
	public void setTextures(Texture2D pTexture){
		this._uiTexture.mainTexture = pTexture;
	}
	
	public override void Hide(){
		this.gameObject.SetActive(false);
	}
	
	public override void Show(){
		// Awake clears the texture, so Show does nothing until setTextures supplies a non-null
		// one.
		if(this._uiTexture.mainTexture == null) return;
		this.gameObject.SetActive(true);
	}
}
