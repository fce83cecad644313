/*
 * Mesh-based button with four states: 0 disabled, 1 normal, 2 pressed and 3 hovered. Each state
 * shows exactly one of the four renderers. Hover moves 1 to 3 and exit moves 3 to 1. A press moves
 * 3 to 2 and resets every enabled connected button to 1. Release returns 2 to 1 only when
 * clickedButton is true.
 */
using UnityEngine;

public class UI_Button : MonoBehaviour {

    //States:
    //0 - nieaktywny przycisk
    //1 - przycisk normalny (aktywny)
    //2 - wciœniêty, aktywny przycisk (czeka na mouseUp)
    //3 - podœwietlony aktywny przycisk
    
	
	public UI_Button[] ConectedButtons;
	public int ActualStatus = 1;
	public MeshRenderer Stan_Disabled;
	public MeshRenderer Stan_Enabled;
	public MeshRenderer Stan_Active;
	public MeshRenderer Stan_Over;
	
	/// <summary>
	/// When false, a pressed button stays in state 2 after release until a connected button's press
	/// resets it, so the group acts as a latched selection.
	/// </summary>
	public bool clickedButton = false;
	
	void Awake(){
		
		// Applies the initial status in Awake, so all four renderers must be assigned in the
		// inspector.
		UpdateButtonStatus();
	}
	
	
	void OnMouseOver(){
		if(ActualStatus == 1 && ActualStatus != 3){
			ActualStatus = 3;
			UpdateButtonStatus();
		}
	}
	
	void OnMouseExit(){
		if(ActualStatus == 3){
			ActualStatus = 1;
			UpdateButtonStatus();
		}
	}
	
	void OnMouseUp(){
			
		if(clickedButton && ActualStatus == 2){
			ActualStatus = 1;
			UpdateButtonStatus();
		}
	}
	
	void OnMouseDown(){
		
		if(ActualStatus == 3){
			ActualStatus = 2;
			UpdateButtonStatus();
			
			//weryfikacja i ew. dezaktywacja innych przycisków
			foreach(UI_Button b in ConectedButtons){
				// Disabled buttons in the group stay disabled.
				if(b.ActualStatus != 0){
					b.ActualStatus = 1;
					b.UpdateButtonStatus();
				}
			}
		}
	}
	
	public void UpdateButtonStatus(){
			
		// Status values outside 0 to 3 leave the renderers as they were.
		switch(ActualStatus){
		case 0:
			Stan_Active.enabled = false;
			Stan_Over.enabled = false;
			Stan_Enabled.enabled = false;
			Stan_Disabled.enabled = true;
			break;
		case 1:
			Stan_Active.enabled = false;
			Stan_Over.enabled = false;
			Stan_Disabled.enabled = false;
			Stan_Enabled.enabled = true;
			break;
		case 2:
			Stan_Disabled.enabled = false;
			Stan_Enabled.enabled = false;
			Stan_Over.enabled = false;
			Stan_Active.enabled = true;
			break;
		case 3:
			Stan_Disabled.enabled = false;
			Stan_Enabled.enabled = false;
			Stan_Active.enabled = false;
			Stan_Over.enabled = true;
			break;
		}
	}
	
}
