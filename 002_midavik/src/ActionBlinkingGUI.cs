/*
 * A trigger action that only stores a flat integer array given at construction.
 */
using UnityEngine;

public class ActionBlinkingGUI : TriggerAction
{
	public int[] blinkingGUI;
	public ActionBlinkingGUI (int id, string name, int type, string description, int[] blinkingGUIParam) : base(id, name, type, description)
	{		
		blinkingGUI = blinkingGUIParam;
	}
}
