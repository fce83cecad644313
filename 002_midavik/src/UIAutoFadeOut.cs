/*
 * Raises a UIPanel's alpha by 1/_fadeOuTime per second up to maxFadeOut, holds for _darknessTime,
 * then lowers it to zero by 1/_fadeBackTime per second; with the defaults, 0 to 0.5 takes 0.1
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class UIAutoFadeOut : MonoBehaviour {

	public UIPanel 		_uiPanel;
	public float 		maxFadeOut 	= 0.5f;
	public float 		_fadeOuTime = 0.2f;
	public float 		_fadeBackTime = 0.2f;
	public float 		_darknessTime = 0.2f;
	
	void Awake(){
		_uiPanel 	= gameObject.GetComponent<UIPanel>();
	}
	
	public void start(){
		// A restart continues from the panel's current alpha, not from zero.
		StopCoroutine("iFadeOut");
		StartCoroutine("iFadeOut");		
	}
	
	private IEnumerator iFadeOut(){
		float lAlpha = 0.0f;			
		
		while(true){
			lAlpha = _uiPanel.alpha;		
			lAlpha += Time.deltaTime / _fadeOuTime;		
			

			if(lAlpha >= maxFadeOut){				
				_uiPanel.alpha = maxFadeOut;
				break;		
			}
			Debug.Log(lAlpha);
			_uiPanel.alpha = lAlpha;		
			yield return null;
		}
		yield return new WaitForSeconds(_darknessTime);
		
		while(true){
			lAlpha =  _uiPanel.alpha;
			lAlpha -= Time.deltaTime / _fadeBackTime;		

			if(lAlpha <= 0){				
				_uiPanel.alpha = 0.0f;
				break;			
			}
			Debug.Log(lAlpha);
			
			_uiPanel.alpha = lAlpha;			
			yield return null;
		}			
	}
}
