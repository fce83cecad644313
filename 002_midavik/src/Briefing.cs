/*
 * Full-screen mission briefing drawn with IMGUI by a lazily created singleton. Once shown, it
 * pauses the game and draws a background, an info box, the typed-out intro text and three counters
 * for energy nodes, humans and hybrids. The counters tick up toward totals read from Main. When
 * the typed text becomes fully visible, the briefing hides after a timer of one frame's length and
 * dispatches ON_CLOSE. setLevelDesc is static, so it can run before the instance exists; it also
 * sets the global environment state for the sector.
 */
using UnityEngine;

public class Briefing : FMonoBehaviour
{
	public const string ON_CLOSE = "on_close";
	/// <summary>
	/// Cleared when the briefing closes in onClose.
	/// </summary>
	public static bool BRIEFING_IS_ENABLED = false;
	
	private string constText = "Uploading mission intel. Use map zoom for overview.";
	
	private int _amountOfHybrids;
	private int _amountOfGenerators;
	private int _amountOfNpcs;
	/// <summary>
	/// Horizontal offset in reference units, added to the x of every panel element before scaling.
	/// </summary>
	private float _xShift = 105;
	
	private Texture2D _bg;
	private Texture2D _bgWhite2;
	private GUIText _mapDescription;
	
	private int _energyNodesCounter;
	private int _humansDetectedCounter;
	private int _hybridsDetectedCounter;
	
	private Texture2D[] _generator;
	private Texture2D[] _human;
	private Texture2D[] _hybrid;
	private int _generatorText;
	private int _humanText;
	private int _hybridText;
	private GUIStyle _descStype;
	private GUIStyle _upperTextStyle;
	
	private float _time;
	
	/// <summary>
	/// While true, OnGUI draws nothing; Awake starts it locked and isVisible sets it to the inverse
	/// of its argument.
	/// </summary>
	private bool _lock;

	private GUIDisplayTextInOrder _displayTextInOrderComponent;
	private Texture2D _bgTexture;
	
	static private string _levelDesc = "---SECTOR 1 // MISSION 23---";
	static private Briefing _meInstance;
	/// <summary>
	/// The first call creates a GameObject named _briefing carrying this component; Awake runs
	/// during AddComponent, so textures and styles are loaded before the instance is returned.
	/// </summary>
	static public Briefing getInstance ()
	{
		if(_meInstance == null){
			_meInstance= new GameObject("_briefing").AddComponent<Briefing>();
		}

		return _meInstance;
	}
	
	void Awake()
	{
		fillImageArrays ();
		createGUITexts ();
		_lock = true;
		_bgTexture = (Texture2D) Resources.Load("GUI/MessageOnFailAndLeave/abortMission/background");
		
		_bg = (Texture2D) Resources.Load("Briefing/briefing_mike_infobox");
		

		_displayTextInOrderComponent = new GUIDisplayTextInOrder(constText);
		_displayTextInOrderComponent.avatarTexture[0] = null;
		_displayTextInOrderComponent.drawVignette = false;
		// Completion of the typed text is what starts closing the briefing.
		_displayTextInOrderComponent.addEventListener("whole_text_is_visible_event", onClose);
		
	}

	void OnDestroy()
	{
		_descStype = null;
		_upperTextStyle = null;
		
		_generator= null;
		_human= null;
		_hybrid= null;
	}
	
	static public void setLevelDesc(string pSectorName, string pLevelName)
	{
		// Sector names missing from the map fall back to EnvironmentState.NONE.
		if (GameGlobalVariables.mapEnvStates.ContainsKey(pSectorName))
			GameGlobalVariables.ENVIRONMENT_STATE = GameGlobalVariables.mapEnvStates[pSectorName];
		else
			GameGlobalVariables.ENVIRONMENT_STATE = GameGlobalVariables.EnvironmentState.NONE;
		
		
		// Example: ("Sector 1", "Mission 23") gives ---SECTOR 1 // MISSION 23---.
		_levelDesc = ("---"+pSectorName+" // "+pLevelName+"---").ToUpper ();
	}
	
	private void createGUITexts(){
		_descStype = new GUIStyle();
		_descStype.clipping = TextClipping.Clip;
		_descStype.alignment = TextAnchor.UpperCenter;
		_descStype.font = (Font)Resources.Load("Briefing/HelveticaNeueLTStd-BdCn");
		_descStype.fontSize = 26;
		_descStype.fontStyle= FontStyle.Bold;
		_descStype.normal.textColor= Color.white;
		
		_upperTextStyle = new GUIStyle();
		_upperTextStyle.clipping = TextClipping.Clip;
		_upperTextStyle.alignment = TextAnchor.UpperLeft;
		_upperTextStyle.font = (Font)Resources.Load("Font/lte50923_trigger2");
		_upperTextStyle.fontSize = 24;
		_upperTextStyle.normal.textColor= Color.white;
	}
	
	private void fillImageArrays(){
		_generator = new Texture2D[]{
									(Texture2D) Resources.Load("Briefing/nodes_active"),
									(Texture2D) Resources.Load("Briefing/nodes_notactive")
									};
		
		_human = new Texture2D[]{
									(Texture2D) Resources.Load("Briefing/humans_active"),
									(Texture2D) Resources.Load("Briefing/humans_notactive")
									};
		
		_hybrid = new Texture2D[]{
									(Texture2D) Resources.Load("Briefing/hybrids_active"),
									(Texture2D) Resources.Load("Briefing/hybrids_notactive")
									};
	}
	
	
	/// <summary>
	/// The energy event and the flag reset happen at once, while hiding and ON_CLOSE wait for a
	/// timer of one frame's deltaTime.
	/// </summary>
	private void onClose( CustomEvent e)
	{
		//fix for delay irrespectively of world speed
		FTimer.createTimer( Time.deltaTime, 
							null, 
							false, 
							-1, 
							null, 
							false).addEventListener( "e_timer_complete", handleDelayWhenBriefingIsClosed);
		
		//update green bar
		GameGlobalEventDispatcher.Instance.dispatchEvent("playerEnergyWasChanged");
		BRIEFING_IS_ENABLED = false;
	}
	
