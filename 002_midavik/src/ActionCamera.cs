/*
 * A trigger action that stores camera checkpoints as a jagged integer array.
 */
using UnityEngine;

public class ActionCamera : TriggerAction
{
	public int[][] cameraCheckpoints;
	public ActionCamera (int id, string name, int type, string description, int[][] camera_points) : base (id, name, type, description)
	{
		cameraCheckpoints = camera_points;
	}
}
