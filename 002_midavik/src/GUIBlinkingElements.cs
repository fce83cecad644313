/*
 * Routes blink on/off requests by numeric ID to the GUIElementBlinkingControl in the matching slot
 * of _allInteractiveBlikningGUIElements. The GUI_ICON constants are those slot indices, so the
 * array assigned on the component has to follow the same order. The shared instance is taken from
 * the GUI object on first use.
 */
using UnityEngine;
public class GUIBlinkingElements
    : MonoBehaviour {
    public const int GUI_ICON_ENERGY_SCORE = 0;
    public const int GUI_ICON_TIME_BONUS = 1;
    public const int GUI_ICON_ACTIVE_ELEMENT = 2;
    public const int GUI_ICON_ENERGY_POWER_STATUS = 3;
    public const int GUI_ICON_ENERGY_BONUS_STAR_01 = 4;
    public const int GUI_ICON_ENERGY_BONUS_STAR_02 = 5;
    public const int GUI_ICON_ENERGY_BONUS_STAR_03 = 6;
    public const int GUI_ICON_ENERGY_PROTECTION = 7;
    public const int GUI_ICON_ENERGY_QUIT_GAME = 8;
    public const int GUI_ICON_ENERGY_QUICK_INFO = 9;
    public const int GUI_ICON_ENERGY_SOUND_ON_OFF = 10;
    public const int GUI_ICON_LEVEL_ZOOM = 11;
    public const int GUI_ICON_FIRE_ELEMENT_ICON = 12;
    public const int GUI_ICON_WIND_ELEMENT_ICON = 13;
    public const int GUI_ICON_WATER_ELEMENT_ICON = 14;
    public const int GUI_ICON_EARTH_ELEMENT_ICON = 15;
    public const int GUI_ICON_DROP_BEACON = 16;
	
	
	
	public GUIElementBlinkingControl[] _allInteractiveBlikningGUIElements;
    private static GUIBlinkingElements _meInstance;
    
    public static GUIBlinkingElements getInstance(){
        if(_meInstance == null){
            _meInstance = Main.GetGUIObject().transform.GetComponent<GUIBlinkingElements>();
        }
        return _meInstance;
    }
    void OnDestroy() {
        // Dropping the array on destroy releases the references to the per-icon controls.
        _allInteractiveBlikningGUIElements = null;
    }
    
    public void startOrStopBlinking(int ID, bool isOn){
        // Empty slots are skipped, but an ID past the end of the array throws
        // IndexOutOfRangeException.
        if(_allInteractiveBlikningGUIElements[ID]!=null)
        	_allInteractiveBlikningGUIElements[ID].startOrStopBlinking(isOn);
    }
}
