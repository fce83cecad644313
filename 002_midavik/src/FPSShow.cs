/*
 * Measures frames per second once a second, tracks the lowest and highest readings, and publishes
 * the latest one to GameGlobalVariables. When SHOW_FPS is set, it draws them in a box at the top
 * right.
 */
using UnityEngine;


public class FPSShow  : MonoBehaviour{

	private float _countTheSecond = 0f;
	private int _fpsQuantity = 0;
	public int highestFPS = 0;
	/// <summary>
	/// Starts high so the first one-second sample replaces it.
	/// </summary>
	public int lowestFPS = 9999;
	

	# region singleton

	private static FPSShow _meInstance;

	public static FPSShow getInstance()
	{
		if (_meInstance == null)
		{ 
			_meInstance = Main.GetMainGameObject().GetComponent<FPSShow>(); 
		}
		return _meInstance;
	}

	#endregion

	void Update()
	{
		_fpsQuantity++;
		_countTheSecond += Time.deltaTime;
		
		// Example: 58 frames counted when the timer reaches 1.01 s records 58. Resetting the timer
		// to 0 drops the extra 0.01 s.
		if (_countTheSecond >= 1)
		{
			if (_fpsQuantity < lowestFPS)
				lowestFPS = _fpsQuantity;
			
			if (_fpsQuantity > highestFPS)
				highestFPS = _fpsQuantity;
			
			GameGlobalVariables.CURRENT_FPS = _fpsQuantity;
			
			_fpsQuantity = 0;
			_countTheSecond = 0;
		}
	}
	
	void OnGUI()
	{
		if (!GameGlobalVariables.SHOW_FPS) return;
		
		// A 120 by 45 pixel box placed 10 px from the top and right edges.
		GUI.TextArea(new Rect(Screen.width - 130, 10, 120, 45), GameGlobalVariables.CURRENT_FPS.ToString() + "\nLow:"+ lowestFPS.ToString() + " High:" + highestFPS.ToString());
	}
}