	private void handleDelayWhenBriefingIsClosed(CustomEvent e)
	{
		// Unpausing happens inside isVisible, before any listener hears ON_CLOSE.
		isVisible(false);
		dispatchEvent( ON_CLOSE);
	}
	
	
	/// <summary>
	/// Sets visibility despite the name. It recounts the totals from Main, resets the displayed
	/// counters to zero so they animate up again, and toggles the context pause; hiding recounts as
	/// well.
	/// </summary>
	public void isVisible( bool pIsVisible)
	{
		//recount all items here (nodes, peoples and ufo)
		_energyNodesCounter = Main.getInstance().getNumberOfTransmitters();	
		_humansDetectedCounter = Main.getInstance().getNumberOfNpcs();
		_hybridsDetectedCounter = Main.getInstance().countHybrids();
		
		_generatorText = 0;
		_humanText = 0;
		_hybridText = 0;
		
		
		
		ContextPausingManager.getInstance().pauseOnActionOrTriggeredWindow( pIsVisible, false);
		
		_lock = !pIsVisible;
	}
	
	void OnGUI()
	{
		if( _lock)
		{
			return;
		}
		
		// Layout uses a 590-pixel-high reference; on a 1180-pixel-high screen scaleFactor is 2,
		// and every offset and texture size doubles.
		float scaleFactor = (float) Screen.height/590f;
		float scaleFactor2 = scaleFactor;
		
		// Extends 2 pixels past each edge, so the overlay covers the whole screen.
		GUI.DrawTexture(new Rect(-2,-2,Screen.width + 4,Screen.height + 4 ), _bgTexture);
		
		GUI.DrawTexture(new Rect((_xShift + 11.57f)* scaleFactor2,52.97f * scaleFactor ,_bg.width * scaleFactor2,_bg.height * scaleFactor), _bg);
		
		_displayTextInOrderComponent.drawGUI_02();
		
		//Energy Nodes
		
		if (_energyNodesCounter > 0 )GUI.DrawTexture(new Rect((_xShift + 216.9f) * scaleFactor2, 108.8f* scaleFactor ,_generator[0].width * scaleFactor2,_generator[0].height * scaleFactor), _generator [0]);
		else GUI.DrawTexture(new Rect((_xShift + 216.9f)* scaleFactor2,108.8f* scaleFactor ,_generator[1].width * scaleFactor2,_generator[1].height * scaleFactor), _generator[1]);
			
		//People
		if (_humansDetectedCounter > 0)GUI.DrawTexture(new Rect((_xShift + 296.2f)* scaleFactor2,158.3f* scaleFactor ,_human[0].width * scaleFactor2,_human[0].height * scaleFactor), _human[0]);
		else GUI.DrawTexture(new Rect((_xShift + 296.2f)* scaleFactor2,158.3f* scaleFactor ,_human[1].width * scaleFactor2,_human[1].height * scaleFactor), _human[1]);
		
		//UFO
		if (_hybridsDetectedCounter > 0)GUI.DrawTexture(new Rect((_xShift + 211.1f)* scaleFactor2,210.5f* scaleFactor ,_hybrid[0].width * scaleFactor2,_hybrid[0].height * scaleFactor), _hybrid[0]);
		else GUI.DrawTexture(new Rect((_xShift + 211.1f)* scaleFactor2,210.5f* scaleFactor ,_hybrid[1].width * scaleFactor2,_hybrid[1].height * scaleFactor), _hybrid[1]);
		
		// The font size scales with the screen, e.g. 52 at scale 2.
		_descStype.fontSize = (int)(26f*scaleFactor2);
		
		// Subtracting a negative adds (scale-1)*50.03; at scale 2, x = (105+434.1)*2 + 50.03 =
		// 1128.23.
		GUI.Label (new Rect((_xShift+ 434.1f)* scaleFactor2 - (scaleFactor2-1f) * -50.03f,166f * scaleFactor,100f, 100f),_generatorText.ToString(),_descStype);
		GUI.Label (new Rect((_xShift+ 434.1f)* scaleFactor2 - (scaleFactor2-1f) * -50.03f,	230.1f * scaleFactor, 100f, 100f),_humanText.ToString(), _descStype);
		GUI.Label (new Rect((_xShift+ 434.1f)* scaleFactor2 - (scaleFactor2-1f) * -50.03f,	282.7f * scaleFactor, 100f, 100f),_hybridText.ToString(), _descStype);
		
		

		// The step interval is 5*Time.deltaTime seconds, about 0.083 s at 60 frames per second,
		// and each step raises every counter by one.
		if(Time.time - _time> 0.05f * (Time.deltaTime * 100)) {
			// Counters only count upward from zero and stop when they equal their totals.
			if(_generatorText != _energyNodesCounter){
				_generatorText ++;
			}
			if(_humanText != _humansDetectedCounter){
				_humanText ++;
			}
			if(_hybridText != _hybridsDetectedCounter){
				_hybridText ++;
			}
			
			_time = Time.time;
		}
		
		_upperTextStyle.fontSize = (int)(24f*scaleFactor2);
		GUI.Label (new Rect((_xShift+ 281f )* scaleFactor2 , 98.54f* scaleFactor, 600 * scaleFactor2, 100f),_levelDesc, _upperTextStyle);
	}
	
}
