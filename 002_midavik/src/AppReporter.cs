using UnityEngine;

/// <summary>
/// Records the checkpoints the player passes (screens entered, missions started, revives, aborts)
/// in the log, so a report shows the way to a fault.
/// </summary>
public static class AppReporter
{
	public static void Checkpoint(string name)
	{
		Debug.Log("Checkpoint: " + name);
	}
}
