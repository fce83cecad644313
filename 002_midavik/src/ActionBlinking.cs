/*
 * A trigger action that only stores a jagged integer array of blinking fields.
 */
using UnityEngine;

public class ActionBlinking : TriggerAction
{
	public int[][] blinkingFields;
	public ActionBlinking (int id, string name, int type, string description, int[][] blinkingFieldsParam) : base(id, name, type, description)
	{
		blinkingFields = blinkingFieldsParam;
	}
}
