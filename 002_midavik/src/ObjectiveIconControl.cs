/*
 * Controls one objective icon made of a GUITexture and a number GUIText. It shows or hides both
 * together and swaps the texture and font between active and inactive pairs. The fonts and the
 * texture component are fetched in Awake, so the setters depend on Awake having run.
 */
using UnityEngine;

public class ObjectiveIconControl : MonoBehaviour
{
	public Texture2D activeTexture;
	public Texture2D inActiveTexture;
	
	public GUIText myNumberGUIText;
	private GUITexture _myGUITexture;
	
	private Font _activeFont;
	private Font _inActiveFont;

	// Use this for initialization
	void Awake ()
	{
		_activeFont     = Resources.Load("Font/ActiveObjective") as Font;
		_inActiveFont   = Resources.Load("Font/InActiveObjective") as Font;
		_myGUITexture   = (GUITexture)GetComponent(typeof(GUITexture));
	}
	
	void OnDestroy() {
		activeTexture   = null;
		inActiveTexture = null;
		_activeFont     = null;
		_inActiveFont   = null;
		_myGUITexture   = null;
		
		myNumberGUIText = null;
	}
	
	public void turnOnOff(bool isOn)
	{
		// One flag sets both, so the icon and its number are always shown or hidden together.
		_myGUITexture.enabled = myNumberGUIText.enabled = isOn;
	}
	
	public void setActiveOrInactive(bool isOn)
	{
		_myGUITexture.texture = isOn ? activeTexture : inActiveTexture;
		myNumberGUIText.font  = isOn ? _activeFont   : _inActiveFont;
	}
	
	public void setNumberText(int number)
	{
		myNumberGUIText.text = number.ToString();
	}
}
