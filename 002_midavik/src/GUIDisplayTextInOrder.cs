/*
 * Shows a dialog text with a typewriter effect through Unity's immediate-mode GUI. drawGUI_02,
 * called every GUI pass, creates a repeating FTimer on its first call, and each timer tick appends
 * one character of the full text to the visible text. Every pass wraps the visible text into lines
 * no wider than half the screen, draws a three-piece window sized to the line count, and draws
 * segments marked with "#!" in blue. When the whole text is showing, EVENT_WHOLE_TEXT_IS_VISIBLE
 * is dispatched either after the delay set by setGUITime or on a mouse click. A click that comes
 * earlier reveals the rest of the text at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//wyœwietlanie kolejnej czeœci textu po up
public class GUIDisplayTextInOrder : EventDispatcher
{
	public const string EVENT_WHOLE_TEXT_IS_VISIBLE = "whole_text_is_visible_event";
	
	public List<Texture2D> avatarTexture;
	private Texture2D _vignette;
	private GUISkin _triggerWindowSkin3;
	private GUIStyle guiStyleColor;
	private Texture2D[] _trigger3Window;
	
	private string _text;
	private string _visibleText;
	private FTimer _timer;
	private bool _alreadyCreated;
	
	
	/// <summary>
	/// A value of -1 or any value not above zero turns off timed dispatch, and clicks then control
	/// when the event fires. A positive value from setGUITime is the number of seconds to wait
	/// after the text completes, and while it is set, clicks cannot dismiss the window.
	/// </summary>
	private float _timeToHide = -1;
	/// <summary>
	/// Time.time at the moment the text became fully visible. The timed dispatch measures from this
	/// value.
	/// </summary>
	private float _lastTimeToHide;
	
	public bool drawVignette = true;
	
	public GUIDisplayTextInOrder(string pText)
	{
		_alreadyCreated = false;
		_visibleText = string.Empty;
		_text = pText;
        avatarTexture = new List<Texture2D>();
        avatarTexture.Add(ExternalAssetRepository.getTriggerPopupTexture("Female_1.png"));
        
		
		_vignette = (Texture2D)Resources.Load("GUI/vignetteGUI");
		_triggerWindowSkin3 = (GUISkin)Resources.Load("GUI/TriggerWindow3/triggerWindow3");
		guiStyleColor = new GUIStyle();
		guiStyleColor.font = (Font)Resources.Load("Font/lte50923_trigger2");
		guiStyleColor.fontSize = 25;
		
		
		// Indices 0, 1 and 2 hold the top, middle and bottom pieces that drawGUI_02Window draws in
		// that order.
		_trigger3Window = new Texture2D[6];
			
		_trigger3Window[0 /*górna część*/  ]  = (Texture2D)Resources.Load("GUI/TriggerWindow3/tm_upper_part");
		_trigger3Window[1 /*œrodek*/       ]  = (Texture2D)Resources.Load("GUI/TriggerWindow3/tm_center_part");
		_trigger3Window[2 /*dolna czêœæ*/  ]  = (Texture2D)Resources.Load("GUI/TriggerWindow3/tm_lower_part");
		
		
	}
	
	/// <summary>
	/// Timer tick. Once the visible text has reached full length, the tick plays the loop sound
	/// with true and destroys the timer, so no more ticks run.
	/// </summary>
	void onReapetFunc(CustomEvent e)
	{
	   if(_visibleText.Length == _text.Length)
		{
			SoundControl.getInstance().playSound("txtLoop", true);
			FTimer.destroyTimer(ref _timer);
			return;
		}
		
		_visibleText += _text[_visibleText.Length];
		
		//dla jedno znakowych literek doczytujemy drugi znak, plus aby wyœwietlaæ znaki '!'
		if(_text.Length>_visibleText.Length && _text[_visibleText.Length]=='!' && _visibleText[_visibleText.Length-1] == '#')
		{
			_visibleText += _text[_visibleText.Length];
		}
		
		// Records when the text completed, for the timed dispatch in drawGUI_02.
		if(_visibleText.Length == _text.Length)
		{
			_lastTimeToHide = Time.time;
		}
	}
	
	public void setGUITime(float pTime, bool pLockSecondClick = true)
	{
		_timeToHide = pTime;
	}
	
	
	public void drawGUI_02()
	{
		if(!_alreadyCreated)
		{
			SoundControl.getInstance().playSound("txtLoop", false);
			Pointer<FTimer> ptr = new Pointer<FTimer>(delegate() {return _timer;}, delegate(FTimer x) {_timer = x;});
			// The interval comes from Time.deltaTime on the first pass only. For example, 0.0008 /
			// 0.016 gives a tick every 0.05.
			_timer = FTimer.createTimer(0.0008f/Time.deltaTime, ptr, true, -1f);
			_timer.addEventListener("e_timer_repeat_func", onReapetFunc);
			_alreadyCreated = true;
		}
		if(drawVignette)
			GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), _vignette);
		float xFactor;
		float yFactor;
		
		// Scale factors relative to a 760 x 590 reference screen.
		xFactor = (float)Screen.width  / 760;
		yFactor = (float)Screen.height / 590;
		
		if(avatarTexture != null && avatarTexture.Count > 0 && avatarTexture[0] != null)
			GUI.DrawTexture(new Rect(0, 0, avatarTexture[0].width * xFactor, avatarTexture[0].height * yFactor), avatarTexture[0]);
		
		// The cast truncates the scale. A width of 1024 gives 1, so xPoz is 40, and any width
		// under 760 gives 0.
		int xPoz = 40 * (int)(Screen.width / 760f);

		// A height of 560 gives 280 + 130 = 410. That is the top of the window before it is lifted
		// for extra lines.
		int yPoz = (int)(Screen.height/2) + (int)((260f ) * (Screen.height / 560f)/2);

		
		//wyliczamy ile linii mo¿e maxymalnie zajœæ tekst:
		string sidePartOfTextWithMarks = _visibleText;
		
		// Explicit newlines start new lines, and empty lines are dropped.
		List<string> lineArray = new List<string>(sidePartOfTextWithMarks.Split( new string[] {"\n"},
         StringSplitOptions.RemoveEmptyEntries));
		string toNewLine = string.Empty;
        
		//trzeba dodaæ jedn¹ wiersz ci¹gu znaków za d³ugich
		for(int position = 0; position<lineArray.Count;position++)
		{
			
			toNewLine = string.Empty;
			
			// While a line is too wide, its last word, together with the space before it, is moved
			// to the front of the overflow. The overflow is inserted as the next line, so the loop
			// checks it again on a later pass. If no space is left after index 0, the line stays
			// wide.
			if(_triggerWindowSkin3.label.CalcSize(new GUIContent(lineArray[position])).x > Screen.width*0.5f)
			{
				while(_triggerWindowSkin3.label.CalcSize(new GUIContent(lineArray[position])).x > Screen.width*0.5f)
				{
					int lastSpace = lineArray[position].LastIndexOf(' ');
					
					if(lastSpace <= 0)
					{
						break;
					}
					
					toNewLine = lineArray[position].Substring(lastSpace, lineArray[position].Length -lastSpace) + toNewLine;
					lineArray[position] = lineArray[position].Substring(0, lastSpace);
				}
				
				if(position == lineArray.Count-1)
				{
					lineArray.Add(toNewLine);
				}
				else
				{
					lineArray.Insert(position+1, toNewLine);
				}
			}
		}
		
			// Overflow lines begin with the space they were cut at, so one leading space is
			// removed here.
			for(int i = 0; i< lineArray.Count; i++)
			{
				//ucinanie spacji z pocz¹tku linijki
				if(lineArray[i].Length != 0 && lineArray[i][0] == ' ')
				{
					lineArray[i] = lineArray[i].Remove(0, 1);
				}
			}	
        
		int oneElementWidthParam = 30; //w px. Ten oneElementHeight jest w skali jedynki (czyli nie ma wplywu jeszcze yFactor)
		int amount = lineArray.Count;
			
			// Empty text still counts as one line, so the window is drawn with its top and bottom
			// pieces.
			if(amount == 0)
			{
				amount++;
			}
		
		// The window grows upward by 30 units for each line after the first.
		yPoz -= (amount -1 ) * oneElementWidthParam;
		
		// Only the extra lines fill the stretched middle piece, so a single line draws just the
		// top and bottom pieces.
		drawGUI_02Window(xPoz, yPoz, (amount-1), oneElementWidthParam);
		


		GUI.skin = _triggerWindowSkin3;
		string[] pomocnicza;
        
		//používano w³¹czanie frazy czy zmiana koloru na niebieski
		bool changeColorOnwaya = false;
       	// This only matters when the first line is shorter than two characters. Every longer line
       	// sets its own starting color below.
       	if(sidePartOfTextWithMarks.Length>2 && sidePartOfTextWithMarks.Substring(0,2) == "#!")
		{
			changeColorOnwaya = true;
		}
		
		try
		{
			GUILayout.BeginArea(new Rect(xPoz + 14f * ( (float)Screen.width/760f), yPoz + 14f * ((float)Screen.height/590f), (Screen.width-80*(Screen.width/760)), oneElementWidthParam*amount+20));
			
			foreach(string word in lineArray)
			{
				// Each line starts blue if it begins with "#!" and white otherwise. A line shorter
				// than two characters keeps the color the previous line ended with.
				if(word.Length >= 2)
				{
					if(word.Substring(0,2) == "#!")
					{
						changeColorOnwaya = true;
					}
					else
					{
						changeColorOnwaya = false;
					}
				}
				
				// Splitting on "#!" and toggling the color after each segment alternates the
				// colors. For example, "a#!b#!c" draws a white, b blue and c white.
				pomocnicza = word.Split(new string[] {"#!"}, StringSplitOptions.RemoveEmptyEntries);
			
				GUILayout.BeginHorizontal(GUILayout.ExpandWidth(true), GUILayout.Width(Screen.width-80*(Screen.width/760)));
				
				foreach(string slowo in pomocnicza)
				{
					if(changeColorOnwaya)
					{
						guiStyleColor.normal.textColor = new Color(111f/255f, 173f/255f, 204f/255f);
					}		
					else
					{
						guiStyleColor.normal.textColor = new Color(1, 1, 1);
					}
			
					GUILayout.Label(slowo, guiStyleColor);
				
				//sprawdzamy czy jest jeszcze jedna sekwencja frazy
				//jeœli jest to je zamieniamy styl
				if(pomocnicza.Length != 1)
					{
						changeColorOnwaya = !changeColorOnwaya;
					}
	
				}
				
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
			
		GUILayout.EndArea();
		
		}catch(System.ArgumentException ex)
		{
			MonoBehaviour.print ( ex.Message );
		}
		
		GUI.skin = null;
		
		// Timed dispatch. It is checked on every pass, so the event keeps firing on each pass
		// after the delay until the owner stops calling drawGUI_02.
		if(_timeToHide>0 && _text.Length == _visibleText.Length)
		{
			Debug.Log(Time.time - _lastTimeToHide +" : "+ _timeToHide);
			if(Time.time - _lastTimeToHide > _timeToHide)
			{
				if(!FTimer.containTimer(_timer))
				{
					FTimer.destroyTimer(ref _timer);
				}
				
				SoundControl.getInstance().playSound("txtLoop", true);
				dispatchEvent(EVENT_WHOLE_TEXT_IS_VISIBLE); 
			}
		}
		
		// Every mouse down sets waitForMouseUp on GridControl before any early return.
		if(Event.current.type == EventType.mouseDown)
		{
			GridControl.getInstance().waitForMouseUp = true;
			if(_timeToHide > 0)
				return;
			
			if(_text.Length == _visibleText.Length)
			{
				if(!FTimer.containTimer(_timer))
				{
					FTimer.destroyTimer(ref _timer);
				}
				
				dispatchEvent(EVENT_WHOLE_TEXT_IS_VISIBLE); 
				return;
			}
			
			// A click before the text completes shows all of it and starts the hide delay from
			// now.
			_lastTimeToHide = Time.time;
			SoundControl.getInstance().playSound("txtLoop", true);
			_visibleText = _text;
		}
	}
        
	
	/// <summary>
	/// Draws the top piece, then the middle piece stretched over amountOfTextLine rows, then the
	/// bottom piece, each 680 units wide scaled to the screen. Heights use a 560 reference. For
	/// example, a height of 1120 gives 60 per row, and 3 rows give 60 + 180 + 60 = 300.
	/// </summary>
	private void drawGUI_02Window(int xPoz, int yPoz, int amountOfTextLine, /*in scale of screen resolution*/int oneElementHeightParam)
	{
        

        //przeskalowanie okna w zale¿noœci od rozdzielczoœci
		float xFactor;
		float yFactor;
		
		
		xFactor = (float)Screen.width  / 760;
		yFactor = (float)Screen.height / 560;
		
		int oneElementHeight = (int)(oneElementHeightParam * yFactor);
		
		GUI.DrawTexture(new Rect(xPoz, yPoz, 680 * xFactor, oneElementHeight), _trigger3Window[0]);
		yPoz += oneElementHeight;
		GUI.DrawTexture(new Rect(xPoz, yPoz, 680 * xFactor, oneElementHeight*amountOfTextLine), _trigger3Window[1]);
		yPoz += oneElementHeight*amountOfTextLine; 
		GUI.DrawTexture(new Rect(xPoz, yPoz, 680 * xFactor, oneElementHeight), _trigger3Window[2]);

	}
}
